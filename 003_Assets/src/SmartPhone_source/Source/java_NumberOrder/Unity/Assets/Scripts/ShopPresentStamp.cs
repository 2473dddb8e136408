/*
 * Draws a full-screen IMGUI overlay listing either the player's registered friends or Facebook
 * friends, and each row has a button that buys a stamp for that friend through the app interface.
 * Start resets state but leaves the overlay hidden. Show resets it again and sets IsEnable so
 * OnGUI draws, and the Close button clears that flag. DrawUserList records the scroll rect that
 * Update tests touches against, and Update writes a drag velocity that DrawUserList applies and
 * then decays. A server-disconnect callback raises a flag that OnGUI acts on once the message box
 * is dismissed, returning to the main menu.
 */
using Numer0n.Core;
using Numer0n.Core.App;
using UnityEngine;

public class ShopPresentStamp : MonoBehaviour
{
    /// <summary>
    /// Vertical bands of the client area in client pixels. The list band gets whatever the other
    /// three leave.
    /// </summary>
    private static readonly int HeaderHeight = 130;

    private static readonly int InputUserIdHeight = 120;

    private static readonly int FooterHeight = 200;

    /// <summary>
    /// The four bands add up to the full client height. For example, a client height of 960 gives
    /// 960 - 130 - 120 - 200 = 510 for the list.
    /// </summary>
    private static readonly int UserListHeight = CommonFunc.ClientHeight - HeaderHeight - InputUserIdHeight - FooterHeight;

    private const string ONLINE_TEXT = "Online";

    private const string OFFLINE_TEXT = "Offline";

    public string InBattleString;

    /// <summary>
    /// JumpManagerで戻ってきたときのエラー回避用
    /// </summary>
    public bool IsEnable { get; private set; }

    /// <summary>
    /// 友達リスト表示モード
    /// </summary>
    private ShopPresentStamp.ListMode listMode;

    /// <summary>
    /// 背景テクスチャ
    /// </summary>
    private Texture2D texBack;

    private Texture2D texInputID;

    /// <summary>
    /// シーン変更コンポーネント.
    /// </summary>
    private SceneChanger comSceneChanger;

    private Numer0nSetting comNmSetting;

    /// <summary>
    /// Message box component of screen.
    /// </summary>
    private MessageBox comMsgBox;

    private GUIStyle Font26Left;

    private GUIStyle FontInputID;

    private GUIStyle FontJapanese;

    /// <summary>
    /// フレンドコード
    /// </summary>
    private string strFriendID;

    private RoomInfo roomInfo;

    /// <summary>
    /// Scroll velocity from the last touch drag, in list pixels per OnGUI call. Update writes it
    /// and DrawUserList adds it to listPosition and shrinks it.
    /// </summary>
    private Vector2 vecPosition;

    /// <summary>
    /// Current scroll offset of the friend list. Switching tabs, Start and Show reset it to zero.
    /// </summary>
    private Vector2 listPosition;

    /// <summary>
    /// Written by DrawUserList on every draw and read by Update for touch hit-testing, so it stays
    /// an all-zero rect until the list has been drawn once with friends.
    /// </summary>
    private Rect scrollRect;

    /// <summary>
    /// Currency counts copied from PlayerInfo in Start and Show. They are a snapshot and are not
    /// refreshed while the overlay is shown.
    /// </summary>
    private int intGold;

    private int intTicket;

    private int intChip;

    /// <summary>
    /// When set, OnGUI waits for RegistFriendsInfo and compares its length with
    /// intBeforeRegistUserNum to decide whether registration succeeded.
    /// </summary>
    private bool bolRegistProc;

    private int intBeforeRegistUserNum;

    private bool bolStartFriendBattle;

    private FriendInfo battleFriend;

    /// <summary>
    /// Non-null while the delete confirmation popup is shown.
    /// </summary>
    private FriendInfo delFriend;

    private bool bolRegistFailed;

    private bool bolServerDisconnect;

    private bool bolTreatEnable;

    private TreatMode treatMode;


    void Awake()
    {
        // Components are looked up by type name on this same GameObject, so each must be attached
        // there or the field ends up null.
        this.comSceneChanger = base.GetComponent("SceneChanger") as SceneChanger;
        this.comNmSetting = base.GetComponent("Numer0nSetting") as Numer0nSetting;
        this.comMsgBox = base.GetComponent("MessageBox") as MessageBox;


        // A 1x1 half-transparent black texture, stretched over the whole client area in OnGUI to
        // dim the scene behind the overlay.
        this.texBack = new Texture2D(1,1);
        this.texBack.SetPixel(0,0, new Color(0f, 0f, 0f, 0.5f));
        this.texBack.Apply();

        this.texInputID = new Texture2D(1,1);
        this.texInputID.SetPixel(0, 0, Color.white);
        this.texInputID.Apply(true);
        this.Font26Left = FontStyleManager.Create(FontType.PixelMplus_26, Color.white, TextAnchor.MiddleLeft, TextClipping.Clip);
        this.FontInputID = FontStyleManager.Create(FontType.PixelMplus_34, Color.black, TextAnchor.MiddleLeft, TextClipping.Clip);
        this.FontInputID.normal.background = this.texInputID;
        this.FontJapanese = FontStyleManager.Create(FontType.PixelMplus_37, Color.white, TextAnchor.MiddleLeft, TextClipping.Clip);

        // Falls back to a default label when the inspector value is left empty.
        if(string.IsNullOrEmpty(this.InBattleString))
        {
            this.InBattleString = "Battle";
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start performs the same reset as Show but leaves IsEnable false, so nothing is drawn
        // until Show is called.
        this.comSceneChanger.RelayObject = null;

        this.listMode = ListMode.Mark;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
        app.GetRegistFriendsInfo();
        app.GetFacebookFriendsInfo();
        // Registers the disconnect callback so a server drop sets bolServerDisconnect and opens
        // the message box.
        app.ServerDisconnect = this.ServerDisconnect;
        this.bolServerDisconnect = false;

        this.intGold = app.PlayerInfo.Gold;
        this.intTicket = app.PlayerInfo.Ticket;
        this.intChip = app.PlayerInfo.Chip;
        this.strFriendID = string.Empty;
        this.vecPosition = new Vector2(0f, 0f);
        this.listPosition = new Vector2(0f, 0f);
        this.delFriend = null;
        this.bolRegistFailed = false;

        this.bolStartFriendBattle = false;
        this.battleFriend = null;
        this.IsEnable = false;
    }

    void Update()
    {
        Rect _scrollRect = CommonFunc.ClientRectToScreenRect(this.scrollRect);

        // Only the first touch is considered. It must fall inside the list's scroll rect in screen
        // space, and y is compared against Screen.height because touch y counts up from the bottom
        // while GUI rects count down from the top.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).position.x >= _scrollRect.x)
            {
                if (Input.GetTouch(0).position.x <= _scrollRect.xMax)
                {
                    if (Input.GetTouch(0).position.y <= (Screen.height - this.scrollRect.y))
                    {
                        if (Input.GetTouch(0).position.y >= (Screen.height - _scrollRect.yMax))
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                            {
                                this.vecPosition.y = Input.GetTouch(0).deltaPosition.y;
                                // Dividing by the client-area scale turns screen pixels into
                                // client pixels, so the drag speed matches the scaled GUI.
                                this.vecPosition.y /= CommonFunc.GetClientAreaRange().y;
                            }
                        }
                    }
                }
            }
        }
    }

    public void Show()
    {

        this.listMode = ListMode.Mark;

        INumer0nApp app = Numer0nSystem.Numer0nApp;
        app.GetRegistFriendsInfo();
        app.GetFacebookFriendsInfo();
        app.ServerDisconnect = this.ServerDisconnect;
        this.bolServerDisconnect = false;

        this.intGold = app.PlayerInfo.Gold;
        this.intTicket = app.PlayerInfo.Ticket;
        this.intChip = app.PlayerInfo.Chip;
        this.strFriendID = string.Empty;
        this.vecPosition = new Vector2(0f, 0f);
        this.listPosition = new Vector2(0f, 0f);
        this.delFriend = null;
        this.bolRegistFailed = false;
    
        this.bolStartFriendBattle = false;
        this.battleFriend = null;
        this.IsEnable = true;
    }

    /// <summary>
    /// OnGUI draws the header, the list group and the footer, then checks the registration result
    /// and finally draws any popup so it ends up on top.
    /// </summary>
    void OnGUI()
    {
        if (!this.IsEnable){ return; }
        {

            // Every rect below is in client coordinates, and this matrix scales them to the
            // screen.
            GUI.matrix = CommonFunc.GetClientMatrix();

            // The return to the main menu waits until no message box is open and no scene change
            // is running, so the disconnect and the change each happen once.
            if (bolServerDisconnect && comMsgBox.MessageBoxNum == 0 &&
                this.comSceneChanger.IsProcess != true)
            {
                Numer0nSystem.Numer0nApp.Disconnect();
                this.comSceneChanger.Change("MainMenu");
            }

            // Clears the scrollbar styles before the scroll view is drawn; the list is moved by
            // touch drag in Update.
            GUI.skin.horizontalScrollbar = null;
            GUI.skin.horizontalScrollbarThumb = null;
            GUI.skin.verticalScrollbar = null;
            GUI.skin.verticalScrollbarThumb = null;

            GUI.DrawTexture(new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight), this.texBack);

            // 「ともだち」ラベル
            int intTextTerm = LangManager.GetLeftCenter(LangMsg.NativeProfTeamtop);
            LangManager.DrawLabel(LangMsg.NativeProfTeamtop, intTextTerm, 30);

            int intTop = HeaderHeight;

            GUI.BeginGroup(new Rect(0, intTop, CommonFunc.ClientWidth, UserListHeight));
            DrawUserList();
            GUI.EndGroup();
            intTop += UserListHeight;

            DrawFooter();

            GUI.enabled = true;
            GUI.depth = -1;

            INumer0nApp app = Numer0nSystem.Numer0nApp;
            if (bolRegistProc && app.RegistFriendsInfo != null)
            {
                Debug.Log("After : " + app.RegistFriendsInfo.Length
                    + " Before : " + intBeforeRegistUserNum);

                bolRegistProc = false;

                // An unchanged count is taken as failure and shows the limit popup. Any change
                // clears the typed friend code.
                if (app.RegistFriendsInfo.Length == intBeforeRegistUserNum)
                {
                    bolRegistFailed = true;
                }
                else
                {
                    this.strFriendID = string.Empty;
                }
            }

            if (delFriend != null)
            {
                DrawDeletePopup();
            }

            if (bolRegistFailed)
            {
                DrawRegistFailedPopup();
            }
        }

    }

    /// <summary>
    /// Maps a y inside the ID-input band to client y by adding the header height.
    /// </summary>
    private int ConvertInputIDAreaCoordinates(int intTop)
    {
        return intTop + HeaderHeight;
    }

    /// <summary>
    /// ユーザーリスト(友達リスト or フレンド招待リスト)表示
    /// </summary>
    private void DrawUserList()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;

        // The two tab images sit side by side: the first ends at the horizontal center and the
        // second starts there. The selected tab is drawn as a label and the other one as a button.
        int intLeft = CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.FriendBar);

        // 「マークリスト」テキスト表示
        if (this.listMode == ListMode.Mark)
        {
            LangManager.DrawLabel(LangMsg.FriendBar, intLeft, 0);
        }
        else if (LangManager.DrawButton(LangMsg.MarkBar, intLeft, 0))
        {
            this.listMode = ListMode.Mark;
            this.vecPosition = new Vector2(0f, 0f);
            this.listPosition = new Vector2(0f, 0f);
        }

        intLeft = CommonFunc.ClientWidth / 2;

        // 「フェイスブックリスト」テキスト表示
        if (this.listMode == ListMode.Mark)
        {
            if (LangManager.DrawButton(LangMsg.FacebookBar, intLeft, 0))
            {
                this.listMode = ListMode.Facebook;
                this.vecPosition = new Vector2(0f, 0f);
                this.listPosition = new Vector2(0f, 0f);
            }
        }
        else
        {
            LangManager.DrawLabel(LangMsg.FacebookBarSelect, intLeft, 0);
        }

        intLeft = LangManager.GetLeftCenter(LangMsg.FreindHaving);
        LangManager.DrawLabel(LangMsg.FreindHaving, intLeft, LangManager.GetTextureHeight(LangMsg.FriendBar));

        FriendInfo[] friendInfos = null;

        if (this.listMode == ListMode.Mark)
        {
            friendInfos = app.RegistFriendsInfo;
        }
        else
        {
            friendInfos = app.FacebookFriendsInfo;
        }

        if (friendInfos == null)
        {
            Debug.Log("friend list null.");
            return;
        }


        // Rect is local to the group opened in OnGUI, which starts at HeaderHeight, and leaves 50
        // pixels above for the tabs and caption.
        Rect _scrollRect = new Rect(0f, 50f, CommonFunc.ClientWidth, UserListHeight - 150f);
        this.scrollRect = _scrollRect;

        if (friendInfos.Length == 0)
        {
            // With no entries, a "no members" message for the current tab is drawn near the middle
            // of the scroll area, 100 pixels above its center.
            LangMsg langMsg = (this.listMode == ListMode.Mark) ? LangMsg.RegistingMembershipNo : LangMsg.FacebookMembershipNo;
            Rect textSize = new Rect(CommonFunc.ClientWidth / 2, _scrollRect.y + (int)_scrollRect.height / 2 - 100, 0f, 0f);
            LangManager.Draw(langMsg, (int)textSize.x, (int)textSize.y);
            return;
        }

        int iInterval = 80;
        // Each row takes 80 pixels, so five friends give a 400-pixel-high content rect.
        Rect rect = new Rect(0f, 0f, CommonFunc.ClientWidth, iInterval * friendInfos.Length);
        // Momentum: the velocity is added, then cut to 80% on every OnGUI call, which Unity can
        // make more than once a frame. A velocity of 10 gives steps of 10, 8, 6.4 and so on.
        this.listPosition += this.vecPosition;
        this.vecPosition.Scale(new Vector2(0.8f, 0.8f));
        this.listPosition = GUI.BeginScrollView(_scrollRect, this.listPosition, rect);
        for (int i = 0; i < friendInfos.Length; i++)
        {
            int top = iInterval * i;
            if (friendInfos[i].IconTexture != null)
            {
                GUI.DrawTexture(new Rect(80, top, 48f, 48f), friendInfos[i].IconTexture, ScaleMode.ScaleToFit);
            }
            GUI.Label(new Rect(150f, (float)top, 240f, 48f), friendInfos[i].UserName, this.Font26Left);
            LangManager.DrawText(friendInfos[i].UserName, NmLang.Japanese, 26, new Rect(150f, top, 240f, 48f), TextAnchor.MiddleLeft, TextClipping.Clip, true);

            if (LangManager.DrawButton(LangMsg.PresentStamp, 410, top))
            {
                Debug.Log("User Selected: " + friendInfos[i].UserID);
                // Passes the constant 12 and the selected row's user ID to the app.
                app.AppBuyStamp(12, friendInfos[i].UserID);
            }

        }
        GUI.EndScrollView();
    }

    private void ConnectResult(bool bolResult, string strErrorCode)
    {
        if (bolResult)
        {
        }
        else
        {
            this.ServerDisconnect();
        }
    }

    /// <summary>
    /// Maps a y inside the footer band to client y by adding the heights of every band above it.
    /// </summary>
    private int ConvertFooterAreaCoordinates(int intTop)
    {
        return intTop + HeaderHeight + InputUserIdHeight + UserListHeight;
    }

    private void DrawFooter()
    {
        Rect area = LangManager.GetCenter(LangMsg.Close);
        // Places the Close button 20 pixels above the bottom of the footer. Since the four bands
        // fill the client height, that is 20 pixels above the bottom of the screen.
        area.y = FooterHeight - 20 - area.height;

        if (LangManager.DrawButton(LangMsg.Close, (int)area.x, this.ConvertFooterAreaCoordinates((int)area.y)))
        {

            // Only hides the overlay. Show must be called to draw it again with fresh state.
            this.IsEnable = false;
        }
    }

    private void DrawDeletePopup()
    {
        Rect popup = LangManager.GetCenter(LangMsg.Message);
        LangManager.DrawLabel(LangMsg.Message, (int)popup.x, (int)popup.y);

        int intPopupCenter = (int)(popup.x + popup.width / 2f);
        LangManager.Draw(LangMsg.DeleteConfirm, intPopupCenter, 100 + (int)popup.y);

        // OK is placed with its right edge 20 pixels left of the popup's center and Cancel starts
        // 20 pixels right of it. Both sit 80 pixels above the popup's bottom plus the button
        // height.
        intPopupCenter = (int)(popup.width / 2f) - LangManager.GetTextureWidth(LangMsg.OK) - 20 + (int)popup.x;
        int intButtonTop = (int)popup.height - LangManager.GetTextureHeight(LangMsg.OK) - 80 + (int)popup.y;
        if (LangManager.DrawButton(LangMsg.OK, intPopupCenter, intButtonTop))
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            // The registered list is only reloaded when the delete succeeds, but the popup closes
            // either way.
            if (app.DeleteFriend(delFriend.UserID))
            {
                app.GetRegistFriendsInfo();
            }
            delFriend = null;
        }

        intPopupCenter = (int)(popup.width / 2f) + 20 + (int)popup.x;
        if (LangManager.DrawButton(LangMsg.Cancel, intPopupCenter, intButtonTop))
        {
            delFriend = null;
        }
    }

    private void DrawRegistFailedPopup()
    {
        Rect popup = LangManager.GetCenter(LangMsg.Message);
        LangManager.DrawLabel(LangMsg.Message, (int)popup.x, (int)popup.y);

        int intPopupCenter = (int)(popup.x + popup.width / 2f);
        LangManager.DrawLabel(LangMsg.FriendRegistMax, intPopupCenter, 80 + (int)popup.y);

        // Centers the OK button horizontally within the popup width.
        intPopupCenter = LangManager.GetLeftCenter(LangMsg.OK, (int)popup.width) + (int)popup.x;
        int intButtonTop = (int)(popup.height - LangManager.GetTextureHeight(LangMsg.OK) - 80f + popup.y);
        if (LangManager.DrawButton(LangMsg.OK, intPopupCenter, intButtonTop))
        {
            this.bolRegistFailed = false;
        }
    }

    private void ServerDisconnect()
    {
        this.bolServerDisconnect = true;
        // Shows message "0014" in the current language. OnGUI then waits for this box to close
        // before leaving the scene.
        this.comMsgBox.Show(LangManager.GetCurrentLanguage().ToName(), "0014");
    }

    private void OnDestroy()
    {
        // Drops the texture reference before asking Unity to unload unused assets.
        this.texBack = null;
        LangManager.ReleaseAll();
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// Chooses which list DrawUserList shows: Mark uses RegistFriendsInfo and Facebook uses
    /// FacebookFriendsInfo.
    /// </summary>
    private enum ListMode
    {
        Mark,
        Facebook
    }
}
