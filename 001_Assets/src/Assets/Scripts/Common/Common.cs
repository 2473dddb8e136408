/*
 * Shared declarations used across the game: enums for login kind, hit effect, font choice and
 * high/low, native iOS bindings, and an interface for objects that receive Facebook results.
 * Several enum members are aliases of one value. These aliased names compare equal, so code must
 * compare values, not names.
 */
using UnityEngine;

/// <summary>
/// Each login kind has two names for one value, so Numer0n equals Numer0nUserLogin and Facebook
/// equals FacebookLogin.
/// </summary>
public enum AutoLoginType
{
	None = 0,
	Numer0n = 1,
	Numer0nUserLogin = 1,
	Facebook = 2,
	FacebookLogin = 2
}

public enum EffectType
{
	None = 0,
	Attack_Nomal = 1,
	Attack_TimeOver = 2,
	Defence_Nomal = 3,
	Defence_TimeOver = 4
}

/// <summary>
/// Many names share one value; for example Normal, Font34 and PixelMplus_34 are all 34. ToString on
/// such a value may return any of its names.
/// </summary>
public enum FontType
{
    Font12 = 12,
    Font14 = 14,
    Font20 = 20,
    Size20 = 20,
    Font21 = 21,
    Size21 = 21,
    FontSize21 = 21,
    Font22 = 22,
    Font26 = 26,
    FontSize26 = 26,
    Type26 = 26,
    PixelMplus_26 = 26,
    Font34 = 34,
    Size34 = 34,
    Type34 = 34,
    PixelMplus_34 = 34,
    Normal = 34,
    Font36 = 36,
    Japanese = 37,
    Type37 = 37,
    PixelMplus_37 = 37,
    浜瀬すみれ = 37,
    Size21Bold = 38
}

/// <summary>
/// DllImport with "__Internal" binds to native functions linked into the player binary itself, so
/// these calls resolve only in builds where that native code is linked.
/// </summary>
public static class IPhoneNative
{
	[System.Runtime.InteropServices.DllImport("__Internal")]
	public static extern string GetBundleVersion();
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
	public static extern void StartReachAbility();
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
	public static extern bool GetInternetStatus();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void startIndicator();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void stopIndicator();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void startUpdateIndicator();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void showNetworkErrorAlert(string confLanguage);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void showSystemErrorAlert(string confLanguage);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern void showGoldBuyCompleteAlert(string confLanguage);

    [System.Runtime.InteropServices.DllImport("__Internal")]
    public static extern bool isRetinaDisplay();
}

public enum HighOrLow
{
	High = 0,
	Low = 1
}

/// <summary>
/// The gameObject property has the same shape as MonoBehaviour's own, so a MonoBehaviour can
/// implement this interface without extra code.
/// </summary>
public interface IFacebookBehaviour
{
	GameObject gameObject { get; }
	
	void FacebookResult(string strResult);
}
