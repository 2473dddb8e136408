/*
 * Shows a two-page stamp picker in immediate-mode GUI, paged by the previous/next buttons or the
 * attached SwipeControl, whose currentValue and smoothValue decide which pages are drawn and
 * where. Start builds the pages as lists of StampItem objects. While bolVisible is set, OnGUI
 * redraws the title, arrows, up to three neighbouring pages and the OK button every frame. Tapping
 * a stamp stores its ID in useItem and hides the popup; Show, Reset and the OK button set useItem
 * to -1, so a caller can read useItem after the popup hides to learn what was picked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using Numer0n.Core.App;

public class TutorialStampPopup : MonoBehaviour {

	private Rect rcWindow;	//
	private bool bolClosing = false;	//
	private DateTime dtmClose;			//
	private bool bolVisible;

	private float fAlpha;
	
	public int useItem = 0;
	private float imageDisplayPercent;

	//各画像の初期化
	private StampCacheManager stampCacheManager;

	private GUIStyle stampStyle = new GUIStyle();

	private int type2PageCounter;
	private ArrayList type2ImageDistribution;
	private int closeButtonHeight;

	private bool isShowingText = false;

	/// <summary>
	/// True only while the popup is visible and not in its closing state.
	/// </summary>
	public bool IsShow {
		get {
			return bolVisible == true && bolClosing == false;
		}
	}

	public bool Enable {
		get;
		set;
	}

	/// <summary>
	/// 左右スワイプ操作等の管理用.
	/// </summary>
	public SwipeControl swipeCtrl;

	//テキストの装飾情報
	public GUIStyle navigationStyle;

	public Texture2D bg = null;	//

	#region UnityMethod

	// Use this for initialization
	void Awake()
	{
		//テキストの装飾情報.
		navigationStyle = FontStyleManager.Create(
			"SurfaceFont",
			Color.white,
			TextAnchor.MiddleCenter,
			TextClipping.Overflow,
			50
		);

		stampCacheManager = this.gameObject.GetComponent("StampCacheManager") as StampCacheManager;

		if(!swipeCtrl) {
			swipeCtrl = gameObject.GetComponent<SwipeControl>();
		}
		
		isShowingText = false;	//最初は説明窓で開始

		int offsetY = 50;
		this.rcWindow = LangManager.GetCenter(LangMsg.txt_tutorialStampWindow);
		this.rcWindow.y += offsetY;
		
		//スクロール用補正.
		closeButtonHeight = LangManager.GetNormalTexture(LangMsg.btn_okay).height;
		
		//座標計算.
		imgRect = new Rect( (CommonFunc.ClientWidth - rcWindow.width) / 2, (CommonFunc.ClientHeight - rcWindow.height) / 2 + offsetY, rcWindow.width, rcWindow.height);

		// One swipe step equals one page width, and maxValue 1 gives the two positions 0 and 1 for
		// the two pages built in Start; Start later resets partWidth to half the window width.
		swipeCtrl.partWidth = imgRect.width;
		swipeCtrl.maxValue = 1;
		swipeCtrl.allowInput = false;
		swipeCtrl.SetMouseRect(new Rect(-CommonFunc.ClientWidth * 0.5f, imgRect.y, CommonFunc.ClientWidth, imgRect.height));
		swipeCtrl.CalculateEdgeRectsFromMouseRect(imgRect);
		swipeCtrl.Setup();


	}

	// Use this for initialization
	void Start () {
		Enable = true;

		bg = null;	//

		//各画像のスタイルプロパティを初期化
		stampStyle.alignment = TextAnchor.MiddleCenter;    //中央配置

		//ページごとに表示させる画像の初期化
		this.type2ImageDistribution = new ArrayList();

		//Stampの各セット.
		StampInfo stampInfo = new StampInfo();
		stampInfo.PkgID = 1;
		Hashtable locale = new Hashtable();
		locale["en"] = "en";
		locale["jp"] = "ja";
		locale["ko"] = "ko";
		stampInfo.LocaleHashTable = locale;	//ロケールオブジェクト.

		//一番目のページはスタンプ1~5
		ArrayList stampArray1 = new ArrayList();
		// The first page gets five items built with i = 1 to 5; the second page below uses the
		// same values in reverse order.
		for(int i=1; i < 6; i++) {
			stampArray1.Add(new StampItem(stampInfo, i, 1, "2", true, 640, 110));
		}
		type2ImageDistribution.Add(stampArray1);		//画像配列にインスタンスを取り込む.
		
		//二番目のページはスタンプ5~1(逆方向に列挙)
		ArrayList stampArray2 = new ArrayList();
		for(int i=5; i > 0; i--) {
			stampArray2.Add(new StampItem(stampInfo, i, 1, "2", true, 640, 110));
		}
		type2ImageDistribution.Add(stampArray2);		//画像配列にインスタンスを取り込む.
		
		//ズームで見た時の占有率
		imageDisplayPercent = 0.7F;
		
		//スワイプ値
		swipeCtrl.partWidth = rcWindow.width / 2;
		
		//管理下画像枚数
		type2PageCounter = this.type2ImageDistribution.Count;

		this.isShowingText = true;	//最初はテキスト表示から
		swipeCtrl.maxValue = 1;
	}

	public Rect imgRect;
	
	// Update is called once per frame
	void Update () {

	}

	#endregion

	/// <summary>
	/// ポップアップを表示する.
	/// </summary>
	public void Show() {
		// Reopens at full opacity and clears any earlier choice until a stamp is tapped.
		bolVisible = true;
		bolClosing = false;
		fAlpha = 1.0F;
		useItem = -1;
	}
	
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Reset() {
		bolVisible = false;
		bolClosing = false;
		fAlpha = 1.0F;
		useItem = -1;
	}
	
	/// <summary>
	/// （OnGUI）.
	/// </summary>
	private void OnGUI() {
		if(!this.bolVisible)
			return;
		
		GUI.enabled = Enable;
		//画面補正行列.
		GUI.matrix = CommonFunc.GetClientMatrix();
		GUI.depth = -600;
		
		//閉じる時.
		if(bolClosing) {
			//閉じアニメのため透明度を変更.
			TimeSpan tsp = DateTime.Now - dtmClose;
			// When closing, opacity falls by 2 per second from the moment stored in dtmClose, e.g.
			// 0.25 s in gives 0.5, and past 0.5 s the popup hides itself.
			fAlpha = 1.0F - (float)tsp.TotalSeconds * 2F;
			if(fAlpha < 0) {
				//間が空いてしまっているが、外部から制御を行っているので.
				//基本クラス使わず自分で設定する.
				bolVisible = false;
				return;
			}
		}
		
		GUI.color = new Color(1.0F, 1.0F, 1.0F, fAlpha);
		
		//　タイトルテキスト画像.
		Rect titleRect = LangManager.GetCenter(LangMsg.txt_stampSelect);
		titleRect.y += 30;
		LangManager.DrawLabel(LangMsg.txt_stampSelect, (int)titleRect.x, (int)titleRect.y);

		// On the first page a decorative arrow is drawn and GUI.enabled is turned off, so the
		// previous-page button below is drawn but ignores clicks; GUI.enabled is restored right
		// after it.
		if(swipeCtrl.currentValue == 0)
		{
			//矢印見た目専用ボタン(非アクティブ状態)
			GUI.Button(new Rect(0, CommonFunc.ClientHeight / 2, 96f, 96f), (Texture2D)Resources.Load("stamp/swipe_nav_fix"), GUIStyle.none);
			GUI.enabled = false;
		}
		
		//１ページ戻る処理.
		if (LangManager.DrawButton(LangMsg.btn_prevPage, 0, CommonFunc.ClientHeight / 2))
		{
			swipeCtrl.currentValue--;
		}
		GUI.enabled = true;

		if(swipeCtrl.currentValue == swipeCtrl.maxValue)
		{
			//矢印見た目専用ボタン(非アクティブ状態)
			GUI.Button(new Rect(CommonFunc.ClientWidth - 96, CommonFunc.ClientHeight / 2, 96f, 96f), (Texture2D)Resources.Load("stamp/swipe_nav_fix"), GUIStyle.none);
			GUI.enabled = false;
		}
		
		//１ページ進む処理.
		if (LangManager.DrawButton(LangMsg.btn_nextPage, CommonFunc.ClientWidth - 96, CommonFunc.ClientHeight / 2))
		{
			swipeCtrl.currentValue++;
		}
		GUI.enabled = true;

		// This is the signed offset from the nearest whole page, between -0.5 and 0.5. Example:
		// smoothValue 0.3 rounds to page 0 with offset 0.3, so page 0 draws 0.3 widths left of
		// imgRect.x at alpha 0.7 and page 1 to its right at alpha 0.3; at 0.7 it rounds to page 1
		// with offset -0.3, so page 1 draws 0.3 widths right at alpha 0.7 and page 0 to its left
		// at alpha 0.3.
		float smoothValue = swipeCtrl.smoothValue - Mathf.Round(swipeCtrl.smoothValue);
		float mainPos = imgRect.x - (smoothValue * imgRect.width);


		//画像描画.
		if(Mathf.Round(swipeCtrl.smoothValue) >= 0 && Mathf.Round(swipeCtrl.smoothValue) < type2PageCounter)
		{
			int pageNo = (int)Mathf.Round(swipeCtrl.smoothValue);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - Mathf.Abs(smoothValue));
			DrawType2Image(pageNo, new Rect(mainPos, imgRect.y, 
				imgRect.width, imgRect.height), mainPos);
		}
		
		//左側のページを表示する.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, -smoothValue);
		// The left page shows only for a negative offset, since its alpha is -smoothValue, and
		// only if that page index exists.
		if(GUI.color.a > 0 && 
		   Mathf.Round(swipeCtrl.smoothValue) - 1 >= 0 &&
		   Mathf.Round(swipeCtrl.smoothValue) - 1 < type2PageCounter) {
			int pageNo = (int)Mathf.Round(swipeCtrl.smoothValue) - 1;
			DrawType2Image(pageNo, new Rect(mainPos - imgRect.width, imgRect.y,
				imgRect.width, imgRect.height), mainPos);
		}
		
		//右側のページを表示する
		GUI.color = new Color(1.0f, 1.0f, 1.0f, smoothValue);
		if(GUI.color.a > 0 &&
		   Mathf.Round(swipeCtrl.smoothValue) + 1 < type2PageCounter && Mathf.Round(swipeCtrl.smoothValue) + 1 >= 0) {
		    int pageNo = (int)Mathf.Round(swipeCtrl.smoothValue) + 1;
			DrawType2Image(pageNo, new Rect(mainPos + imgRect.width, imgRect.y,
		    	imgRect.width, imgRect.height), mainPos);
		}

		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		//	決定ボタン.
		int closePosX = (CommonFunc.ClientWidth - LangManager.GetNormalTexture(LangMsg.btn_okay).width) / 2;
		// Placed two button heights above the title rect's bottom edge; pressing it closes the
		// popup and clears useItem.
		if (LangManager.DrawButton( LangMsg.btn_okay, closePosX, (int)(titleRect.y + titleRect.height) - (2 * closeButtonHeight)) )
		{
			bolClosing = true;
			bolVisible = false;
			dtmClose = DateTime.Now;
			useItem = -1;
		}
	}

	/// <summary>
	/// ページの画像を描画する.
	/// </summary>
	private void DrawType2Image(int pageNo, Rect groupRect, float mainPos) {
		GUI.BeginGroup(groupRect);			//座標計算開始.
		// Stamps are stacked top to bottom inside the group, each centred horizontally within
		// imgRect's width, and posY advances by each stamp's height.
		int posY = 0;	//画像の縦に配置する間隔分を記録する.
		ArrayList imageList = (ArrayList)this.type2ImageDistribution[pageNo];
		for (int j=0; j < imageList.Count; j++)
		{
			StampItem si = (StampItem)imageList[j];
			float offsetX = (si.StampWidth);
			float offsetY = si.StampHeight;

			//StampCacheManagerインスタンス取得関連.	
			//Textureを検証する.
			stampCacheManager.validateTexture(si);

			//Texrtureリンクノードが取得できれば.
			if (si.TxtrLnk.Txtr != null &&	
				GUI.Button(new Rect((imgRect.width - offsetX) / 2, posY, offsetX, offsetY),
				//スワイプ操作中に使われると怖いので.
				si.TxtrLnk.Txtr, this.stampStyle)
			   && mainPos > 14.0f && mainPos < 18.0f) {
					// A tap picks the stamp only if its texture is loaded and mainPos, the current
					// page's x offset passed in by OnGUI, lies strictly between 14 and 18, so taps
					// are ignored once a swipe shifts the pages outside that band; the popup is
					// then hidden without the closing fade.
					useItem = si.StampID;
					bolVisible = false;
			}
			posY += (int)offsetY;
		}
		GUI.EndGroup();						//座標計算終了
	}





}
