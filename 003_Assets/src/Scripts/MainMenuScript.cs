using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// メインメニュー画面
/// 各画面へのボタンと、ランキング・友達対戦要求のポップアップ
/// </summary>
public class MainMenuScript : MonoBehaviour {
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;
	private RankingScript comRanking;
	private FriendBattleReceiver comFriendBattle;

	public AudioSource gAudio;

	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comRanking = GetComponent("RankingScript") as RankingScript;
		comFriendBattle = GetComponent("FriendBattleReceiver") as FriendBattleReceiver;

		// ボタン画像は現在の言語で読み込む
		MngStyle.Initialize(LangManager.GetCurrentLanguage());
	}

	void Start() {
		gAudio.audio.mute = !(comNmSetting.EnableBGM);

		// CPU練習対戦から戻ったときはオンライン対戦に戻す
		Numer0nSystem.Numer0nApp.Numer0nModeOffline = false;
	}

	void Update() {
		// 友達からの対戦要求が届いていれば表示
		BattleRequestInfo[] arrRequest = Numer0nSystem.Numer0nApp.BattleRequestInfoList;
		if (!comFriendBattle.IsEnable && arrRequest != null && arrRequest.Length > 0) {
			comFriendBattle.Show();
		}
	}

	void OnGUI() {
		GUI.matrix = CommonFunc.GetClientMatrix();

		// ポップアップ表示中はボタンを使用不可能にする
		GUI.enabled = !comRanking.IsEnable && !comFriendBattle.IsEnable;

		//-------------------
		//  ゲストはログインへ
		//-------------------
		if (Numer0nSystem.Numer0nApp.PlayerInfo.PlayerKind == PlayerKind.Guest) {
			MngStyle.DrawLabel(StyleName.MainMenu_LoginText, 0, 0);
			if (MngStyle.DrawButton(StyleName.MainMenu_LoginButton, 413, 20)) {
				comSceneChanger.Change("Login");
			}
		}

		//-------------------
		//  お知らせ・ランキング・ショップ・オプション
		//-------------------
		if (MngStyle.DrawButton(StyleName.MainMenu_News, 8, 140)) {
			comSceneChanger.Change("News");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_Ranking, 166, 140)) {
			comRanking.Show();
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_Shop, 324, 140)) {
			comSceneChanger.Change("Shop");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_Option, 482, 140)) {
			comSceneChanger.Change("OtherMenu");
		}

		//-------------------
		//  対戦
		//-------------------
		if (MngStyle.DrawButton(StyleName.MainMenu_Single, 100, 360)) {
			comSceneChanger.Change("LevelChoice");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_Versus, 332, 360)) {
			comSceneChanger.Change("CPULevel");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_MultiPlay, 100, 600)) {
			comSceneChanger.Change("Room");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_FriendBattle, 332, 600)) {
			comSceneChanger.RelayObject = "FRIEND";
			comSceneChanger.Change("Room");
		}

		//-------------------
		//  チュートリアル・クエスト・終了
		//-------------------
		int intTop = CommonFunc.ClientHeight - 120;
		if (MngStyle.DrawButton(StyleName.MainMenu_Tutorial, 8, intTop)) {
			comSceneChanger.Change("Tutorial");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_History, 218, intTop)) {
			comSceneChanger.Change("Quest");
		}
		if (MngStyle.DrawButton(StyleName.MainMenu_Quit, 428, intTop)) {
			comSceneChanger.Change("Exit", false);
		}

		GUI.enabled = true;
	}
}
