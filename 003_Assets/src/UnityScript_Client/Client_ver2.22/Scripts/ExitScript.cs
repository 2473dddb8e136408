/*
 * Disconnects from the server and quits the application as soon as the scene starts.
 */
using Numer0n.Core;
using Numer0n.Core.App;
using UnityEngine;

public class ExitScript : MonoBehaviour
{
	private void Start()
	{
		// 終了処理.
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.Disconnect();
		Application.Quit();
	}
}
