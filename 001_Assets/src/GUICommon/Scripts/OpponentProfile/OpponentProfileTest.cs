/*
 * Opens and closes an opponent profile window filled with random player data, using three buttons.
 * Start calls Initialize before creating the window, so playerInfo exists before any Open. The
 * Change button rebuilds that data and closes the window, so the next Open shows the new values.
 */
using Numer0n.Core.App;
using UnityEngine;

public class OpponentProfileTest : MonoBehaviour
{
	private OpponentProfileScript opponentProfileWindow;

	private PlayerInfo playerInfo;

	private void Start()
	{
		Initialize();
		opponentProfileWindow = Effect.CreateGameObject<OpponentProfileScript>(base.gameObject);
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(0f, 0f, 100f, 20f), "Open"))
		{
			opponentProfileWindow.Open(playerInfo);
		}
		if (GUI.Button(new Rect(0f, 20f, 100f, 20f), "Close"))
		{
			opponentProfileWindow.Close();
		}
		if (GUI.Button(new Rect(0f, 40f, 100f, 20f), "Change"))
		{
			Initialize();
			opponentProfileWindow.Close();
		}
	}

	private void Initialize()
	{
		Effect.SetLanguage("en");
		playerInfo = new PlayerInfo();
		playerInfo.UserName = "Spider Man";
		// Random.Range with ints excludes its upper bound. So the level is 10 to 99, the confront
		// count 100 to 999, and both titles are strings from 1 to 67.
		playerInfo.Level = Random.Range(10, 100);
		playerInfo.ConfrontCount = Random.Range(100, 1000);
		playerInfo.WinCount = Random.Range(10, 100);
		playerInfo.Ranking = Random.Range(10, 100);
		playerInfo.TotalChipCount = Random.Range(10, 100);
		playerInfo.IconImage = "998";
		playerInfo.Title = Random.Range(1, 68).ToString();
		playerInfo.LastTitle = Random.Range(1, 68).ToString();
	}
}
