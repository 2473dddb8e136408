/*
 * Shows one battle popup at a time. Each public Show method resets the fade state and builds a
 * PopupInfo holding the background image, the rectangle, an optional auto-close timer and a draw
 * callback. While popupInfo is set, OnGUI draws the background and then calls the callback on
 * every GUI pass. Once the timer expires or Close is called, OnGUI fades the alpha to zero over
 * half a second and then clears popupInfo, which is what IsShow reports. The room-selection popup
 * also calls Numer0nSystem.Numer0nApp to cancel matching or to request a CPU game.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Numer0n.Core.App;
using Numer0n.Core;

public class BattlePopup : MonoBehaviour
{
    // 変数
    #region プロパティ Enable 描画フラグ
    /// <summary>
    /// 描画フラグを取得または設定します。
    /// </summary>
    /// <value>描画フラグ。</value>
    public bool Enable
    {
        // Copied into GUI.enabled on every OnGUI pass, so false disables the Cancel and CPU
        // buttons of the room-selection popup.
        get;
        set;
    }
    #endregion
    #region プロパティ IsShow 表示中であるか？
    /// <summary>
    /// 表示中であるか？を取得します。
    /// </summary>
    /// <value>表示中であるか？</value>
    public bool IsShow
    {
        get
        {
            // popupInfo is cleared only when the fade-out in OnGUI finishes, so this stays true
            // while the popup is fading.
            return this.popupInfo != null;
        }
    }
    #endregion

    // private
    const int WND_ID_BASE = 2000;

    /// <summary>
    /// Opacity applied through GUI.color. Each Show method sets it to 1, and OnGUI lowers it during
    /// the fade-out.
    /// </summary>
    private float         fltAlpha;
    private bool          bolClosingFlag;             // 閉じるフラグ

    /// <summary>
    /// Moment the fade-out started; OnGUI measures the fade from it.
    /// </summary>
    private DateTime      dtmClose;
    /// <summary>
    /// Static, so it is shared by every BattlePopup instance. Each new PopupInfo takes the current
    /// value and increments it, giving ids 2000, 2001 and so on.
    /// </summary>
    private static int    gWndID = WND_ID_BASE;
    /// <summary>
    /// Null means nothing is shown; OnGUI returns at once in that case.
    /// </summary>
    private PopupInfo     popupInfo        = null;
    /// <summary>
    /// Set once Cancel or CPU battle is pressed. It hides both buttons, so a second press cannot
    /// send the request again.
    /// </summary>
    private bool          bolSelectRoomCancel = false;
    private bool          bolCpuBattle        = false;

    private BattleInfo    battleInfo;
    /// <summary>
    /// Stays false until EnableCpuCoroutine has waited 10 seconds; until then a wait label replaces
    /// the CPU button.
    /// </summary>
    private bool          bolEnableCpuButton = false;

    /// <summary>
    /// strCallNumber, intEat and intBite are computed by ShowEatBite and read by WinFuncEatBite on
    /// each frame.
    /// </summary>
    private string        strCallNumber;
    private int           intEat;
    private int           intBite;

    /// <summary>
    /// ポップアップ情報
    /// </summary>
    private class PopupInfo
    {
        public int WndID
        {
            get;
            set;
        }

        public LangMsg WindowId
        {
            get;
            set;
        }

        /// <summary>
        /// When true, OnGUI starts the fade-out once TimerMilliSeconds have passed since
        /// ShowDateTime.
        /// </summary>
        public bool TimerProcess
        {
            get;
            set;
        }

        public int TimerMilliSeconds
        {
            get;
            set;
        }

        public DateTime ShowDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Called by OnGUI after the background is drawn, with WndID as its argument.
        /// </summary>
        public GUI.WindowFunction WndFunc
        {
            get;
            set;
        }

        /// <summary>
        /// Popup origin and size in the coordinates of CommonFunc.GetClientMatrix. The
        /// ConvertWindowPosition helpers add this origin to window-relative offsets.
        /// </summary>
        public Rect Rect
        {
            get;
            set;
        }

        /// <summary>
        /// ShowDateTime is taken at construction, so the auto-close timer runs from the Show call,
        /// not from the first frame drawn.
        /// </summary>
        public PopupInfo(LangMsg backgroundId, Rect rc, bool bolTimerProcess, int intTimerMilliSeconds, GUI.WindowFunction wndFunc)
        {            
            this.WndID            = gWndID++;
            this.WindowId         = backgroundId;
            this.Rect             = rc;
            this.TimerProcess     = bolTimerProcess;
            this.TimerMilliSeconds= intTimerMilliSeconds;
            this.ShowDateTime     = DateTime.Now;
            this.WndFunc          = wndFunc;
        }
    }

    private enum PopupTyle
    {
        None          = 0,
        EatBite       = 1,
        AfterSelectRoom = 2,
        TimeOut       = 3,
    }

    #region 制限時間超過
    /// <summary>
    /// Notify window, centred horizontally, that closes itself intMilliSeconds after being shown.
    /// </summary>
    public void ShowTimeout(int intMilliSeconds)
    {
        this.fltAlpha       = 1.0f;
        this.bolClosingFlag = false;

        Rect rc = LangManager.GetCenter(LangMsg.WINDOW_NOTIFY);
        // Overrides the centred y with a fixed top of 150.
        rc.y    = 150;

        this.popupInfo = new PopupInfo(
            LangMsg.WINDOW_NOTIFY,
            rc,
            true,
            intMilliSeconds,
            WndFuncTimeout);
    }
    private void WndFuncTimeout(int intWndID)
    {
        int intX;
        int intY;

        this.GetTimeoutDrawPosition(out intX, out intY);

        // Replaces the y from GetTimeoutDrawPosition to centre the label vertically. For example,
        // Rect.y 150, height 300 and texture height 100 give 150 + (300 - 100) / 2 = 250.
        intY = (int)((this.popupInfo.Rect.y + (this.popupInfo.Rect.height - LangManager.GetTextureHeight(LangMsg.WINDOW_TIMEOUT)) / 2));

        LangManager.DrawLabel(LangMsg.WINDOW_TIMEOUT, intX, intY);
    }

    #endregion

    #region 対戦相手選択後の通知
    /// <summary>
    /// Set to true when CancelSelectRoom or CpuGameRequest returns false, and reset by
    /// ShowAfterSelectRoom. Callers read it to learn that the request failed.
    /// </summary>
    public bool SelectRoomCancelFaild
    {
        get;
        private set;
    }

    /// <summary>
    /// Has no timer, so it stays until Close is called. Each call starts a new EnableCpuCoroutine.
    /// </summary>
    public void ShowAfterSelectRoom(BattleInfo battleInfo)
    {
        this.fltAlpha             = 1.0f;
        this.bolClosingFlag       = false;
        this.bolSelectRoomCancel  = false;
        this.bolCpuBattle         = false;
        this.battleInfo           = battleInfo;
        this.SelectRoomCancelFaild = false;
        this.bolEnableCpuButton = false;
        StartCoroutine(EnableCpuCoroutine());

        Rect rc = new Rect(0, 0, 0, 0);

        rc = LangManager.GetCenter(LangMsg.WINDOW_SELECT_ROOM);

        // Moves the centred window down by 10.
        rc.y = rc.y + 10;

        popupInfo = new PopupInfo(
                    LangMsg.WINDOW_SELECT_ROOM,
                    rc,
                    false,
                    0,
                    WndFuncAfterSelectRoom);
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so Time.timeScale affects the 10-second delay.
    /// </summary>
    private IEnumerator<WaitForSeconds> EnableCpuCoroutine()
    {
        yield return new WaitForSeconds(10.0f);

        this.bolEnableCpuButton = true;
    }

    /// <summary>
    /// キャンセルボタンもしくはCPU対戦ボタン押下時の処理
    /// </summary>
    private void WndFuncAfterSelectRoom(int intWndID)
    {
        // rc supplies the window size. Positions are made absolute through the Convert helpers,
        // which use popupInfo.Rect, whose x equals rc.x here because ShowAfterSelectRoom changes
        // only y.
        Rect rc = LangManager.GetCenter(LangMsg.WINDOW_SELECT_ROOM);
        int intX;

        // タイトルとメッセージの表示
        if (battleInfo.BattleType == BattleType.Second)
        {
            // 後攻
            intX = this.ConvertWindowPositionX(CommonFunc.GetWindowCenter(rc));
            // For the second player, the title and waiting text sit at window-relative heights 50
            // and 110.
            LangManager.Draw(LangMsg.WINDOW_TITLE_SELECT_ROOM_SECOND, intX, ConvertWindowPositionY(50));
            LangManager.Draw(LangMsg.WINDOW_WAITING_SELECT_ROOM_SECOND, intX, ConvertWindowPositionY(110));
        }
        else
        {
            // 先攻
            intX = this.ConvertWindowPositionX(CommonFunc.GetWindowCenter(rc));
            LangManager.Draw(LangMsg.WINDOW_TITLE_SELECT_ROOM, intX, ConvertWindowPositionY(50));
            LangManager.Draw(LangMsg.WINDOW_WAITING_SELECT_ROOM, intX, ConvertWindowPositionY(110));
        }

        // 注意書きの表示
        HintScript.Draw(ConvertWindowPositionX((int)rc.width / 2), ConvertWindowPositionY(180));

        // Both buttons disappear after either one is pressed, whether or not the request
        // succeeded.
        if (bolSelectRoomCancel == false && bolCpuBattle == false)
        {
            // 後攻の場合はキャンセルボタンの配置が変更可能
            if (battleInfo.BattleType == BattleType.First)
            {
                // For the first player, the Cancel button ends 30 px left of centre and the CPU
                // button starts 30 px right of it. With width 600 and a 200 px button, Cancel sits
                // at offset 300 - 200 - 30 = 70.
                intX = this.ConvertWindowPositionX((int)(rc.width / 2 - LangManager.GetTextureWidth(LangMsg.BUTTON_CANCEL) - 30));
            }
            else
            {
                // For the second player, the left-centre x is relative to the window, so rc.x is
                // added by hand instead of through ConvertWindowPositionX.
                intX = LangManager.GetLeftCenter(LangMsg.BUTTON_CANCEL, (int)rc.width);
                intX += (int)rc.x;
            }

            // Both buttons share this row: the window height minus the button height minus 60.
            int intY = this.ConvertWindowPositionY((int)(rc.height - LangManager.GetTextureHeight(LangMsg.BUTTON_CANCEL) - 60));

            // キャンセルボタンの配置
            if (LangManager.DrawButton(LangMsg.BUTTON_CANCEL, intX, intY) == true)
            {
                // bolSelectRoomCancel is set even if the cancel fails. The failure is reported
                // only through SelectRoomCancelFaild.
                var vs  = Numer0nSystem.Numer0nApp;

                if (vs.CancelSelectRoom(battleInfo) == false)
                {
                    // キャンセル失敗
                    this.SelectRoomCancelFaild = true;
                }

                bolSelectRoomCancel = true;
            }

            // 先攻の場合はCPUボタンを表示
            if (battleInfo.BattleType == BattleType.First)
            {
                intX = (int)(this.ConvertWindowPositionX((int)(rc.width / 2 + 30)));


                // Until the 10-second delay ends, the BUTTON_CPU_MSG_WAIT label takes the button's
                // place at the same position.
                if (this.bolEnableCpuButton == true)
                {
                    // CPUボタンの配置
                    if (LangManager.DrawButton(LangMsg.BUTTON_CPU_BATTLE, intX, intY) == true)
                    {
                        INumer0nApp app = Numer0nSystem.Numer0nApp;

                        // A press is acted on only in the RoomSearch status. In any other status
                        // nothing happens and the buttons stay visible.
                        if (app.Status == AppStatus.RoomSearch)
                        {
                            // The CPU difficulty is chosen from the player's level through
                            // CPUTypeInfo before the request is sent.
                            app.CPUDifficultyLevel = app.CPUTypeInfo.GetCPUType((int)app.PlayerInfo.Level);

                            if (app.CpuGameRequest() == false)
                            {
                                // CPU対戦の申請に失敗した
                                this.SelectRoomCancelFaild = true;
                            }

                            // CPU対戦開始
                            bolSelectRoomCancel = true;

                        }
                    }

                    // When the battle's room type is CPU, the BUTTON_CPU_MSG_LACKOF label is also
                    // drawn at the window centre.
                    if (battleInfo.RoomInfo.RoomType == RoomType.CPU)
                    {
                        intX = this.ConvertWindowPositionX((int)rc.width / 2);
                        intY = this.ConvertWindowPositionY((int)rc.height / 2);
                        LangManager.DrawLabel(LangMsg.BUTTON_CPU_MSG_LACKOF, intX, intY);
                    }
                }
                else
                {
                    LangManager.DrawLabel(LangMsg.BUTTON_CPU_MSG_WAIT, intX, intY);
                }
            }
        }    
    }
    #endregion

    #region 攻撃決定完了通知
    /// <summary>
    /// Has no timer, so the waiting-for-attack notice stays until Close is called.
    /// </summary>
    public void ShowAfterSetNumber()
    {
        this.fltAlpha = 1.0f;
        this.bolClosingFlag = false;

        Rect rc = LangManager.GetCenter(LangMsg.WINDOW_NOTIFY);
        rc.y = 150;

        popupInfo = new PopupInfo(
                    LangMsg.WINDOW_NOTIFY,
                    rc,
                    false,
                    0,
                    WndFuncAfterSetNumber);
    }

    private void WndFuncAfterSetNumber(int intWndID)
    {
        int intLeft;
        int intTop;

        this.GetWindowCenterPosition(popupInfo.WindowId, out intLeft, out intTop);
        LangManager.Draw(LangMsg.WINDOW_WAITING_ATTACK, intLeft, intTop);
    }
    #endregion

    #region あなたのターン通知
    /// <summary>
    /// Both variants use the same window and timer; bolOpponentTimeout chooses whether a timeout
    /// label is added above the text.
    /// </summary>
    public void ShowPlayerTurnNotify(int intMilliSeconds, bool bolOpponentTimeout)
    {
        this.fltAlpha       = 1.0f;
        this.bolClosingFlag = false;

        Rect rc = LangManager.GetCenter(LangMsg.WINDOW_NOTIFY);
        rc.y = 150;

        if (bolOpponentTimeout == false)
        {
            this.popupInfo = new PopupInfo(
                LangMsg.WINDOW_NOTIFY,
                rc,
                true,
                intMilliSeconds,
                WndFuncPlayerTurnNotiry);
        }
        else
        {
            this.popupInfo = new PopupInfo(
                LangMsg.WINDOW_NOTIFY,
                rc,
                true,
                intMilliSeconds,
                WndFuncPlayerTurnNotiryOpponentTimeout);
        }
    }
    private void WndFuncPlayerTurnNotiry(int intWndID)
    {
        int intLeft;
        int intTop;

        this.GetWindowCenterPosition(popupInfo.WindowId, out intLeft, out intTop);
        // Drawn 10 px above the window centre.
        LangManager.Draw(LangMsg.WINDOW_YOUR_TURN, intLeft, intTop - 10);
    
    }
    private void WndFuncPlayerTurnNotiryOpponentTimeout(int intWndID)
    {
        int intLeft;
        int intTop;

        this.GetTimeoutDrawPosition(out intLeft, out intTop);
        LangManager.DrawLabel(LangMsg.WINDOW_TIMEOUT, intLeft, intTop);

        int intCenterTop;
        this.GetWindowCenterPosition(popupInfo.WindowId, out intLeft, out intCenterTop);
        // "Your turn" is placed 125 px below the top of the timeout label, not at the window
        // centre.
        LangManager.Draw(LangMsg.WINDOW_YOUR_TURN, intLeft, intTop + 125);
    }
    #endregion

    #region 相手のターン通知
    public void ShowOpponentTurnNotify(int intMilliSeconds, bool bolPlayerTimeout)
    {
        this.fltAlpha       = 1.0f;
        this.bolClosingFlag = false;

        Rect rc = LangManager.GetCenter(LangMsg.WINDOW_NOTIFY);
        rc.y = 150;

        if (bolPlayerTimeout == false)
        {
            this.popupInfo = new PopupInfo(
                LangMsg.WINDOW_NOTIFY,
                rc,
                true,
                intMilliSeconds,
                WndFuncOpponentTurnNotiry);
        }
        else
        {
            this.popupInfo = new PopupInfo(
                LangMsg.WINDOW_NOTIFY,
                rc,
                true,
                intMilliSeconds,
                WndFuncOpponentTurnNotiryPlayerTimeout);
        }
    }
    private void WndFuncOpponentTurnNotiry(int intWndID)
    {
        int intLeft;
        int intTop;

        this.GetWindowCenterPosition(popupInfo.WindowId, out intLeft, out intTop);
        LangManager.Draw(LangMsg.WINDOW_OPPONENT_TURN, intLeft, intTop - 10);
    }

    private void WndFuncOpponentTurnNotiryPlayerTimeout(int intWndID)
    {
        int intLeft;
        int intTop;

        this.GetTimeoutDrawPosition(out intLeft, out intTop);
        LangManager.DrawLabel(LangMsg.WINDOW_TIMEOUT, intLeft, intTop);

        int intCenterTop;
        this.GetWindowCenterPosition(popupInfo.WindowId, out intLeft, out intCenterTop);
        // As in the player variant, the turn text sits 125 px below the top of the timeout label.
        LangManager.Draw(LangMsg.WINDOW_OPPONENT_TURN, intLeft, intTop + 125);        
    }
    #endregion

    #region 内部メソッド
    /// <summary>
    /// 制限時間超過の描画位置取得
    /// </summary>
    private void GetTimeoutDrawPosition(out int intLeft, out int intTop)
    {
        // Centres the texture horizontally in the popup and moves it down by half its own height.
        // Rect x 100, width 600 and texture width 400 give 100 + 100 = 200; Rect.y 150 and texture
        // height 80 give 190.
        intLeft = (int)this.popupInfo.Rect.x + ((int)this.popupInfo.Rect.width - LangManager.GetTextureWidth(LangMsg.WINDOW_TIMEOUT)) / 2;
        intTop  = (int)this.popupInfo.Rect.y + LangManager.GetTextureHeight(LangMsg.WINDOW_TIMEOUT) / 2;
    }

    /// <summary>
    /// 中央の描画位置を求める
    /// </summary>
    private void GetWindowCenterPosition(LangMsg windowId, out int intLeft , out int intTop)
    {
        Rect rc = LangManager.GetCenter(windowId);

        // The size comes from the window's centred layout, but the origin comes from
        // popupInfo.Rect. Origin (100,150) and size 600x300 give (400,300).
        intLeft = (int)this.popupInfo.Rect.x + (int)rc.width / 2;
        intTop = (int)this.popupInfo.Rect.y + (int)rc.height / 2;
    }
    #endregion

    #region イート・バイト表示
    public void ShowEatBite(string strAnser, string strCallNumber, int intMilliSeconds)
    {
        // The popup spans the full client width, and its height is scaled to keep the texture's
        // aspect ratio. Client width 1080 with a 540x200 texture gives scale 2 and height 400.
        float timeLineScale = (float)CommonFunc.ClientWidth / (float)LangManager.GetTextureWidth(LangMsg.WINDOW_EAT_BITE);
        int height = (int)(LangManager.GetTextureHeight(LangMsg.WINDOW_EAT_BITE) * timeLineScale);

        // Centres the strip vertically on the point 29.67 % down the screen.
        int yPos = CommonFunc.GetYFromPercent(29.67f) - (height / 2);
        Rect rc = new Rect(0, yPos, CommonFunc.ClientWidth, height);

        this.popupInfo = new PopupInfo(
            LangMsg.WINDOW_EAT_BITE,
            rc,
            true,
            intMilliSeconds,
            WinFuncEatBite);

        this.fltAlpha       = 1.0f;
        this.bolClosingFlag = false;

        this.strCallNumber  = strCallNumber;
        this.intEat         = 0;
        this.intBite        = 0;

        // Each called digit is looked up by its first occurrence in the answer: the same position
        // counts as an eat, any other position as a bite. Answer "123" with call "132" gives 1 eat
        // and 2 bites. Both counts index ten-entry image arrays in WinFuncEatBite.
        for (int intIndex = 0; intIndex < strCallNumber.Length; intIndex++)
        {
            int intPoint;

            intPoint = strAnser.IndexOf(strCallNumber[intIndex]);

            if (intPoint >= 0)
            {
                if (intPoint == intIndex)
                {
                    this.intEat++;
                }
                else
                {
                    this.intBite++;
                }
            }
        }
    }

    /// <summary>
    /// イート・バイトウィンドウの関数。
    /// </summary>
    private void WinFuncEatBite(int intWndID)
    {
        // Both arrays are indexed by the digit value, 0 to 9.
        LangMsg[] maruGenArray = new LangMsg[] {
            LangMsg.MARU_ZERO_GEN, LangMsg.MARU_ONE_GEN, LangMsg.MARU_TWO_GEN,
            LangMsg.MARU_THREE_GEN, LangMsg.MARU_FOUR_GEN, LangMsg.MARU_FIVE_GEN,
            LangMsg.MARU_SIX_GEN, LangMsg.MARU_SEVEN_GEN, LangMsg.MARU_EIGHT_GEN, LangMsg.MARU_NINE_GEN};

        LangMsg[] eatBiteGenArray = new LangMsg[] {
            LangMsg.EAT_BITE_ZERO_GEN, LangMsg.EAT_BITE_ONE_GEN, LangMsg.EAT_BITE_TWO_GEN,
            LangMsg.EAT_BITE_THREE_GEN, LangMsg.EAT_BITE_FOUR_GEN, LangMsg.EAT_BITE_FIVE_GEN,
            LangMsg.EAT_BITE_SIX_GEN, LangMsg.EAT_BITE_SEVEN_GEN, LangMsg.EAT_BITE_EIGHT_GEN, LangMsg.EAT_BITE_NINE_GEN };

        int intX = CommonFunc.GetXFromPercent(50.0f);

        // 敵の数字の描画
        int intNumberWidth          = LangManager.GetTextureWidth(maruGenArray[0]);
        int intNumberCenterWidth    = intNumberWidth / 2;
        int intNumberLeftPosition;

        // Digits step by 1.5 image widths. For an odd length such as 3, with width 100 and intX
        // 540: 540 - (100 + 50) - 50 = 340, so the digits sit at 340, 490 and 640, and the middle
        // one is centred on 540.
        if (this.strCallNumber.Length % 2 == 1)
        {
            intNumberLeftPosition = intX - (intNumberWidth * (this.strCallNumber.Length / 2) + (intNumberWidth / 2)) - (intNumberCenterWidth) * (this.strCallNumber.Length / 2);
        }
        else
        {
            intNumberLeftPosition = intX - intNumberWidth * (this.strCallNumber.Length / 2) - ((intNumberCenterWidth * (this.strCallNumber.Length / 2)) + (intNumberCenterWidth / 2));
        }
        // intX is already absolute; this popup's Rect.x is 0, so the conversion adds nothing
        // horizontally.
        intNumberLeftPosition = ConvertWindowPositionX(intNumberLeftPosition);

        for (int intIndex = 0; intIndex < this.strCallNumber.Length; intIndex++)
        {
            // Each character must be a digit. Otherwise int.Parse throws a FormatException on
            // every draw.
            int intNum = int.Parse(strCallNumber[intIndex].ToString());
            LangManager.DrawLabel(maruGenArray[intNum], intNumberLeftPosition, ConvertWindowPositionY(20));
            intNumberLeftPosition += intNumberWidth + intNumberCenterWidth;
        }

        // 「食」「噛」の文字
        LangManager.DrawLabel(LangMsg.EAT_BITE_LABEL, intX - 130, ConvertWindowPositionY(150));

        // Eat count is drawn left of centre and bite count right of it, at the same height.
        LangManager.DrawLabel(eatBiteGenArray[this.intEat], intX - 240, ConvertWindowPositionY(120));
        LangManager.DrawLabel(eatBiteGenArray[this.intBite], intX + 10, ConvertWindowPositionY(120));
    }
    #endregion

    #region MonoBehaviour コールバック

    void Start()
    {
    }

    /// <summary>
    /// 描画を終了する。
    /// </summary>
    public void Close()
    {
        // Only starts the fade; OnGUI clears popupInfo half a second later. Calling it again
        // during a fade resets dtmClose and so restarts the fade from full opacity.
        this.bolClosingFlag = true;
        this.dtmClose       = DateTime.Now;
    }

    void Update()
    {              
    }

    /// <summary>
    /// Applied to GUI.depth on every OnGUI pass.
    /// </summary>
    private int depth;
    public void SetDepth(int d)
    {
        this.depth = d;
    }

    void OnGUI()
    {
        if (this.popupInfo == null)
        {
            return;
        }

        GUI.depth   = depth;
        GUI.enabled = Enable;
        GUI.matrix  = CommonFunc.GetClientMatrix();

        if (popupInfo.TimerProcess == true)
        {
            // The closing-flag check keeps the fade start from being reset on every frame after
            // the timer expires.
            if ((DateTime.Now - this.popupInfo.ShowDateTime).TotalMilliseconds > this.popupInfo.TimerMilliSeconds)
            {
                if (this.bolClosingFlag == false)
                {
                    this.bolClosingFlag = true;
                    this.dtmClose       = DateTime.Now;
                }
            }
        }

        if (this.bolClosingFlag == true)
        {
            // フェードアウト
            TimeSpan ts = (DateTime.Now - this.dtmClose);

            // Alpha falls by 2 per second: after 0.25 s it is 0.5, and past 0.5 s it goes negative
            // and the popup is removed.
            this.fltAlpha = 1.0f - (float)ts.TotalSeconds * 2.0f;

            if (this.fltAlpha < 0.0f)
            {
                this.fltAlpha = 0.0f;
                this.popupInfo = null;
                return;
            }
        }

        // This alpha also applies to everything the callback draws, so the text fades with the
        // background.
        GUI.color = new Color(1, 1, 1, this.fltAlpha);

        LangManager.DrawLabel(this.popupInfo.WindowId, this.popupInfo.Rect);
        // The callback is called directly rather than through GUI.Window; GUI.Window is not used
        // here.
        this.popupInfo.WndFunc(this.popupInfo.WndID);
    }
    #endregion

    /// <summary>
    /// These helpers turn window-relative offsets into absolute positions. They read popupInfo, so
    /// they may only run while a popup is set, as they do inside the callbacks.
    /// </summary>
    private int ConvertWindowPositionX(int intX)
    {
        return intX + (int)this.popupInfo.Rect.x;
    }

    private int ConvertWindowPositionY(int intY)
    {
        return intY + (int)this.popupInfo.Rect.y;        
    }

    /// <summary>
    /// Rect is a struct, so the caller's value is unchanged and a shifted copy is returned.
    /// </summary>
    private Rect ConvertWindowPosition(Rect rctPosition)
    {
        rctPosition.x += this.popupInfo.Rect.x;
        rctPosition.y += this.popupInfo.Rect.y;

        return rctPosition;
    }

    /// <summary>
    /// イート・バイトが表示中かどうか。
    /// </summary>
    /// <returns>現在イート・バイトを表示中であるか</returns>
    public bool IsEatBitePopUpWindow()
    {
        // Also returns true while the eat/bite popup is fading out.
        if (this.popupInfo == null)
        {
            return false;
        }

        return this.popupInfo.WindowId == LangMsg.WINDOW_EAT_BITE;
    }
}
