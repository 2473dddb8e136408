// A stand-in for the game's Java Facebook bridge (com.jpn.gemstone.numer0n FacebookMediator, reached through
// MainActivity.getFacebookMediator), which wraps the Facebook sign-in service. It never signs in: authorize answers
// {"status":"error"}, every Graph request answers an error object, the session is never valid.
namespace UnityEngine.Android
{
    public sealed class FacebookMediator
    {
        const string NotAvailable = "{\"status\":\"error\",\"message\":\"Facebook sign-in is not available\"}";

        string m_callbackObject, m_callbackMethod, m_result;

        public void initialize(string appId) { }
        public void setResultDelegate(string callbackObject, string callbackMethod) { m_callbackObject = callbackObject; m_callbackMethod = callbackMethod; }
        public void authorize(int activityCode, string[] permissions) { Answer(NotAvailable); }
        public void request(string graphPath, string[] parameters, string method) { Answer(NotAvailable); }
        public void dialog(string action, string[] parameters) { Answer(NotAvailable); }
        public string getResult() { return m_result; }
        public void logout() { }
        public bool isSessionValid() { return false; }
        public bool dialogIsVisible() { return false; }
        public bool isCompleted() { return m_result != null; }
        public string getAccessToken() { return null; }
        public void setAccessToken(string token) { }
        public long getAccessExpires() { return 0; }
        public void setAccessExpires(long expires) { }

        void Answer(string result)
        {
            m_result = result;
            if (m_callbackObject != null) UnityPlayer.UnitySendMessage(m_callbackObject, m_callbackMethod, result);
        }
    }
}
