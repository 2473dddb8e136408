// A stand-in for the game's Android activity (com.jpn.gemstone.numer0n.android.MainActivity), reached through
// AndroidJavaClass/AndroidJavaObject. Its calls do nothing and return nothing, except getNetworkState and getFacebookMediator.
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine.Android
{
    public sealed class MainActivity
    {
        public const string JavaClassName = "com.jpn.gemstone.numer0n.android.MainActivity";

        public static MainActivity Instance { get; } = new MainActivity();

        readonly FacebookMediator m_facebook = new FacebookMediator();

        // True when this machine has a network interface up (loopback counts).
        public bool getNetworkState()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                || (n.NetworkInterfaceType == NetworkInterfaceType.Loopback && n.OperationalStatus != OperationalStatus.Down));
        }

        public static bool isAmazon() { return false; }
        public static string[] getRemoveStringList(string json) { return null; }
        public string getBundleCode() { return null; }
        public string getPushToken() { return null; }
        public FacebookMediator getFacebookMediator() { return m_facebook; }
        public void startDialog() { }
        public void startUpdateDialog() { }
        public void stopDialog() { }
        public void showSystemErrorDialog() { }
        public void showNetworkErrorDialog() { }
        public void showPurchaseCompleteDialog() { }
        public void startKeepForegroundService() { }
        public void stopKeepForegroundService() { }
    }
}
