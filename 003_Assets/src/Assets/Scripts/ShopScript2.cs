/*
 * Draws and runs an in-game shop with Unity's immediate-mode GUI: a menu, lists of tickets, chips
 * and battle items, and a paged grid of stamp packages with a detail view. Awake wires up sibling
 * components and the swipe control. Start registers server callbacks and splits packages into
 * pages, and OnGUI then draws the header, a fading body and the footer on each pass. Item
 * purchases are only staged in a local copy of the player data and are sent together when Back is
 * pressed on the menu, while a stamp package is requested at once. Results and disconnects arrive
 * through callbacks that set flags, which OnGUI turns into a scene change or into an error message
 * followed by a return to Login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Ms;
using UnityEngine;

/// <summary>
/// Needs SceneChanger, Numer0nSetting, MessageBox, BuyGoldScript, ShopPresentStamp,
/// RewardConfirmPopup and StampCacheManager on the same GameObject; all are looked up in Awake and
/// used later without null checks.
/// </summary>
public class ShopScript2 : MonoBehaviour
{
    public AudioSource gAudio; //BGM用AudioSource参照オブジェクト

    /// <summary>
    /// Fixed heights, in client-space pixels, of the header and footer bands; the body band in
    /// OnGUI gets the client height minus both of these and minus iMobileHeight.
    /// </summary>
    private const int HeaderHeight = 90;
    private const int FooterHeight = 150;
    private int iMobileHeight = 100; //iMobileホットワードのY位置調整用。背景画像に応じて値は調整。デフォルトは100。
    /// <summary>
    /// Shop pages. Index is the menu; Ticket, Chip and Item share DrawItemList; StampPkg is the
    /// paged package grid and StampItem is the detail view of selectedStampPkg.
    /// </summary>
    private enum ShopType { Index, Ticket, Chip, Item, StampPkg, StampItem };
    /// <summary>
    /// Cart of items confirmed in ConfirmBuyItem but not yet sent. Entries may repeat, and the
    /// whole list goes to the server in a single BuyItem call when Back is pressed on the Index
    /// page.
    /// </summary>
    private List<ShopItem> lstShopItem;
    private SceneChanger comSceneChanger;
    private Numer0nSetting comNmSetting;
    private MessageBox comMsgBox;
    private BuyGoldScript comGoldWin;
    private ShopPresentStamp comPresentWin;
	private StampCacheManager stampCacheManager;
    /// <summary>
    /// Local working copy of the player's holdings. Cart purchases are deducted and credited only
    /// here, so the header gold and the buy checks reflect the cart before the server has seen it.
    /// </summary>
    private PlayerInfo playerInfo;
    //画面切り替えアニメーション用
    private ShopType nextShopType;

    //画面遷移状態保存用
    private ShopType shopType;
    private ShopInfo shopInfo;
    private ShopItem buyItem;
    /// <summary>
    /// Position of buyItem in its list; it is passed with the item to DrawCommon.DrawItemInfo when
    /// the confirm window redraws it.
    /// </summary>
    private int intBuyItemIndex;

    /// <summary>
    /// Body opacity driving the page fade in DrawBody, moved in steps of 0.1 between about 0 and 1.
    /// </summary>
    private float fltBodyAlpha;

    //所有数の上限値
    private int intTicketUpperLimit;
    private int intChipUpperLimit;
    private int intGoldUpperLimit;
    private int intHighLowLimit;
    private int intDoubleLimit;
    private int intTargetLimit;
    private int intTimeLimit;
    private int intShuffleLimit;
    private int intChangeLimit;
    private int intSlashLimit;

    //通信中モーダル
    private bool bolSendMessage;
    /// <summary>
    /// Set by BuyItemResult or BuyStampResult on failure; OnGUI shows the error box once and clears
    /// this flag in the same pass.
    /// </summary>
    private bool bolShowSendMessageError;
    /// <summary>
    /// Pending return to Login; OnGUI acts on it only when no message box is open.
    /// </summary>
    private bool bolSendMessageError;

    //エラーコード90: サーバ側でエラーが発生
    private bool bolServerDisconnect;

    //ポップアップ背景用テクスチャ
    private Texture2D texBack;

    //メタップス
    private Metaps objMetaps;
    private RewardConfirmPopup comRewardPopup;

    //スタンプ情報
    private StampInfo[] stampInfo;

    /// <summary>
    /// Package whose detail page (StampItem) is shown. It is set when a package is tapped in the
    /// grid and is also read by the stamp-pack confirm window for its image.
    /// </summary>
    public StampInfo selectedStampPkg = null;

    //場景管理
    public bool centerMatrixOnScreen = true; //True if you want the drawing to be centered. false if you want the drawing to start at matrixPosition
    public Vector3 matrixPosition = Vector3.zero; //this will either be the offset or the position where you want the image drawn based on centerMatrixOnScreen
    /// <summary>
    /// Number of non-empty pages built by CalculatePages; the swipe control's maxValue is this
    /// value minus one.
    /// </summary>
    private int pageCounter =0;
    /// <summary>
    /// One ArrayList of StampInfo per page, each holding at most maxImagePerPage entries, indexed
    /// by page number in drawSwipeControlImage.
    /// </summary>
    private System.Collections.ArrayList imageDistribution;
    private int maxImagePerPage;
    private int stampPkgWidth = 0;
    private int stampPkgHeight = 0;
    private int rowCount =4;
    private int columnCount=2;
    private GUIStyle labelFont;
    /// <summary>
    /// Scale applied to each stamp's StampWidth and StampHeight on the detail page; 0.6 turns a
    /// 200-pixel stamp into 120.
    /// </summary>
    private float displayImagePercent = 0.6f;
    private GUIStyle stampStyle = new GUIStyle();

    /// <summary>
    /// Runs before Start and sets up everything Start relies on: sibling component references, the
    /// backdrop texture, imgRect and the swipe control. GetComponent with a type-name string
    /// returns null when that component is absent.
    /// </summary>
    void Awake()
    {
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
        comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
        comMsgBox = GetComponent("MessageBox") as MessageBox;
        comGoldWin = GetComponent("BuyGoldScript") as BuyGoldScript;
        comPresentWin = GetComponent("ShopPresentStamp") as ShopPresentStamp;
        comRewardPopup = GetComponent("RewardConfirmPopup") as RewardConfirmPopup;
		stampCacheManager = GetComponent("StampCacheManager") as StampCacheManager;
        //ポップアップ背景用テクスチャの設定
        texBack = new Texture2D(1, 1);
        texBack.SetPixel(0, 0, new Color(0, 0, 0, 0.5f));
        texBack.Apply();

        // Get the SwipeControl if none is assigned
        if (!swipeCtrl)
        {
            // Falls back to a SwipeControl on the same object; the setup below dereferences
            // swipeCtrl without any further check.
            swipeCtrl = gameObject.GetComponent<SwipeControl>();
        }

        /* 表示（タップ）する画像領域 */
        imgRect = new Rect(0, 0, CommonFunc.ClientWidth, (CommonFunc.ClientHeight - HeaderHeight - FooterHeight - iMobileHeight));

        /* 画像領域を渡して初期化 */
        swipeCtrl.partWidth = imgRect.width;
        // Provisional range; Start replaces partWidth and maxValue once the stamp pages have been
        // counted.
        swipeCtrl.maxValue = 1;
        swipeCtrl.allowInput = false;
        if (expandInputAreaToFullWidth)
        {
            // The wide variant spans the full client width, starting at minus half of it, which
            // gives a rectangle centred on x = 0.
            swipeCtrl.SetMouseRect(new Rect(-CommonFunc.ClientWidth * 0.5f, imgRect.y, CommonFunc.ClientWidth, imgRect.height));
        }
        else
        {
            swipeCtrl.SetMouseRect(imgRect);
        }

        /* スワイプイベント発生箇所を実サイズの画像部分に絞る */
        swipeCtrl.CalculateEdgeRectsFromMouseRect(imgRect);
        swipeCtrl.Setup();

        if (centerMatrixOnScreen)
        {
            // Moves the matrix origin to the screen centre, rounded to whole pixels; on a 1080 x
            // 1920 screen this adds 540 and 960 to the offset set in the inspector.
            matrixPosition.x += Mathf.Round(Screen.width * 0.5f);
            matrixPosition.y += Mathf.Round(Screen.height * 0.5f);
        }

		//iMobileの高さ調整
		iMobileHeight = Numer0n.Core.Numer0nSystem.iMobileAdHeight;

    }

    // Use this for initialization
    void Start()
    {
        //BGM
        gAudio.audio.mute = !comNmSetting.EnableBGM;

        //デフォルトではIndexで初期化
        var app = Numer0n.Core.Numer0nSystem.Numer0nApp;
        // Works on the object returned by Clone() rather than on app.PlayerInfo, so staged
        // purchases change only this copy. BuyStampResult and goldUpdate later resync gold from
        // app.PlayerInfo.
        this.playerInfo = app.PlayerInfo.Clone();
        this.shopInfo = app.ShopInfo;
        // The server callbacks are assigned with =, replacing any handlers the app held before.
        // Their effects reach the screen through the flags they set, which OnGUI reads.
        app.ServerDisconnect = this.ServerDisconnect;
        app.BuyItemResult = this.BuyItemResult;
        app.BuyStampResult = this.BuyStampResult;

        // The current page and the target page start out equal, so DrawBody begins without a fade.
        this.nextShopType = ShopType.Index;
        this.shopType = this.nextShopType;

        this.fltBodyAlpha = 1f;

        //所有数の上限設定
        if (Numer0n.Core.Numer0nSystem.Instance.MsManager != null && Numer0n.Core.Numer0nSystem.Instance.MsManager.MsGameSetting != null)
        {
            // Limits are read only when the settings master is loaded; otherwise they all stay 0,
            // and IsEnableBuyItemButton then rejects any item with a positive ItemNum. The
            // fallback passed to GetIntValue is 999999999 for the three currency counts and 1 for
            // each item.
            MsGameSetting objMsGameSettings = Numer0n.Core.Numer0nSystem.Instance.MsManager.MsGameSetting;
            this.intTicketUpperLimit = objMsGameSettings.GetIntValue("00001", 999999999);
            this.intChipUpperLimit = objMsGameSettings.GetIntValue("00002", 999999999);
            this.intGoldUpperLimit = objMsGameSettings.GetIntValue("00003", 999999999);
            this.intHighLowLimit = objMsGameSettings.GetIntValue("00110", 1);
            this.intDoubleLimit = objMsGameSettings.GetIntValue("00120", 1);
            this.intTargetLimit = objMsGameSettings.GetIntValue("00130", 1);
            this.intTimeLimit = objMsGameSettings.GetIntValue("00140", 1);
            this.intShuffleLimit = objMsGameSettings.GetIntValue("00150", 1);
            this.intChangeLimit = objMsGameSettings.GetIntValue("00160", 1);
            this.intSlashLimit = objMsGameSettings.GetIntValue("00170", 1);
        }

        this.lstShopItem = new List<ShopItem>();

        // All request and error flags start cleared, so OnGUI neither disables input nor leaves
        // the scene on entry.
        this.bolSendMessage = false;
        this.bolShowSendMessageError = false;
        this.bolSendMessageError = false;
        this.bolServerDisconnect = false;

        Effect.BattleStart.CameraRotate.StartEffect();

        if (!Numer0nSystem.IsAmazon)
        {
            // The offer-wall object exists only when IsAmazon is false. Every later use, in OnGUI
            // and DrawIndex, checks that flag first, so a null objMetaps is never touched.
            this.objMetaps = new GameObject("Metaps").AddComponent<Metaps>();
            this.objMetaps.Initialize(this.comRewardPopup);
        }

		// The banner is shown only on iPhone and only when at least one ad ID is configured, using
		// the first ID; HideiMobileAd applies the same test before hiding it.
		if (Application.platform == RuntimePlatform.IPhonePlayer && Numer0nSystem.GetiMobileAdID.Count > 0) {
            Debug.Log("show ad called with id = " + Numer0nSystem.GetiMobileAdID[0]);
			Numer0nSystem.ShowiMobileAd(Numer0nSystem.GetiMobileAdID[0]); //iMobile
		}

        stampInfo = app.StampInfo;
        selectedStampPkg = null; //default present the image list in grid
        rowCount =4;
        columnCount=2; //desired number per row and col
        // Must be set before CalculatePages runs. With a value of 0, the first package would open
        // a new page and leave page 0 empty.
        maxImagePerPage = rowCount * columnCount;
        stampPkgWidth = 153;
        stampPkgHeight = 153; //default stamp pack image frame size
        CalculatePages();
        swipeCtrl.partWidth = imgRect.width;
        // Last valid page index: 17 grid packages give 3 pages and a value of 2. With no packages
        // the value becomes -1.
        swipeCtrl.maxValue = (pageCounter-1 );
        stampStyle.alignment = TextAnchor.MiddleCenter;
        labelFont = FontStyleManager.Create(
            "SurfaceFont",
            Color.white,
            TextAnchor.UpperLeft,
            TextClipping.Overflow,
            21
        );

        displayImagePercent = 0.6f;
        buyStampPack = null;
        // With 153-pixel packages and 4 rows, y is 153 * 4 + 4 * 5 = 632; x is the horizontal
        // client centre.
        dotRelativeCenterPos.y = stampPkgWidth * rowCount + rowCount*5;
        dotRelativeCenterPos.x = CommonFunc.ClientWidth / 2;
    }

    /// <summary>
    /// Splits the packages whose PkgType is "1" into pages of maxImagePerPage and skips every other
    /// type. A new page opens only when another package arrives after the current page is full, so
    /// no empty trailing page is created. With 8 per page and 17 packages, the pages hold 8, 8 and
    /// 1, and pageCounter ends at 3; with exactly 16 it ends at 2. With no matching packages,
    /// imageDistribution holds one empty list and pageCounter stays 0.
    /// </summary>
    private void CalculatePages(){
        int counter=0;
        pageCounter =0;
        //pg 0 of image will be an array list of arraylist
        imageDistribution = new System.Collections.ArrayList();
        if (stampInfo == null){
            return;
        }
        System.Collections.ArrayList currentPg = new System.Collections.ArrayList();
        imageDistribution.Add(currentPg);
        for(int i=0; i< stampInfo.Length; i++){
            if (stampInfo[i].PkgType.Equals("1"))
                {
                    //seperate digital paks from other stufffs in the /stamp directory

                    if (counter >= maxImagePerPage){
                        //create a new pg
                        counter =0;
                        // pageCounter counts only pages already filled; the last page, partly or
                        // fully filled, is counted after the loop.
                        pageCounter+=1;
                        currentPg = new System.Collections.ArrayList();
                        imageDistribution.Add(currentPg);
                    }
                    counter+=1;
                    currentPg.Add(stampInfo[i]);

                }
        }
        if (counter>0){
            pageCounter+=1;
        }
    }

    /// <summary>
    /// Runs for each GUI event, possibly several times per frame, so the fade steps and flag checks
    /// below advance per event. Input is disabled while the gold window, the present window, the
    /// offer-wall popup, a confirm dialog, a request or a disconnect is active.
    /// </summary>
    void OnGUI()
    {
        /* レイアウト用位置指定計算を解像度ごとにしない為にMatrixを弄る */
        GUI.matrix = CommonFunc.GetClientMatrix();
        if (comGoldWin.IsEnable) { GUI.enabled = false; }
        if (comPresentWin.IsEnable) { GUI.enabled = false; }
        if (!Numer0nSystem.IsAmazon && this.objMetaps.IsEnableResultPopup()) { GUI.enabled = false; }
        // The backdrop is drawn before the check below that disables input, and it covers the
        // whole client area.
        GUI.DrawTexture(new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight), this.texBack);

        if (this.buyItem != null || this.bolSendMessage || this.bolServerDisconnect || this.buyStampPack != null) { GUI.enabled = false; }

        // One-shot: the error box is shown and the flag is cleared in the same pass, so the box
        // opens only once.
        if (this.bolShowSendMessageError) { this.comMsgBox.Show(LangManager.GetCurrentLanguage().ToString(), "0008"); this.bolShowSendMessageError = false; }
        // Waits until MessageBoxNum is 0, meaning the error box has been closed, then hides the
        // banner, disconnects and returns to Login; clearing the flag makes this run only once.
        if (this.bolSendMessageError && this.comMsgBox.MessageBoxNum == 0) { this.HideiMobileAd(); Numer0n.Core.Numer0nSystem.Numer0nApp.Disconnect(); this.comSceneChanger.Change("Login"); this.bolSendMessageError = false; }
        // Same exit path, used for a server-side disconnect reported through ServerDisconnect.
        if (this.bolServerDisconnect && this.comMsgBox.MessageBoxNum == 0) { this.HideiMobileAd(); Numer0n.Core.Numer0nSystem.Numer0nApp.Disconnect(); this.comSceneChanger.Change("Login"); this.bolServerDisconnect = false; }

        GUI.BeginGroup(new Rect(0, 0, CommonFunc.ClientWidth, HeaderHeight));
        DrawHeader();
        GUI.EndGroup();

        // The body band sits between the header and the footer; its height shrinks by
        // iMobileHeight to leave room for the banner.
        GUI.BeginGroup(new Rect(0, HeaderHeight, CommonFunc.ClientWidth, CommonFunc.ClientHeight - HeaderHeight - FooterHeight - iMobileHeight));
        DrawBody();
        GUI.EndGroup();

        GUI.BeginGroup(new Rect(0, CommonFunc.ClientHeight - FooterHeight - iMobileHeight, CommonFunc.ClientWidth, FooterHeight));
        DrawFooter();
        GUI.EndGroup();

        // Dialogs are drawn after the three bands so they appear on top. GUI.enabled is switched
        // back on because the earlier check turned it off whenever buyItem or buyStampPack is set,
        // leaving the dialog as the only clickable part.
        if (this.buyItem != null)
        {
            GUI.enabled = true;
            this.ConfirmBuyItem(this.buyItem);
        }

        if (this.buyStampPack != null)
        {
            GUI.enabled = true;
            this.ConfirmBuyStampPack(this.buyStampPack);
        }

        if (bolSendMessageError) { GUI.enabled = true; }
    }

    /**
     * ヘッダー
     * */
    private void DrawHeader()
    {
        int intLeft;

        intLeft = CommonFunc.ClientWidth / 2;
        LangManager.Draw(LangMsg.Common_Shop, intLeft, 10);

        //所持ジュエルの描画
        int intGaugeWidth = 240;
        // The gold gauge is 240 wide and starts 120 left of centre, so it is centred like the
        // title above it.
        intLeft = CommonFunc.ClientWidth / 2 - intGaugeWidth / 2;
        DrawCommon.DrawGold(this.playerInfo, intLeft, 50, intGaugeWidth);
    }

    /**
     * フッター
     * */
    private void DrawFooter()
    {
        int intLeft;
        //tokushouhou
        intLeft = LangManager.GetLeftCenter(LangMsg.Common_TokushouhouLink);
        // Opens the URL returned by GetTokushouhouURL through Application.OpenURL.
        if (LangManager.DrawButton(LangMsg.Common_TokushouhouLink, intLeft, 10))
        {
            Application.OpenURL(LangManager.GetTokushouhouURL());
        }

        //back
        Rect rect = LangManager.GetCenter(LangMsg.Common_Back);
        // Places the Back button's bottom edge at y = 140 inside the 150-pixel footer.
        rect.y = 140 - rect.height;
        if (LangManager.DrawButton(LangMsg.Common_Back, (int)rect.x, (int)rect.y))
        {
            // Branches on nextShopType, the page being faded to, so a press during a fade acts on
            // the destination page.
            if (nextShopType == ShopScript2.ShopType.Index)
            {
                //データ送信不要な場合はスルー
                if (this.lstShopItem.Count == 0)
                {
                    this.HideiMobileAd();
                    comSceneChanger.Change("MainMenu");
                    return;
                }

                var app = Numer0n.Core.Numer0nSystem.Numer0nApp;

                //通信開始
                this.bolSendMessage = true;

                // Sends the whole cart in one call. On true, the outcome arrives later in
                // BuyItemResult, which changes scene on success. On false, the error flag is
                // raised now, and OnGUI returns to Login once the message box is closed.
                // bolSendMessage stays set, so the shop remains disabled.
                if (!app.BuyItem(this.lstShopItem.ToArray()))
                {
                    this.bolSendMessageError = true;
                    this.comMsgBox.Show(LangManager.GetCurrentLanguage().ToString(), "0008");
                }
                return;
            }
            else if (nextShopType == ShopType.StampItem)
            {
                // The detail page goes back to the package grid; the Ticket, Chip, Item and
                // StampPkg pages go back to the menu.
                nextShopType = ShopType.StampPkg;
            }
            else
            {
                nextShopType = ShopType.Index;
            }

        }
    }

    /* メインコンテンツ */
    private void DrawBody()
    {
        Color initColor = GUI.color;
        // Fade-out: alpha drops by 0.1 per call, and shopType switches once alpha reaches 0, so
        // the old page keeps drawing until it has fully faded. Starting from 1.0 this takes about
        // ten calls; the else branch then fades the new page in by the same step.
        if(this.nextShopType != this.shopType)
        {
            //フェードアウト処理
            this.fltBodyAlpha = this.fltBodyAlpha - 0.1f;
            if (this.fltBodyAlpha <= 0)
            {
                this.shopType = this.nextShopType;
            }
            GUI.color = new Color(1f, 1f, 1f, fltBodyAlpha);
        }
        else
        {
            //フェードイン処理
            if (fltBodyAlpha < 1)
            {
                fltBodyAlpha = this.fltBodyAlpha + 0.1f;
            }
            GUI.color = new Color(1f, 1f, 1f, fltBodyAlpha);
        }

        //ShopType.Indexの場合は、メニュー画面を描画
        switch (this.shopType)
        {
            case ShopType.Index:
                this.DrawIndex();
                break;
            case ShopType.Ticket:
                this.DrawItemList(this.shopInfo.Ticket);
                break;
            case ShopType.Chip:
                this.DrawItemList(this.shopInfo.Chip);
                break;
            case ShopType.Item:
                this.DrawItemList(this.shopInfo.VsItem);
                break;
            case ShopType.StampPkg:
                DrawStampShop();
                break;
            case ShopType.StampItem:
                DrawStampDetails();
                break;
        }
        GUI.color = initColor;
    }

    /// <summary>
    /// Draws the package grid as horizontally sliding pages driven by swipeCtrl.smoothValue. The
    /// nearest page is shifted and faded by the fractional offset. With smoothValue 1.3, the offset
    /// is 0.3: page 1 is drawn at alpha 0.7, shifted 0.3 widths left, and page 2 at alpha 0.3 to
    /// its right. Page 0 is skipped because its alpha of -0.3 is not positive. With 0.7, the offset
    /// is -0.3 and page 0 appears on the left instead.
    /// </summary>
    void DrawStampShop()
    {
        //update the texture upon arrow click
        float offset = swipeCtrl.smoothValue - (float)Mathf.Round(swipeCtrl.smoothValue);
        float offsetX = imgRect.x - (float)(offset * imgRect.width);

        // Bounds check against pageCounter; with no packages nothing is drawn, because pageCounter
        // is 0.
        if (Mathf.Round(swipeCtrl.smoothValue) >= 0 && Mathf.Round(swipeCtrl.smoothValue) < pageCounter)
        {
            int i = (int)Mathf.Round(swipeCtrl.smoothValue);
            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - (float)Mathf.Abs(offset));
            drawSwipeControlImage(i, new Rect(offsetX, imgRect.y, imgRect.width, imgRect.height));
        }

        GUI.color = new Color(1.0f, 1.0f, 1.0f, -1f * (float)offset);
        if (GUI.color.a > 0f && (Mathf.Round(swipeCtrl.smoothValue) - 1 >= 0) && (Mathf.Round(swipeCtrl.smoothValue) - 1 < pageCounter))
        {
            int i = (int)(Mathf.Round(swipeCtrl.smoothValue) - 1);
            drawSwipeControlImage(i, new Rect(offsetX - imgRect.width, imgRect.y, imgRect.width, imgRect.height));
        }


        GUI.color = new Color(1.0f, 1.0f, 1.0f, (float)(offset));
        if (GUI.color.a > 0f && (Mathf.Round(swipeCtrl.smoothValue) + 1) < pageCounter && Mathf.Round(swipeCtrl.smoothValue) + 1 >= 0)
        {
            int i = (int)(Mathf.Round(swipeCtrl.smoothValue) + 1);
            drawSwipeControlImage(i, new Rect(offsetX + imgRect.width,imgRect.y, imgRect.width, imgRect.height));
        }
        GUI.color = new Color(1, 1, 1, 1); //reset

        //left arrow
        if (swipeCtrl.currentValue == 0) { GUI.enabled = false; }
        // The arrows step currentValue by one. The left arrow is disabled on page 0 and the right
        // one on the last page, which keeps currentValue within 0 to maxValue. Both arrows sit at
        // y = 306 (two package heights) minus half the arrow height.
        if (LangManager.DrawButton(LangMsg.Common_BackwardArrow, 0, 2 * stampPkgHeight - LangManager.GetTextureHeight(LangMsg.Common_BackwardArrow)/2)) { this.swipeCtrl.currentValue -= 1; }
        GUI.enabled = true;

        //right arrow
        if (swipeCtrl.currentValue == swipeCtrl.maxValue) { GUI.enabled = false; }
        if (LangManager.DrawButton(LangMsg.Common_ForwardArrow, CommonFunc.ClientWidth - 96, 2 * stampPkgHeight - LangManager.GetTextureHeight(LangMsg.Common_ForwardArrow)/2)) { this.swipeCtrl.currentValue += 1; }
        GUI.enabled = true;
    }

    /// <summary>
    /// Lays out one page of packages in columnCount columns, filling each row left to right. The
    /// column pitch is the Common_Enemy texture width plus 20, and left centres the columns: with w
    /// = 150 and 2 columns, left = ClientWidth/2 - 150 - 10. Rows are stampPkgHeight apart with no
    /// gap. pageNo must index imageDistribution; DrawStampShop passes only indices below
    /// pageCounter.
    /// </summary>
    void drawSwipeControlImage(int pageNo, Rect groupRect)
    {
        //based on info.length and referenced texture width.. determine left and top param


        // Calc spacing
        int w = LangManager.GetTextureWidth(LangMsg.Common_Enemy);

        int pkgGap = 20;
        int pkgGap2 = 0;
        int left = CommonFunc.ClientWidth / 2 - w * columnCount / 2 - (pkgGap*(columnCount-1))/2;

        GUI.BeginGroup(groupRect);
        System.Collections.ArrayList currntList= (System.Collections.ArrayList)imageDistribution[pageNo];
        int row=0;
        int col=0;
        for(int i=0; i< currntList.Count; i++)
        {
            int tempX = ((i%columnCount) * (w + pkgGap)) + left;
            StampInfo curInfo=(StampInfo)currntList[i];
            Color initColor = GUI.color;
            bool enabled = true;
            if(!enabled)
            {
                /* 持っていないスタンプは半透明にする */
                GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
            }
			// May start a download. Until Txtr is set, the package cell is left blank, while the
			// row counter below still advances.
			stampCacheManager.validateTexture(curInfo);
            if(curInfo.TxtrLnk.Txtr != null){
                int tempY = (row * (stampPkgHeight)) + row*pkgGap2;
                
                int newLeft = tempX + stampPkgWidth - LangManager.GetTextureWidth(LangMsg.Shop_NewPackageIcon);
                int newRight = tempY;
                
                if(enabled){
                    // Tapping a package clears its NEW flag in PlayerPrefs, selects it and fades
                    // to the detail page.
                    if (GUI.Button(new Rect(tempX, tempY, stampPkgWidth, stampPkgHeight), curInfo.TxtrLnk.Txtr, stampStyle))
                        {
							//clearing NEW flag
                            PlayerPrefs.SetInt("IS_NEW_PACK" + curInfo.PkgID, 0);
                            PlayerPrefs.Save();

							//save the stampPack selected here
                            selectedStampPkg = curInfo;
							//changing the ImageSet also
                            nextShopType = ShopType.StampItem;
                        }
                }
                else
                {
                    GUI.Label(new Rect(tempX, tempY, stampPkgWidth, stampPkgWidth),curInfo.TxtrLnk.Txtr, stampStyle);
                }

                //pkg info
                drawPrice(tempX + HeaderHeight, tempY + stampPkgHeight -35, ""+curInfo.PkgPrice);

                //new flag
                if(PlayerPrefs.GetInt("IS_NEW_PACK" + curInfo.PkgID) == 1)
                    LangManager.DrawLabel(LangMsg.Shop_NewPackageIcon, newLeft, newRight);
                
                //display if the user already has the image
                bool contains = Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.StampPkgIDList.Contains(curInfo.PkgID);
                if(contains){

                    int haveLeft = tempX + stampPkgWidth - LangManager.GetTextureWidth(LangMsg.Shop_PackageOnHandIcon);
                    int haveRight = tempY;
                    LangManager.DrawLabel(LangMsg.Shop_PackageOnHandIcon, haveLeft, haveRight);

                }

            }
            GUI.color = initColor;

            // col only decides when row advances; the x position itself comes from i %
            // columnCount.
            col+=1;
            if(col >= columnCount){
                col=0;
                row+=1;
            }
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Returns false when the package is already owned or when the app-side gold is below its
    /// price, and true otherwise. It reads app.PlayerInfo, so gold held back by the local cart is
    /// not subtracted here.
    /// </summary>
    bool isEnableBuyStampPack(StampInfo pack){
        var app = Numer0nSystem.Numer0nApp;

        if (app.PlayerInfo.StampPkgIDList.Contains(pack.PkgID)) {
            return false;
        }

        if (app.PlayerInfo.Gold < pack.PkgPrice){
            return false;
        }
        
        return true;
    }

    /**
     * スタンプの詳細表示
     * */
    private void DrawStampDetails()
    {
        // Detail page of selectedStampPkg: the package image with a buy button, then its stamps
        // below. Nothing is drawn without a selection or when the stamp array is null.
        if (selectedStampPkg == null)
        {
            return;
        }
        StampItem[] stamps = selectedStampPkg.Stamp;
        if (stamps == null)
        {
            return;
        }

        stampCacheManager.validateTexture(selectedStampPkg);
        if(selectedStampPkg.TxtrLnk.Txtr != null){

            //render the clicked on sticker
            int iLeft = (CommonFunc.ClientWidth - stampPkgWidth) / 2;
            int iTop = 0;

            int iBuyButtonWidth = LangManager.GetTextureWidth(LangMsg.Shop_Buy);
            int iLeftLabel = iLeft + stampPkgWidth - LangManager.GetTextureWidth(LangMsg.Shop_PackageOnHandIcon);
            int iTopLabel = iTop;

            //灰色にベールを貼る
            Color initColor = GUI.color;
            // Local playerInfo gold is used here, so items already in the cart reduce the gold
            // available for a package. buttonEnabled is true when the package is owned or the gold
            // is short; in that case the header is dimmed and a press does nothing.
            bool contains = Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.StampPkgIDList.Contains(selectedStampPkg.PkgID);
            bool chipExceedsGold = this.playerInfo.Gold < selectedStampPkg.PkgPrice;
            bool buttonEnabled = (contains || chipExceedsGold);
            if(buttonEnabled){
                GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
            }
            
            // Either the image or the Buy button opens the confirm window by setting buyStampPack;
            // OnGUI then draws that window and disables the rest of the screen.
            if (GUI.Button(new Rect(iLeft, iTop, stampPkgWidth, stampPkgHeight), selectedStampPkg.TxtrLnk.Txtr, new GUIStyle()) || LangManager.DrawButton(LangMsg.Shop_Buy,(CommonFunc.ClientWidth - iBuyButtonWidth)/2 ,stampPkgHeight) )
            {
               //all good , can buy the stamp pack
               if(!buttonEnabled){
                   this.buyStampPack = selectedStampPkg;
               }
            }
            
            //if user already has the stamp, dispaly label
            if(contains){
                LangManager.DrawLabel(LangMsg.Shop_PackageOnHandIcon, iLeftLabel, iTopLabel);
            }
            drawPrice(iLeft + HeaderHeight, stampPkgHeight -35, ""+selectedStampPkg.PkgPrice);
            GUI.color = initColor; //reset color
            
        }

        // Calc coordinates & scaling
        int iHeaderHeight = LangManager.GetTextureHeight(LangMsg.Shop_Buy);

        //calculate the sticker sizes
        int shouldShowGridView=2; //default ROW , 1 = column
        int driverColumn =0;
        int driverRow = 0; //for the grid view

        int maxExpectedColumn = 3;

        // Any stamp of StampType "1" switches the whole list to a 3-column grid; otherwise the
        // stamps are stacked in a single centred column.
        for (int i=0; i < stamps.Length; i++){
            StampItem current = stamps[i];
            if (current.StampType.Equals("1"))
            {
                shouldShowGridView = 1;
                break;
            }
        }

        if (shouldShowGridView == 1){
            //calculate Grid View
            driverColumn = 0;
            driverRow = 0;

            int maxColumn =maxExpectedColumn; //image  per row

            float rangeWidth=0;

            //calculate the desired WxHeight for each image -- responsve
            for (int i=0; i < stamps.Length && i < maxColumn; i++){
                StampItem current = stamps[i];
                rangeWidth += current.StampWidth * displayImagePercent;
            }

            //factor in the margins between each cell
            rangeWidth = (rangeWidth + (maxColumn-1) * 5);

            int imageRangeX = (int)((CommonFunc.ClientWidth - rangeWidth) / 2); //anchoring the expanded widht to the canvas

            int imageRangeY = stampPkgHeight + iHeaderHeight;

            //driver loop
            for (int i=0; i < stamps.Length; i++){
                StampItem current = stamps[i];
                float curentWidth = current.StampWidth * displayImagePercent;
                float currentHeight = current.StampHeight * displayImagePercent;
				stampCacheManager.validateTexture(current);

                if (current.TxtrLnk.Txtr != null)
                {
                    // Each stamp's position multiplies its column and row index by its own scaled
                    // width and height, plus 5 pixels per step.
                    GUI.Button(new Rect(imageRangeX + (driverColumn * curentWidth) + (driverColumn * 5) , imageRangeY + (driverRow * currentHeight) + (driverRow  * 5), curentWidth, currentHeight),
                               current.TxtrLnk.Txtr, stampStyle);
                }
                driverColumn +=1;
                // After the third column, the next stamp starts a new row.
                if (driverColumn > maxColumn-1)
                {
                    driverRow +=1;
                    driverColumn = 0;
                }
            }
        }else{
            //calculate List View
            driverRow = 0;
            // List view: each stamp is centred horizontally directly below the previous one, and
            // driverRow grows by its scaled height truncated to int. This happens even while its
            // texture is still loading.
            for(int i=0; i<stamps.Length; i++){
                StampItem current = stamps[i];
                float curentWidth = current.StampWidth * displayImagePercent;
                float currentHeight = current.StampHeight * displayImagePercent;
				stampCacheManager.validateTexture(current);

                if (current.TxtrLnk.Txtr != null){
                    GUI.Button(new Rect((CommonFunc.ClientWidth -curentWidth) / 2, stampPkgHeight + iHeaderHeight + driverRow, curentWidth, currentHeight), current.TxtrLnk.Txtr, stampStyle);
                }
                driverRow +=(int)(currentHeight);
            }
        }
    }

    /**
     * メニュー描画
     * */
    private void DrawIndex()
    {
        // Menu page; layout uses only the gold button's size. Three buttons form the top row at x
        // = 4, w + 8 and 2w + 12. Two more sit in the second row at y = h + 4, meeting at the
        // centre with a 4-pixel gap. The present button is centred at y = 2(h + 4).
        int buttonWidth = LangManager.GetTextureWidth(LangMsg.Shop_GoldButton);
        int buttonHeight = LangManager.GetTextureHeight(LangMsg.Shop_GoldButton);
        int left2;

        //ゴールドを買う
        int buttonInterval = 4;
        left2 = buttonInterval;
        if (LangManager.DrawButton(LangMsg.Shop_GoldButton, left2, 0))
        {
            // The gold window opens only when the network is enabled; offline, message "0012" is
            // shown instead.
            if (Numer0n.Core.Numer0nSystem.Instance.EnableNetwork)
            {
                //データ取得から始める
                this.comGoldWin.Show(LangManager.GetCurrentLanguage().ToString());
            }
            else
            {
                //オフラインのエラー表示
                this.comMsgBox.Show(LangManager.GetCurrentLanguage().ToString(), "0012");
            }
        }

        //チケットを買う
        left2 = buttonWidth + buttonInterval * 2;
        if (LangManager.DrawButton(LangMsg.Shop_BattleTicketButton, left2, 0))
        {
            // Sub-page buttons only change nextShopType; DrawBody performs the switch after the
            // fade.
            this.nextShopType = ShopType.Ticket;
        }

        //チップを買う
        left2 = buttonWidth * 2 + buttonInterval * 3;
        if (LangManager.DrawButton(LangMsg.Shop_ChipButton, left2, 0))
        {
            this.nextShopType = ShopType.Chip;
        }

        //アイテムを買う
        left2 = CommonFunc.ClientWidth / 2 - buttonInterval / 2 - buttonWidth;
        if (LangManager.DrawButton(LangMsg.Shop_ItemButton, left2, buttonHeight + buttonInterval))
        {
            this.nextShopType = ShopType.Item;
        }

        //スタンプを買う
        left2 = CommonFunc.ClientWidth / 2 + buttonInterval / 2;
        if (LangManager.DrawButton(LangMsg.Shop_StampTitle, left2, buttonHeight + buttonInterval))
        {
            this.nextShopType = ShopType.StampPkg;
        }

        //スタンプをプレゼント
        left2 = LangManager.GetLeftCenter(LangMsg.PresentStamp);
        if (LangManager.DrawButton(LangMsg.PresentStamp, left2, (buttonHeight + buttonInterval) * 2))
        {
            this.comPresentWin.Show();
        }

        //メタップス
        if ((!Numer0nSystem.IsAmazon) &&
            (Numer0nSystem.Numer0nApp.RewardInfo.gaveItemKind != Numer0n.Core.App.RewardInfo.GaveItemKind.Stamp))
        {
            int buttonLeft = (CommonFunc.ClientWidth - (LangManager.GetTextureWidth(LangMsg.Result_Get_Item)
                + LangManager.GetTextureWidth(LangMsg.Result_Get_Box) + 10)) / 2;
            this.objMetaps.DrawOfferWallButtonShop(playerInfo.UserID, string.Empty, buttonLeft, CommonFunc.GetYFromPercent(60.0f));
            // A reward result not yet applied is added to the local gold once; the flag is then
            // cleared so later passes do not add it again.
            if (this.objMetaps.IsGetUnconfirmedResult())
			{
                playerInfo.Gold += Numer0nSystem.Numer0nApp.RewardInfo.intGoldGaveNum;
                this.objMetaps.SetGetUnconfirmedResultFlag(false);
			}
        }
    }

    /**
     * 商品描画
     * */
    private void DrawItemList(ShopItem[] shopItems)
    {
        //基準位置算出（商品を楽画像のサイズから算出）
        int intWidth = LangManager.GetTextureWidth(LangMsg.Common_Enemy);
        int padding = 8;	// マージン

        int intLeft = (int)(CommonFunc.ClientWidth / 2 - intWidth * 2 - padding * 1.5f);   //画像を中央表示する場合

        for (int i = 0; i < shopItems.Length; i++)
        {
            ShopItem item = shopItems[i];
            int intTempX = (i % 4) * (intWidth + padding) + intLeft;
            float fltTempY = (float)(i / 4) * 22;
            int intTempY2 = CommonFunc.GetYFromPercent(fltTempY);

            Color initColor = GUI.color;
            // Items that cannot be bought are dimmed and get a plain label instead of the Buy
            // button.
            bool enabled = this.IsEnableBuyItemButton(item);
            if (!enabled)
            {
                /* 購入できない商品は半透明にする */
                GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.4f);
            }

            DrawCommon.DrawItemInfo(item, i, intTempX, intTempY2);
            if (enabled)
            {
                // Tapping the item panel or its Buy button records the item and its index; OnGUI
                // then opens ConfirmBuyItem and blocks the rest of the screen.
                if (GUI.Button(new Rect(intTempX, intTempY2, LangManager.GetTextureWidth(LangMsg.Shop_Type_Item), LangManager.GetTextureHeight(LangMsg.Shop_Type_Item)), string.Empty, GUIStyle.none)
                    || LangManager.DrawButton(LangMsg.Shop_Buy, intTempX + 10, intTempY2 + intWidth))
                {
                    this.buyItem = item;
                    this.intBuyItemIndex = i;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.Shop_Buy, intTempX + 10, intTempY2 + intWidth);
            }
            GUI.color = initColor;
        }
    }

    /// <summary>
    /// Decides whether an item can be added to the cart, checking against the local playerInfo,
    /// which already includes earlier cart entries. Checks run in order: cart size, then gold, then
    /// the holding limit for the item's ID. With 1 held, ItemNum 1 and a limit of 1, 1 + 1 exceeds
    /// 1, so the result is false. IDs not listed fall through to default and can never be bought.
    /// </summary>
    private bool IsEnableBuyItemButton(ShopItem item)
    {
        //一回に購入できる商品は48個に制限
        if (this.lstShopItem.Count >= 48)
        {
            return false;
        }

        //Goldに余裕が無い場合
        if (this.playerInfo.Gold < item.Price)
        {
            return false;
        }

        switch (item.ID)
        {
            //チケット
            case "00001":
                return (this.playerInfo.Ticket + item.ItemNum <= this.intTicketUpperLimit);
            //チップ
            case "00002":
                return (this.playerInfo.Chip + item.ItemNum <= this.intChipUpperLimit);
            //チェンジ
            case "00160":
                return (this.playerInfo.Item.Change + item.ItemNum <= this.intChangeLimit);
            //ダブル
            case "00120":
                return (this.playerInfo.Item.Double + item.ItemNum <= this.intDoubleLimit);
            //ハイ&ロー
            case "00110":
                return (this.playerInfo.Item.HighAndLow + item.ItemNum <= this.intHighLowLimit);
            //シャッフル
            case "00150":
                return (this.playerInfo.Item.Shuffle + item.ItemNum <= this.intShuffleLimit);
            //ターゲット
            case "00130":
                return (this.playerInfo.Item.Target + item.ItemNum <= this.intTargetLimit);
            //タイム
            case "00140":
                return (this.playerInfo.Item.Time + item.ItemNum <= this.intTimeLimit);
            //スラッシュ
            case "00170":
                return (this.playerInfo.Item.Slash + item.ItemNum <= this.intSlashLimit);
            default:
                return false;
        }
    }

    /* 購入確認ウィンドウ */
    private void ConfirmBuyItem(ShopItem item)
    {
        // Modal window centred on the client area. winRect from GetCenter supplies the offsets for
        // the title, the item panel and the two buttons, which sit 20 pixels either side of the
        // window's centre line.
        Rect winRect = LangManager.GetCenter(LangMsg.Common_ItemWindow);

        //ポップアップ枠
        LangManager.DrawLabel(LangMsg.Common_ItemWindow,
            (int)(CommonFunc.ClientWidth / 2 - winRect.width / 2),
            (int)(CommonFunc.ClientHeight / 2 - winRect.height / 2));

        int intLeft;
        intLeft = (int)(winRect.x + winRect.width / 2);
        LangManager.Draw(LangMsg.Shop_ConfirmPurchase, intLeft, 20 + (int)winRect.y);

        intLeft = LangManager.GetLeftCenter(LangMsg.Shop_ItemPanel, (int)winRect.width) + (int)winRect.x;
        DrawCommon.DrawItemInfo(this.buyItem, intBuyItemIndex, intLeft, HeaderHeight + (int)winRect.y);

        intLeft = (int)(winRect.width / 2 - 20 - LangManager.GetTextureWidth(LangMsg.Shop_ConfirmBuyButton)) + (int)winRect.x;
        if (LangManager.DrawButton(LangMsg.Shop_ConfirmBuyButton, intLeft, 280 + (int)winRect.y))
        {
            // Confirming only stages the item locally; nothing is sent until Back is pressed on
            // the Index page. Clearing buyItem closes the window and re-enables the screen.
            this.InternalBuyItem(this.buyItem);
            this.buyItem = null;
        }

        intLeft = (int)(winRect.width / 2 + 20) + (int)winRect.x;
        if (LangManager.DrawButton(LangMsg.Shop_ConfirmBuyPanelCancel, intLeft, 280 + (int)winRect.y))
        {
            this.buyItem = null;
        }
    }

    /// <summary>
    /// Package awaiting confirmation; while it is non-null, OnGUI draws ConfirmBuyStampPack and
    /// disables everything else.
    /// </summary>
    private StampInfo buyStampPack = null;
    /* 購入確認ウィンドウ */
    private void ConfirmBuyStampPack(StampInfo pack)
    {
        // Same window layout as ConfirmBuyItem. The image comes from selectedStampPkg, while the
        // price and the request use pack and buyStampPack. DrawStampDetails sets buyStampPack from
        // selectedStampPkg, so both refer to the same package.
        Rect winRect = LangManager.GetCenter(LangMsg.Common_ItemWindow);

        //ポップアップ枠
        LangManager.DrawLabel(LangMsg.Common_ItemWindow,
            (int)(CommonFunc.ClientWidth / 2 - winRect.width / 2),
            (int)(CommonFunc.ClientHeight / 2 - winRect.height / 2));

        int intLeft;
        intLeft = (int)(winRect.x + winRect.width / 2);
        LangManager.Draw(LangMsg.Shop_ConfirmPurchase, intLeft, 20 + (int)winRect.y);

        intLeft = LangManager.GetLeftCenter(LangMsg.Shop_ItemPanel, (int)winRect.width) + (int)winRect.x;
        stampCacheManager.validateTexture(pack);
        if(selectedStampPkg.TxtrLnk.Txtr != null){
            GUI.Button(new Rect(intLeft, HeaderHeight + (int)winRect.y, stampPkgWidth, stampPkgHeight), selectedStampPkg.TxtrLnk.Txtr, new GUIStyle());
            drawPrice(intLeft + HeaderHeight, HeaderHeight + (int)winRect.y + stampPkgHeight -35, ""+pack.PkgPrice);
        }
        
        intLeft = (int)(winRect.width / 2 - 20 - LangManager.GetTextureWidth(LangMsg.Shop_ConfirmBuyButton)) + (int)winRect.x;
        if (LangManager.DrawButton(LangMsg.Shop_ConfirmBuyButton, intLeft, 280 + (int)winRect.y))
        {
            var app = Numer0nSystem.Numer0nApp;
            //通信開始
            this.bolSendMessage = true;
            string playerId = app.PlayerInfo.UserID;

            // A package, unlike an item, is bought immediately. bolSendMessage stays true until
            // BuyStampResult clears it, and a false return takes the error path back to Login.
            // buyStampPack is cleared either way, so the window closes.
            if (!app.AppBuyStamp(buyStampPack.PkgID, playerId))
            {
                this.bolSendMessageError = true;
                this.comMsgBox.Show(LangManager.GetCurrentLanguage().ToString(), "0008");
            }
            this.buyStampPack = null;
        }

        intLeft = (int)(winRect.width / 2 + 20) + (int)winRect.x;
        if (LangManager.DrawButton(LangMsg.Shop_ConfirmBuyPanelCancel, intLeft, 280 + (int)winRect.y))
        {
            this.buyStampPack = null;
        }
    }

    /**
     * 商品購入画面
     * */
    private void InternalBuyItem(ShopItem item)
    {
        // Applies the purchase to the local copy only: the price comes off gold, ItemNum is added
        // to the matching count, and the item is appended to the cart. An unlisted ID would still
        // cost gold and be queued; IsEnableBuyItemButton rejects such IDs before they can be
        // confirmed.
        playerInfo.Gold = playerInfo.Gold - item.Price;
        switch (item.ID)
        {
            //チップ
            case "00002":
                playerInfo.Chip = playerInfo.Chip + item.ItemNum;
                break;
            //チケット
            case "00001":
                playerInfo.Ticket = playerInfo.Ticket + item.ItemNum;
                break;
            //シャッフル
            case "00150":
                playerInfo.Item.Shuffle = playerInfo.Item.Shuffle + item.ItemNum;
                break;
            //チェンジ
            case "00160":
                playerInfo.Item.Change = playerInfo.Item.Change + item.ItemNum;
                break;
            //ターゲット
            case "00130":
                playerInfo.Item.Target = playerInfo.Item.Target + item.ItemNum;
                break;
            //ハイ&ロー
            case "00110":
                playerInfo.Item.HighAndLow = playerInfo.Item.HighAndLow + item.ItemNum;
                break;
            //ダブル
            case "00120":
                playerInfo.Item.Double = playerInfo.Item.Double + item.ItemNum;
                break;
            //タイム
            case "00140":
                playerInfo.Item.Time = playerInfo.Item.Time + item.ItemNum;
                break;
            //スラッシュ
            case "00170":
                playerInfo.Item.Slash = playerInfo.Item.Slash + item.ItemNum;
                break;
        }

        //送信用item一覧に追加
        this.lstShopItem.Add(item);
    }

    /**
     * 商品購入処理完了
     * */
    private void BuyItemResult(bool bolResult, string strErrorCode)
    {
        //処理成功
        if (bolResult)
        {
            // On success the banner is hidden and the shop moves to MainMenu; bolSendMessage is
            // left set.
            this.HideiMobileAd();
            this.comSceneChanger.Change("MainMenu");
        }
        else
        {
            // Raises both flags: OnGUI shows the error once, then goes to Login after the box is
            // closed.
            this.bolShowSendMessageError = true;
            this.bolSendMessageError = true;
        }
    }

    private void BuyStampResult(bool bolResult, string strErrorCode){
        // Always unblocks the screen, returns to the package grid and drops any pending package,
        // whatever the result.
        bolSendMessage = false;
        nextShopType = ShopType.StampPkg;
        buyStampPack = null;
        if (bolResult){
			// Local gold is resynced from the app, and the prices still staged in the cart are
			// then taken off again: app gold of 500 with 100 and 50 in the cart gives 350.
			var app = Numer0nSystem.Numer0nApp;
            //十分なゴールドがあることになる
            playerInfo.Gold = app.PlayerInfo.Gold;
            //カートに入れた商品の分は引いたままにする
            foreach (ShopItem item in lstShopItem)
            {
                playerInfo.Gold -= item.Price;
            }
            //スタンプ所有リストは判断しない前提!
        }else{

            this.bolShowSendMessageError = true;
            this.bolSendMessageError = true;
        }
    }

    /**
     * クライアント終了
     * */
    private void ServerDisconnect()
    {
        // Only sets the flag; OnGUI performs the disconnect and the return to Login once no
        // message box is open.
        this.bolServerDisconnect = true;
    }

    /// <summary>
    /// Applies a new gold total, given as a decimal string, to both copies. The difference from the
    /// app's current gold is added to the local copy before the app value is overwritten, so cart
    /// deductions survive: app 300, local 250 and a new value of "800" give local 750 and app 800.
    /// int.Parse throws on non-numeric input before either value changes.
    /// </summary>
    public void goldUpdate(string goldCountStr)
    {
        playerInfo.Gold += int.Parse(goldCountStr) - Numer0nSystem.Numer0nApp.PlayerInfo.Gold;
        Numer0nSystem.Numer0nApp.PlayerInfo.Gold = int.Parse(goldCountStr);
        Debug.Log("Buy Gold Complete.");
    }

    public void OnSceneUnload()
    {
        // When IsAmazon is set, removes the IAP manager component from this object.
        if (Numer0nSystem.IsAmazon)
        {
            Destroy(this.GetComponent<AmazonIAPManager>());
        }
    }

    /**
     * 広告を非表示にする
     * */
    private void HideiMobileAd()
    {
        // Same platform and ID test as in Start, so hiding targets the banner that was shown.
        if (Application.platform == RuntimePlatform.IPhonePlayer && Numer0nSystem.GetiMobileAdID.Count > 0)
        {
            Numer0nSystem.HideiMobileAd(Numer0nSystem.GetiMobileAdID[0]);	//iMobile
        }
    }

    /**
     * 破棄
     * */
    void OnDestroy()
    {
        // Drops the backdrop reference, releases LangManager resources and unloads unreferenced
        // assets, then hides the banner.
        this.texBack = null;

        // リソースを解放する
        LangManager.ReleaseAll();

        Resources.UnloadUnusedAssets();

        //バナー広告を閉じる
        HideiMobileAd();
    }

	/// <summary>
	/// Fills a stamp's texture the first time it is needed. If the stamp has no TxtrLnk yet, the
	/// cache manager loads one, and when that leaves Txtr null a coroutine downloads it. TxtrLnk
	/// must be non-null after loadStampImage, since the next line reads it. Once TxtrLnk exists,
	/// later calls do nothing.
	/// </summary>
	void validateTexture(StampItem stamp){
		if (stamp.TxtrLnk == null){
			stampCacheManager.loadStampImage(stamp);
			if (stamp.TxtrLnk.Txtr == null){
				StartCoroutine(loadWebTexture(stamp));
				
			}
		}
	}

    /// <summary>
    /// Package counterpart of the method above; a null package is ignored.
    /// </summary>
    void validateTexture(StampInfo pack){
        if (pack==null){
            return;
        }
        if (pack.TxtrLnk == null){
			stampCacheManager.loadPackImage(pack);
			if (pack.TxtrLnk.Txtr == null){
				StartCoroutine(loadWebTexture(pack));
				
			}
		}
    }
    /// <summary>
    /// Waits on the WWW request held by TxtrLnk; yielding a WWW resumes the coroutine when the
    /// download finishes. On success the texture is stored, and the next GUI pass draws it. On an
    /// error or a null request, only a log line is written and Txtr stays null, so the draw code
    /// keeps skipping the stamp.
    /// </summary>
    private IEnumerator loadWebTexture(StampItem stamp){
		WWW www = stamp.TxtrLnk.WebLnk;
		yield return www;
		if (www != null && string.IsNullOrEmpty(www.error)) {
		    Debug.Log("Download succeed for url " + www.url);
			stamp.TxtrLnk.Txtr = www.texture;
		} else if (www != null) {
		    Debug.Log("Download failed for url " + www.url + " With error: " + www.error);
		} else {
		    Debug.Log("Download failed for " + stamp);
		}
	}

    /// <summary>
    /// Same download handling for a package image.
    /// </summary>
    private IEnumerator loadWebTexture(StampInfo pack){
		WWW www = pack.TxtrLnk.WebLnk;
		yield return www;
		if (www != null && string.IsNullOrEmpty(www.error)) {
		    Debug.Log("Download succeed for url " + www.url);
			pack.TxtrLnk.Txtr = www.texture;
		} else if (www != null) {
		    Debug.Log("Download failed for url " + www.url + " With error: " + www.error);
		} else {
		    Debug.Log("Download failed for " + pack);
		}
	}
    /// <summary>
    /// Draws a price string in a 75 x 55 label, using LangManager's shop product name font style
    /// for NmLang.FG.
    /// </summary>
    private void drawPrice(int left, int top, string price){
        LangManager.FontFileSizeKind kind = LangManager.FontFileSizeKind.ShopProductNameSize;
		GUIStyle fs = LangManager.GetFontStyle(NmLang.FG, kind);
		GUI.Label(new Rect(left, top, 75, 55), price,fs);
    }

    /* public 'fields' */
    //スクロールするか or 一枚絵か
    public bool expandInputAreaToFullWidth = false;
    /// <summary>
    /// Centre of the page-dot indicator, computed in Start from the grid height and the client
    /// width.
    /// </summary>
    public Vector2 dotRelativeCenterPos;

    /* Set to true to turn on dragging debug info on screen */
    public bool debug = false;

    /* Style to use for the debug box */
    public GUIStyle debugBoxStyle;

    /* Swipe control interface button instances */
    public SwipeControl swipeCtrl;
    /// <summary>
    /// Body area for the stamp pages, set in Awake to the full client width and the body band's
    /// height; it is also the swipe control's page width.
    /// </summary>
    public Rect imgRect;

    /* 3d matrix Position | Rotation */
    Vector3 prevMatrixPosition;
    public float matrixAngle;
    private float previousAngle = 0;
    /* End of 3d matrix */
   
}
