/*
 * Shows a horizontally paged help screen with six page images, a row of page dots and a back
 * button to the option menu. Awake creates a PageScrollManagerScript whose content is six client
 * widths wide. Each OnGUI reads its nowScrollRect.x to shift the pages and its nowPageNumber to
 * highlight the current dot. Language assets are released when the scene ends, and quitting the
 * app disconnects from the server.
 */
using Numer0n.Core.App;
using UnityEngine;
using Numer0n.Core;

/// <summary>
/// 解説スクリプト
/// </summary>
public class ExplanationScript : MonoBehaviour
{
	private SceneChanger comSceneChanger = null;
	private Numer0nSetting comNmSetting = null;
	private MessageBox comMsgBox = null;
	public AudioSource gAudio;
	private Vector2 scrollPosition = new Vector2(0, 0);
	private Vector2 vecPosition = new Vector2(0, 0);
	private Rect scrollRect;
	/// <summary>
	/// One style per page; the array length sets both the scroll width and the number of dots.
	/// </summary>
	private StyleName[] snPage = {
			StyleName.LANG339, StyleName.LANG340,
			StyleName.LANG341, StyleName.LANG342, StyleName.LANG343, StyleName.LANG344
	};
	private PageScrollManagerScript pageScrollManager;

	void Awake()
	{
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comMsgBox = GetComponent("MessageBox") as MessageBox;

		scrollPosition.x = 0;
		Rect recScroll = new Rect(0, 0
			, CommonFunc.ClientWidth * snPage.Length
			, CommonFunc.ClientHeight);
		Rect recArea = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight);
		// The content is ClientWidth times six pages wide, while only one client-sized area is
		// visible at a time.
		pageScrollManager = PageScrollManagerScript.Create(recScroll, recArea, ScrollDirection.Horizontal);
	}

	void Start()
	{
		gAudio.audio.mute = !comNmSetting.EnableBGM;
	}

	/// <summary>
	/// メモリを解放する
	/// </summary>
	private void OnDestroy()
	{
		fnClearMemory();
	}

	void OnGUI()
	{
		GUI.matrix = CommonFunc.GetClientMatrix();

		//画面背景表示
		LangManager.DrawLabel(LangMsg.BG_COMMON_MODE, new Rect(0, 0
			, CommonFunc.ClientWidth, CommonFunc.ClientHeight + 5));

		//機能名表示
		Rect recCenterFunctionName = MngStyle.GetCenter(StyleName.LANG336);
		// The title is placed at 5% of the client height.
		recCenterFunctionName.y = CommonFunc.GetYFromPercent(5);
		MngStyle.DrawLabel(StyleName.LANG336, (int)recCenterFunctionName.x, (int)recCenterFunctionName.y);

		//スクロールビュー画面表示
		int intScrollViewTop = CommonFunc.GetYFromPercent(12.0f);
		// The page area runs from 12% to 85% of the client height.
		int intScrollViewHeight = CommonFunc.GetYFromPercent(85.0f) - intScrollViewTop;
		
		//表示エリア格納
		scrollRect = new Rect(0, intScrollViewTop, CommonFunc.ClientWidth, intScrollViewHeight);

		// スクロール座標情報セット
		scrollPosition.x = this.pageScrollManager.nowScrollRect.x;

		int intPageWidth = 0;
		// Page styles are sized for a 640-wide layout, so a client width of 640 gives a rate of
		// 1.0 and 1280 gives 2.0.
		float rate = (float)CommonFunc.ClientWidth / 640;
		for (int intCount = 0; intCount < snPage.Length; intCount++)
		{
			NmStyle ngStyle = MngStyle.GetStyle(snPage[intCount]);
			int width = (int)(ngStyle.Width * rate);
			int height = (int)(ngStyle.Height * rate);
			
			// Each page is centred in its own client-width slot, shifted by the scroll x; the
			// third page's slot starts at 2 × ClientWidth plus that offset.
			GUI.Label(new Rect(
				scrollPosition.x + intPageWidth + (CommonFunc.ClientWidth - width) / 2,
				intScrollViewTop + (intScrollViewHeight - height) / 2,
				width, height),
				string.Empty, ngStyle.GUIStyle);
			
			intPageWidth += CommonFunc.ClientWidth;
		}

		//ページスクロール
		int intPageNumberLeft = 0;
		int intPageNumberTopDist = CommonFunc.GetYFromPercent(85.0f);
		
		int intPageNumberLeftDistMargin = 0;
		int intPageNumberDot = 0;
		
		//ページ数表示
		for (int nPageNumber = 1; nPageNumber <= snPage.Length; nPageNumber++)
		{
			NmStyle ngStyle = MngStyle.GetStyle(StyleName.LANG337);
			// The dot row is centred on six dot widths plus 15 for each dot, and each dot steps 30
			// to the right.
			intPageNumberLeftDistMargin = (CommonFunc.ClientWidth - ((ngStyle.Width * snPage.Length) + (snPage.Length * 15))) / 2;
			
			intPageNumberLeft = intPageNumberLeftDistMargin + intPageNumberDot;
			
			// nowPageNumber counts from zero while nPageNumber counts from one, so the highlighted
			// dot is the current page plus one.
			if (nPageNumber == this.pageScrollManager.nowPageNumber + 1)
			{
				MngStyle.DrawLabel(StyleName.LANG337, intPageNumberLeft, intPageNumberTopDist);
			}
			else
			{
				MngStyle.DrawLabel(StyleName.LANG338, intPageNumberLeft, intPageNumberTopDist);
			}
			intPageNumberDot = intPageNumberDot + 30;
		}

		//戻るボタン
		Rect recMenuButtonBackCenter = MngStyle.GetCenter(StyleName.LANG009);
		recMenuButtonBackCenter.y = CommonFunc.GetYFromPercent(90.0f);
		if (MngStyle.DrawButton(StyleName.LANG009, (int)recMenuButtonBackCenter.x, (int)recMenuButtonBackCenter.y)) {
			comSceneChanger.Change("OptionMenu");
		}
	}

	/// <summary>
	/// 表示しているメモリを解放する
	/// </summary>
	private void fnClearMemory()
	{
		// Frees language assets and any resources that are no longer referenced.
		LangManager.ReleaseAll();
		Resources.UnloadUnusedAssets();
	}

	void OnApplicationQuit()
	{
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// Disconnects from the server when the application quits from this scene.
		app.Disconnect();
	}
}
