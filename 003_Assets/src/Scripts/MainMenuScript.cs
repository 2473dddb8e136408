/*
 * Runs the main menu: one-time setup in Start, polling in Update, and the button layout in OnGUI.
 * Start shows a pending login bonus once. It also downloads the stamp list when the cached list is
 * missing or its shop version differs from the saved one. Update hands a received list to
 * StampCacheManager, which reports back through syncCompleted. The saved version is updated only
 * on success, so the version mismatch remains after a failed sync. Update also opens the friend
 * battle popup while requests are waiting, and OnGUI disables every button while any popup shows.
 */
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// メインメニュー画面
/// 各画面へのボタンと、ランキング・プロフィール・ログインボーナス・友達対戦要求のポップアップ
/// スタンプライブラリの同期（StampCacheManagerと同じGameObjectに付ける）
/// </summary>
public class MainMenuScript : MonoBehaviour {
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;
	private RankingScript comRanking;
	private FriendBattleReceiver comFriendBattle;
	private ProfileScript comProfile;
	private AcquistionPopup comAcquistion;
	private StampCacheManager comStampCache;
	private SyncStampLibrary syncStampLibrary;
	private GUIStyle styleNewsNum;

	public AudioSource gAudio;

	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comRanking = GetComponent("RankingScript") as RankingScript;
		comFriendBattle = GetComponent("FriendBattleReceiver") as FriendBattleReceiver;
		comProfile = GetComponent("ProfileScript") as ProfileScript;
		comAcquistion = GetComponent("AcquistionPopup") as AcquistionPopup;
		comStampCache = GetComponent("StampCacheManager") as StampCacheManager;

		styleNewsNum = FontStyleManager.Create(FontType.Font21, Color.white, TextAnchor.MiddleCenter);

		// ボタン画像は現在の言語で読み込む
		MngStyle.Initialize(LangManager.GetCurrentLanguage());
	}

	void Start() {
		// Mute follows the saved BGM setting, which is read once each time the menu starts.
		gAudio.audio.mute = !(comNmSetting.EnableBGM);

		// CPU練習対戦から戻ったときはオンライン対戦に戻す
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.Numer0nModeOffline = false;

		// ログインボーナスはログイン後に一度だけ表示
		if (app.LoginBonusTitleInfo != null) {
			comAcquistion.Show(app.LoginBonusTitleInfo, app.PlayerInfo, false);
			// Cleared after showing, so coming back to the menu does not show the same bonus
			// again.
			app.LoginBonusTitleInfo = null;
		}

		// スタンプショップのバージョンが変わったとき（または未取得のとき）はスタンプ一覧を取り直す
		if (app.StampInfo == null || app.PlayerInfo.StampShopVersion != comNmSetting.StampShopVersion) {
			syncStampLibrary = new SyncStampLibrary();
			syncStampLibrary.DownloadStampJSON(app.PlayerInfo.UserID);
		}
	}

	void Update() {
		// スタンプ一覧を受け取ったら、パックのダウンロード・解凍をStampCacheManagerに任せる
		if (syncStampLibrary != null && syncStampLibrary.IsDone) {
			INumer0nApp app = Numer0nSystem.Numer0nApp;
			// A null list leaves both StampInfo and the saved version unchanged.
			StampInfo[] newPackList = app.GetStampLibraryInfo(syncStampLibrary.GetStampJSON);
			syncStampLibrary.Dispose();
			syncStampLibrary = null;
			if (newPackList != null) {
				// Receives the old list before StampInfo is overwritten on the next line.
				comStampCache.startSync(app.StampInfo, newPackList);
				app.StampInfo = newPackList;
			}
		}

		// 友達からの対戦要求が届いていれば表示
		BattleRequestInfo[] arrRequest = Numer0nSystem.Numer0nApp.BattleRequestInfoList;
		// The IsEnable check keeps Show from being called again every frame while the popup is
		// already open.
		if (!comFriendBattle.IsEnable && arrRequest != null && arrRequest.Length > 0) {
			comFriendBattle.Show();
		}
	}

	// StampCacheManagerからのダウンロード完了通知
	void syncCompleted(bool syncError) {
		if (!syncError) {
			comNmSetting.StampShopVersion = Numer0nSystem.Numer0nApp.PlayerInfo.StampShopVersion;
		}
	}

	void OnGUI() {
		GUI.matrix = CommonFunc.GetClientMatrix();

		// ポップアップ表示中はボタンを使用不可能にする
		GUI.enabled = !comRanking.IsEnable && !comFriendBattle.IsEnable && !comProfile.IsEnable && !comAcquistion.Visible;

		//-------------------
		//  ゲストはログインへ、ログイン済みはプロフィール
		//-------------------
		PlayerKind kind = Numer0nSystem.Numer0nApp.PlayerInfo.PlayerKind;
		if (kind == PlayerKind.Guest) {
			MngStyle.DrawLabel(StyleName.MainMenu_LoginText, 0, 0);
			if (MngStyle.DrawButton(StyleName.MainMenu_LoginButton, 413, 20)) {
				comSceneChanger.Change("Login");
			}
		}
		else if (MngStyle.DrawButton(kind == PlayerKind.Facebook ? StyleName.MainMenu_ProfileFacebook : StyleName.MainMenu_Profile, 0, 20)) {
			comProfile.Show();
		}

		//-------------------
		//  お知らせ・ランキング・ショップ・オプション
		//-------------------
		if (MngStyle.DrawButton(StyleName.MainMenu_News, 8, 140)) {
			// お知らせはOtherMenuと同じくWebページで表示
			comSceneChanger.RelayObject = new WebPageViewManager(WebPageViewManager.PageType.NEWS);
			// Saves the current time as the news read time before the scene changes.
			comNmSetting.ReadNewsDateTime = Numer0nSystem.Instance.DateTime;
			comSceneChanger.Change("BBS");
		}
		NewsInfo newsInfo = Numer0nSystem.Numer0nApp.NewsInfo;
		// Set every frame, so UnreadNum is counted against the saved read time.
		newsInfo.ReadNewsDateTime = comNmSetting.ReadNewsDateTime;
		if (newsInfo.UnreadNum > 0) {
			MngStyle.DrawLabel(StyleName.MainMenu_NewsNumIcon, 100, 130);
			GUI.Label(new Rect(100, 130, 69, 68), newsInfo.UnreadNum.ToString(), styleNewsNum);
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
			// Opens the same Room scene as the multiplay button; only this relay value tells the
			// two apart.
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
			// Exit is the only scene change made with false as the second argument.
			comSceneChanger.Change("Exit", false);
		}

		GUI.enabled = true;
	}
}
