/*
 * Provides a menu linking to BBS, news, options, rules, information and exit, plus a logout
 * confirmation for non-guest players. OtherMenuScript draws the menu on each OnGUI pass and opens
 * LogoutPopup, a PopupBaseScript on the same object. The popup's Yes path logs out of Facebook,
 * releases the system and loads the Login scene. While play cycle mode is on, the menu is disabled
 * under a dark overlay, and only the news button with its unread badge stays usable.
 */
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;


public class LogoutPopup : PopupBaseScript {
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;

	//--------------------------------------
	//本モジュールのAwake処理
	//--------------------------------------
	protected override void OnPopupAwake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
	}

	//--------------------------------------
	//本モジュールのStart処理
	//--------------------------------------
	protected override void OnPopupStart() {
		// The popup takes the size of the POPUP_NORMAL texture, and the text and buttons below are
		// placed against that size.
		PopupWidth = LangManager.GetTextureWidth(LangMsg.POPUP_NORMAL);
		PopupHeight = LangManager.GetTextureHeight(LangMsg.POPUP_NORMAL);
		PopupType = PopupType.YES_NO;
	}

	//--------------------------------------
	//本モジュールのOnGUI処理
	//--------------------------------------
	protected override void OnPopupGUI(){
		// ポップアップを表示
		LangManager.DrawLabel(LangMsg.POPUP_NORMAL, 0, 0);

		//-------------------
		// ログアウトの確認
		//-------------------
		LangManager.Draw(LangMsg.LOGOUT_TEXT_01, PopupWidth / 2, 100, TextAnchor.MiddleCenter);
		LangManager.Draw(LangMsg.LOGOUT_TEXT_02, PopupWidth / 2, 200, TextAnchor.MiddleCenter);
		
		//-------------------
		//  ボタン
		//-------------------
		Rect posYes = LangManager.GetCenter(LangMsg.BTN_YES);
		// Yes sits left of centre and No right of it, each 20 units from the middle, and both are
		// at y 260.
		posYes.x = PopupWidth / 2 - 20 - posYes.width;
		posYes.y = 260;
		if (LangManager.Draw(LangMsg.BTN_YES, posYes)) {
			// ログアウト
			Numer0nFacebook facebook = Numer0nFacebook.GetInstance();
			facebook.Logout();
			Numer0nSystem.Instance.Release();

			comNmSetting.AutoLoginType = AutoLoginType.None;

			comSceneChanger.Change("Login");
		}
		int posX = PopupWidth / 2 + 20;
		if (LangManager.DrawButton(LangMsg.BTN_NO, posX, 260)) {
			// 何もしない
			Close();
		}
	}
}

public class OtherMenuScript : MonoBehaviour {
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;

	private LogoutPopup comLogout;

	public AudioSource gAudio;

	private PlayerInfo player;

	private INumer0nApp app;
	private Texture2D texBg;

	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comLogout = GetComponent("LogoutPopup") as LogoutPopup;

		// A 1x1 black texture at 0.7 alpha, which DrawTexture stretches into the full-screen
		// overlay used in play cycle mode.
		texBg = new Texture2D(1, 1);
		texBg.SetPixel(0, 0, new Color(0f, 0f, 0f, 0.7f));
		texBg.Apply();
	}

	void Start () {
		gAudio.audio.mute = !(comNmSetting.EnableBGM);

		app = Numer0nSystem.Numer0nApp;
		player = app.PlayerInfo;
	}

	void Update () {}

	void OnGUI () {
		// In play cycle mode, everything drawn before the overlay is disabled.
		if (Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode) {
			GUI.enabled = false;
		}

		GUI.matrix = CommonFunc.GetClientMatrix();

		// BG
		Rect winArea = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight + 5);
		LangManager.DrawLabel(LangMsg.BG_COMMON_MODE, winArea);

		// While the logout popup is open, the menu below it ignores input.
		if (comLogout.IsEnable) {
			GUI.enabled = false;
		}

		// Guests see neither the user name nor the logout button.
		if (player.PlayerKind != PlayerKind.Guest) {
			var posY = CommonFunc.GetYFromPercent(15) + 5;

			var size = new Rect(55, posY, 330, 50);
			LangManager.DrawText(player.UserName,NmLang.EN, 36, size, TextAnchor.UpperLeft, TextClipping.Clip);

			if (LangManager.Draw(LangMsg.BTN_LOGOUT, 400, posY)) {
				comLogout.Show();
			}
		}

		// Buttons are spaced in percent of the height: with 25 and 8, BBS is at 25, news at 33,
		// option at 41, rules at 49, information at 57 and exit at 65.
		float DelPos = 25.0f;				//相対位置
		float DelPos2 = 8.0f;

		Rect sizeBtnBBS = LangManager.GetCenter(LangMsg.BTN_BBS);
		sizeBtnBBS.y = CommonFunc.GetYFromPercent(DelPos);
		if (LangManager.DrawButton(LangMsg.BTN_BBS, sizeBtnBBS)) {
			// The BBS and news buttons both load the BBS scene and pass the page kind through
			// RelayObject.
			comSceneChanger.RelayObject = new WebPageViewManager(WebPageViewManager.PageType.BBS);
			comSceneChanger.Change("BBS");
		}

		Rect sizeBtnOption = LangManager.GetCenter(LangMsg.BTN_OPTION);
		sizeBtnOption.y = CommonFunc.GetYFromPercent(DelPos + 2 * DelPos2);
		if (LangManager.DrawButton(LangMsg.BTN_OPTION, sizeBtnOption)) {
			comSceneChanger.Change("OptionMenu");
		}
		Rect sizeBtnRule = LangManager.GetCenter(LangMsg.BTN_RULE);
		sizeBtnRule.y = CommonFunc.GetYFromPercent(DelPos + 3 * DelPos2);
		if (LangManager.Draw(LangMsg.BTN_RULE, sizeBtnRule)) {
			comSceneChanger.Change("Rules");
		}
		Rect sizeBtnInfo = LangManager.GetCenter(LangMsg.BTN_INFO);
		sizeBtnInfo.y = CommonFunc.GetYFromPercent(DelPos + 4 * DelPos2);
		if (LangManager.Draw(LangMsg.BTN_INFO, sizeBtnInfo)) {
			comSceneChanger.Change("Information");
		}
		Rect sizeBtnExit = LangManager.GetCenter(LangMsg.BTN_EXIT);
		sizeBtnExit.y = CommonFunc.GetYFromPercent(DelPos+5*DelPos2);
		if (LangManager.Draw(LangMsg.BTN_EXIT, sizeBtnExit)) {
			comSceneChanger.Change("Exit", false);
		}

		//-------------------
		//  戻るボタン
		//-------------------
		Rect sizeBtnBack = LangManager.GetCenter(LangMsg.BTN_BACK);
		sizeBtnBack.y = CommonFunc.ClientHeight - 20 - sizeBtnBack.height;
		if (LangManager.Draw(LangMsg.BTN_BACK, sizeBtnBack)) {
			comSceneChanger.Change("MainMenu");
		}

		// Re-enables the GUI and darkens the screen. The news button is drawn after this, so it is
		// the one control left usable and sits on top of the overlay.
		if (Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode) {
			GUI.enabled = true;
			GUI.DrawTexture(new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight), texBg);
		}

		//-------------------
		//  新着情報ボタン
		//-------------------
		Rect sizeBtnNews = LangManager.GetCenter(LangMsg.BTN_NEWS);
		sizeBtnNews.y = CommonFunc.GetYFromPercent(DelPos+DelPos2);
		if (LangManager.DrawButton(LangMsg.BTN_NEWS, sizeBtnNews)) {
			comSceneChanger.RelayObject = new WebPageViewManager(WebPageViewManager.PageType.NEWS);
			// Opening the news stamps the read time with the current system time, as NewsScript
			// also does.
			comNmSetting.ReadNewsDateTime = Numer0nSystem.Instance.DateTime;
			comSceneChanger.Change("BBS");
		}

		NewsInfo newsInfo = app.NewsInfo;
		// The stored read time is copied onto the news info before UnreadNum is read, so the count
		// is taken with the latest stamp in place.
		newsInfo.ReadNewsDateTime = comNmSetting.ReadNewsDateTime;

		int unreadNum = newsInfo.UnreadNum;

		if (player.PlayerKind != PlayerKind.Guest) {
			if (unreadNum > 0) {
				// The badge is drawn at 12.5 percent of the width plus 20, and 10 units above the
				// news button. The count is centred on the badge texture in size 21 text.
				int posX = CommonFunc.GetXFromPercent(12.5f) + 20;

				var texNew = LangManager.GetNormalTexture(LangMsg.IMG_COMMON_NEW);
				LangManager.DrawLabel(LangMsg.IMG_COMMON_NEW, posX, (int)sizeBtnNews.y - 10);
				LangManager.DrawText(unreadNum.ToString(), NmLang.EN, 21, new Rect(posX, sizeBtnNews.y - 10, texNew.width, texNew.height), TextAnchor.MiddleCenter, TextClipping.Overflow);

			}
		}
	}

	//---------------------------------------
	// メモリ解放
	//---------------------------------------
	void OnDestroy() {
		// テクスチャのロード解除
		LangManager.Release();
		
		// Runs after LangManager.Release, so the released textures can be unloaded.
		Resources.UnloadUnusedAssets();
	}
}
