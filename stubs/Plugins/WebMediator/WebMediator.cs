// Stand-in for the WebMediator plug-in (unity-webview: a native web view laid over the game screen).
// Nothing is shown: it records the page it is asked to load and whether it is shown, and logs the page.
using UnityEngine;

public static class WebMediator
{
	/// <summary>The last URL passed to LoadUrl (null before any).</summary>
	public static string Url { get; private set; }

	/// <summary>Whether the web view is shown.</summary>
	public static bool Visible { get; private set; }

	public static void Install()
	{
		Visible = false;
	}

	public static void LoadUrl(string url)
	{
		Url = url;
		Debug.Log("WebMediator: load " + url);
	}

	public static void SetMargin(int left, int top, int right, int bottom)
	{
	}

	public static void Show()
	{
		Visible = true;
	}

	public static void Hide()
	{
		Visible = false;
	}
}
