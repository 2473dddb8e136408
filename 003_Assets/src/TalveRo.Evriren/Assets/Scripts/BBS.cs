/*
 * Shows a web page in a native web view over this scene, with a back button drawn by OnGUI
 * underneath it. Awake takes the WebPageViewManager passed in through the SceneChanger's
 * RelayObject, and Start uses it to load the URL and reserve a bottom margin for the button. On
 * the agreement page that margin also makes room for an iPhone ad banner. Pressing back blanks and
 * hides the view. On a gold-pack page it then starts a player-info download, which later OnGUI
 * frames poll before copying gold, ticket and chip and returning to MainMenu.
 */
using Numer0n.Core;
using UnityEngine;

public class BBS:MonoBehaviour {
	public AudioSource gAudio;

	/// <summary>
	/// Both components are looked up on this same GameObject in Awake.
	/// </summary>
	SceneChanger comSceneChanger;
	Numer0nSetting comNmSetting;
	WebPageViewManager webPageViewManager;

	/// <summary>
	/// True from a back press on a gold-pack page until the download finishes. goldExgSyncIns is
	/// null until then, so this flag must be checked before IsDone.
	/// </summary>
	private bool bolPlayerInfoLoading = false;
	private GoldExchangeSyncWWW goldExgSyncIns = null;
	/// <summary>
	/// Ad banner height in client units. The default is replaced in Awake and is used both for the
	/// web view margin and to lift the back button.
	/// </summary>
	private int iMobileHeight = 100; //Default iMobile Height = 100pt

	void Awake() {
		Numer0nSystem.StopIndicator();
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		webPageViewManager = comSceneChanger.RelayObject as WebPageViewManager;
		// Clearing the relay after reading it means a later scene reading RelayObject gets null
		// instead of this manager.
		comSceneChanger.RelayObject = null;
		iMobileHeight = Numer0nSystem.iMobileAdHeight;
	}

	void Start() {
        gAudio.audio.mute = !comNmSetting.EnableBGM;
		// Back button height plus 40, scaled to screen pixels. For example, a 60-unit button with
		// a y scale of 2 gives (60+40)*2 = 200. The agreement page adds the ad height:
		// (60+40+100)*2 = 400.
		int iMargin = (int)( (LangManager.GetTextureHeight(LangMsg.btback) + 40) * CommonFunc.GetClientAreaRange().y );
		if (webPageViewManager.loadPageType == WebPageViewManager.PageType.AgreementConfirm) {
			iMargin = (int)((LangManager.GetTextureHeight(LangMsg.btback) + 40 + iMobileHeight) * CommonFunc.GetClientAreaRange().y);
			//iMobile Ad on iOS has layout issues with the webview when returning from the browser, so the ad is displayed after returning from the browser
			if (Application.platform == RuntimePlatform.IPhonePlayer && Numer0nSystem.GetiMobileAdID.Count > 0) {
				Debug.Log ("show ad called with id = " + Numer0nSystem.GetiMobileAdID[0].ToString());
				Numer0nSystem.ShowiMobileAd (Numer0nSystem.GetiMobileAdID[0]);
			}
        }

        // Install is called ahead of loading, sizing and showing the view.
        WebMediator.Install();

        WebMediator.LoadUrl(webPageViewManager.GetUrl(true, LangManager.GetCurrentLanguage()));
        WebMediator.SetMargin(1, 0, 1, iMargin);
        WebMediator.Show();
	}

	void Update() {
	}

	void OnGUI() {
		GUI.matrix = CommonFunc.GetClientMatrix();

		LangManager.DrawLabel(LangMsg.PressAndHoldToInput, new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight+5));

		Rect r = LangManager.GetCenter(LangMsg.btback);
		// Puts the button 20 units above the client bottom. On the agreement page it goes
		// iMobileHeight higher so it sits above the ad.
		r.y = CommonFunc.ClientHeight - (20) - r.height;
		if (webPageViewManager.loadPageType == WebPageViewManager.PageType.AgreementConfirm) {
			r.y = r.y - iMobileHeight;
		}
		if(LangManager.DrawButton(LangMsg.btback, (int)r.x, (int)r.y)) {//back to MainMenuScene button
			// A blank page is loaded before hiding so the old page is no longer showing in the
			// view.
			WebMediator.LoadUrl("about:blank");
			WebMediator.Hide();
			if (webPageViewManager.loadPageType == WebPageViewManager.PageType.PurchaseGoldPack) {
				//Sync Gold & Ticket
				Numer0n.Core.App.INumer0nApp ap = Numer0nSystem.Numer0nApp;
				string userID = ap.PlayerInfo.UserID;	
				goldExgSyncIns = new GoldExchangeSyncWWW();
				goldExgSyncIns.LoadPlayerInfo (userID);
				bolPlayerInfoLoading = true;
				Numer0nSystem.StartUpdateIndicator();
			} else if (webPageViewManager.loadPageType == WebPageViewManager.PageType.AgreementConfirm) {
				HideiMobileAd ();
				comSceneChanger.Change("MainMenu");
			} else {
				comSceneChanger.Change("MainMenu");
			}
		}

		// Polled on every OnGUI call. Clearing the flag makes this block run once per download.
		if (bolPlayerInfoLoading && goldExgSyncIns.IsDone) {
			bolPlayerInfoLoading = false;
			Numer0nSystem.StopIndicator();
			if (goldExgSyncIns.LoadedPlayerInfo != null) {
				Numer0n.Core.App.INumer0nApp ap = Numer0nSystem.Numer0nApp;
				// Server values are taken only when server gold exceeds local gold, and ticket and
				// chip are copied only in that case. Local 100 and server 150 copies all three;
				// server 100 copies none.
				if (goldExgSyncIns.LoadedPlayerInfo.Gold > ap.PlayerInfo.Gold) {
					ap.PlayerInfo.Gold = goldExgSyncIns.LoadedPlayerInfo.Gold;
					ap.PlayerInfo.Ticket = goldExgSyncIns.LoadedPlayerInfo.Ticket;
					ap.PlayerInfo.Chip = goldExgSyncIns.LoadedPlayerInfo.Chip;
				}
			}
			// MainMenu is loaded even when no player info came back.
			comSceneChanger.Change("MainMenu");	
		}

		#region Debug
		if(Debug.isDebugBuild) {
			GUIStyle style = new GUIStyle();
			style.normal.textColor = Color.white;
			style.alignment = TextAnchor.UpperLeft;
			style.clipping = TextClipping.Overflow;
			// Debug lines start at the back button's y and step down 20 units each.
			float fDebugY = r.y;
			float fDebugTextH = 20f;
			
			LangManager.DrawText("URL : " + webPageViewManager.GetUrl(true, LangManager.GetCurrentLanguage()), NmLang.English, 14, new Rect(0, fDebugY, fDebugTextH, 100)); fDebugY += fDebugTextH;
			LangManager.DrawText("User ID : " + webPageViewManager.strUserId, NmLang.English, 14, new Rect(0, fDebugY, fDebugTextH, 100)); fDebugY += fDebugTextH;
			LangManager.DrawText("Language : " + LangManager.GetCurrentLanguage().ToString() , NmLang.English, 14, new Rect(0, fDebugY, fDebugTextH, 100));
		}
		#endregion
	}

	/// <summary>
	/// Acts only on the iPhone player with at least one ad ID, and always uses the first ID.
	/// </summary>
	void HideiMobileAd () {
		//Hide ad incase App go back to previous sence but UIWebView do not disapear
		if (Application.platform == RuntimePlatform.IPhonePlayer && Numer0nSystem.GetiMobileAdID.Count > 0) {
			Numer0nSystem.HideiMobileAd (Numer0nSystem.GetiMobileAdID[0]);
		}
	}

	void OnDestroy() {
		fnClearMemory();
		//Hide ad incase App Quit but UIWebView do not disapear
		HideiMobileAd ();
	}

	void fnClearMemory() {
		// Called from OnDestroy, so language textures and unreferenced assets are released when
		// the scene is torn down.
		LangManager.ReleaseAll();
		Resources.UnloadUnusedAssets();
	}

	private void OnApplicationQuit()
	{
		Numer0n.Core.App.INumer0nApp ap = Numer0nSystem.Numer0nApp;
		ap.Disconnect();
	}
}
