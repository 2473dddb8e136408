/*
 * Shows a scrollable list of news banners and opens a popup with an item's description image when
 * a banner is tapped. The banners are downloaded one at a time from each item's TitleURL during
 * OnGUI. Touch drags read in Update are stored in vecPosition, which OnGUI and winFunc turn into
 * decaying scroll momentum for the list or the popup. The textures, the pending requests and the
 * scroll state are fields shared by these Unity callbacks.
 */
using UnityEngine;
using System;
using Numer0n.Core;
using Numer0n.Core.App;

public class NewsScript : MonoBehaviour {
	public AudioSource gAudio;

	private WWW www;
	/// <summary>
	/// One slot per news item, filled in item order. A null slot is skipped when measuring and
	/// drawing, so the list grows as downloads finish.
	/// </summary>
	private Texture2D[] texs;
	/// <summary>
	/// Index of the next item to download, which is also the number of banners already stored.
	/// </summary>
	private int intDownloadConplete;

	private NewsInfo newsInfo;

	/// <summary>
	/// Pending request for a description image. OnGUI turns it into texPopup once it is done.
	/// </summary>
	private WWW wwwPopup;
	private Texture2D texPopup;

	private Vector2 scrollPosition;
	private Vector2 popupPosition;

	/// <summary>
	/// Per-frame scroll velocity, shared by the list and the popup.
	/// </summary>
	private Vector2 vecPosition = new Vector2(0f, 0f);

	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;
	private MessageBox comMsgBox;

	//---------------------------------------
	//起動時処理
	//---------------------------------------
	void Start () {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comMsgBox = GetComponent("MessageBox") as MessageBox;

		INumer0nApp app = Numer0nSystem.Numer0nApp;

		gAudio.audio.mute = !(comNmSetting.EnableBGM);

		newsInfo = app.NewsInfo;
		// The array is sized from the item count before any download starts, so texs[i] matches
		// NewsItem[i].
		texs = new Texture2D[newsInfo.NewsItem.Length];

		Debug.Log("News Records " + newsInfo.NewsItem.Length);

		// Opening this screen stamps the current system time as the news read time.
		comNmSetting.ReadNewsDateTime = Numer0nSystem.Instance.DateTime;
	}

	//---------------------------------------
	//メインループ
	//---------------------------------------
	void Update () {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				vecPosition.y = Input.GetTouch(0).deltaPosition.y;
				// Only the vertical drag is kept, divided by the y of GetClientAreaRange.
				vecPosition.y = vecPosition.y / CommonFunc.GetClientAreaRange().y;
			}
		}
	}

	void winFunc(int id)
	{
		var popup = MngStyle.GetStyle(StyleName.Popup);
		var winX = popup.Width;
		var winY = popup.Height;

		var texW = texPopup.height;
		var texH = texPopup.width;

		var srcX = texH;

		// Centres the viewport horizontally on the texture width. The viewport is as wide as the
		// texture and winY - 200 tall, so an image taller than that scrolls.
		var x = (winX - texH) / 2;
		var y = 50;

		var height = winY - 200;

		var winRect = new Rect(x, y, srcX, height);
		var bgRect = new Rect(0, 0, texH, texW);
		
		popupPosition += vecPosition;
		// Momentum shrinks by a factor of 0.8 each frame, for example 1.0, 0.8, 0.64, and is set
		// to zero once it reaches 0.1 or below.
		vecPosition.Scale(new Vector2(0.8f, 0.8f));
		if (vecPosition.y <= 0.1f) {
			vecPosition.y = 0;
		}
		popupPosition = GUI.BeginScrollView(winRect, popupPosition, bgRect);
		GUI.Label(new Rect(0, 0, texH, texW), texPopup);
		GUI.EndScrollView();

		var sizeBtn = MngStyle.GetCenter(StyleName.Button_Title);
		var btnX = (winX - (int)sizeBtn.width) / 2;
		sizeBtn.y = winY - sizeBtn.height - 50;

		if (MngStyle.DrawButton(StyleName.Button_Title, btnX, (int)sizeBtn.y)) {
			// Closing destroys the texture and nulls the field. OnGUI then stops drawing the
			// window and lets the list scroll again.
			UnityEngine.Object.Destroy(texPopup);
			texPopup = null;
		}
	}

	//---------------------------------------
	//描画処理
	//---------------------------------------
	void OnGUI () {
		GUI.matrix = CommonFunc.GetClientMatrix();

		GUI.skin.horizontalScrollbar = null;
		GUI.skin.horizontalScrollbarThumb = null;
		GUI.skin.verticalScrollbar = null;
		GUI.skin.verticalScrollbarThumb = null;

		// BG
		MngStyle.DrawLabel(StyleName.Bg_Common_Mode, 0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight + 5);

		// Button:戻る
		var sizeBtnExit = MngStyle.GetCenter(StyleName.Button_Title);
		sizeBtnExit.y = CommonFunc.ClientHeight - sizeBtnExit.height - 30;
		
		var areaRect = new Rect(0, 160f, CommonFunc.ClientWidth, (int)sizeBtnExit.y - 200);

		// POPUP表示中の場合
		if (wwwPopup != null && wwwPopup.isDone) {
			texPopup = wwwPopup.texture;
			wwwPopup.Dispose();
			wwwPopup = null;
			
			Numer0nSystem.StopIndicator();
		}

		var sizeLabel = MngStyle.GetCenter(StyleName.Label_News);
		sizeLabel.y = 50;
		MngStyle.DrawLabel(StyleName.Label_News, (int)sizeLabel.x, (int)sizeLabel.y);

		//--------------------------
		// POPUP
		//--------------------------
		if (texPopup != null) {
			var sizeWin = MngStyle.GetCenter(StyleName.Popup);
			var style = MngStyle.GetStyle(StyleName.Popup);

			GUI.Window(0, sizeWin, winFunc, string.Empty, style.GUIStyle);
			// Disables the controls drawn after the window, so the list and the back button ignore
			// input while the popup is up.
			GUI.enabled = false;
		}

		if (newsInfo != null && newsInfo.NewsItem.Length > intDownloadConplete) {
			// A request starts only when none is running, and the finished one is stored before
			// the index advances, so banners arrive strictly one after another.
			if (www == null && texs[intDownloadConplete] == null) {
				www = new WWW(newsInfo.NewsItem[intDownloadConplete].TitleURL);
			} else {
				if (www.isDone) {
					texs[intDownloadConplete] = www.texture;
					intDownloadConplete++;
					www = null;
				}
			}
		}

		if (texs != null) {
			var heightSum = 0;
			for (int i = 0; i < texs.Length; i++) {
				if (texs[i] == null)
					continue;

				// The content height is the sum of the loaded banner heights; for example, banners
				// of 200 and 150 give a scroll area 350 tall.
				heightSum += texs[i].height;
			}

			// List momentum is frozen while a popup is open, because winFunc applies it to the
			// popup instead.
			if (texPopup == null) {
				scrollPosition += vecPosition;
				vecPosition.Scale(new Vector2(0.8f, 0.8f));
				if (vecPosition.y <= 0.1f) {
					vecPosition.y = 0;
				}
			}

			scrollPosition = GUI.BeginScrollView(areaRect, scrollPosition, new Rect(0, 0, CommonFunc.ClientWidth, heightSum));

			var pos = 0;
			for (int i = 0; i < texs.Length; i++) {
				if (texs[i] == null)
					continue;

				var posX = (CommonFunc.ClientWidth - texs[i].width) / 2;

				if (GUI.Button(new Rect(posX, pos, texs[i].width, texs[i].height), texs[i], new GUIStyle())) {
					// A tap opens the detail only when momentum is zero, so a touch that is still
					// scrolling the list does not open a popup.
					if (vecPosition.y == 0) {
						popupPosition = new Vector2(0f, 0f);

						var app = Numer0nSystem.Numer0nApp;
						wwwPopup = new WWW(app.NewsInfo.NewsItem[i].DiscriptionURL);

						Numer0nSystem.StartIndicator();
					}
				}

				pos += texs[i].height;
			}
			GUI.EndScrollView();

			// 戻る
			if (MngStyle.DrawButton(StyleName.Button_Title, (int)sizeBtnExit.x, (int)sizeBtnExit.y)) {
				comSceneChanger.Change("MainMenu");
			}
		}
	}

	//---------------------------------------
	//破棄
	//---------------------------------------
	void OnDestroy () {
		fnClearMemory();
	}

	//---------------------------------------
	//メモリ解放
	//---------------------------------------
	void fnClearMemory () {
		// テクスチャのロード解除
		LangManager.ReleaseAll();
		
		// Runs after the language textures are released, so they count as unused and can be
		// unloaded.
		Resources.UnloadUnusedAssets();
	}

	void OnApplicationQuit() {
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		app.Disconnect();
	}
}
