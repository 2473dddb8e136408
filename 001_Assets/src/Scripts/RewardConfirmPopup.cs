/*
 * Shows a fade-in/fade-out popup that reports unconfirmed rewards fetched from
 * Numer0nSystem.Numer0nApp. A caller invokes GetUnconfirmedRewardResult, which registers
 * OnGetUnconfirmedRewardResult as the app's callback and starts the request. When the callback
 * fires, it stores the app in the app field and sets IsGetUnconfirmedResult. OnPopupGUI runs on
 * every GUI pass and branches on that field: it shows a checking label while the field is null,
 * then either the per-category counts or a no-results notice, along with an OK button that closes
 * the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Numer0n.Core;
using Numer0n.Core.App;

public class RewardConfirmPopup : PopupBaseScript {
    private const int WINDOW_WIDTH = 607;
    private const int WINDOW_HEIGHT = 412;

    private MessageBox comMsgBox;
    private INumer0nApp app;
    private string strCheckingMessage;

    /// <summary>
    /// Starts false in OnPopupAwake and becomes true only in OnGetUnconfirmedRewardResult, so
    /// outside code can poll it to learn that the reward data has arrived.
    /// </summary>
    public bool IsGetUnconfirmedResult;

    #region MonoBehaviour関連のメソッド群
    /// <summary>
    /// ウィンドウが呼び出された段階で毎回必ず呼ばれる関数
    /// </summary>
    protected override void OnPopupAwake() {
        // ポップアップデザインの指定
        this.PopupType = PopupType.FadeinFadeout;

        PopupWidth = LangManager.GetTextureWidth(LangMsg.Window);
        PopupHeight = LangManager.GetTextureHeight(LangMsg.Window);

        comMsgBox = this.GetComponent("MessageBox") as MessageBox;

        strCheckingMessage = LangManager.GetUseWording(LangMsg.Reward_Checking);

        IsGetUnconfirmedResult = false;
    }

    /// <summary>
    ///  Use this for initialization
    /// </summary>
    protected override void OnPopupStart() {
    }

    /// <summary>
    /// GUI処理用フック関数
    /// </summary>
    protected override void OnPopupGUI() {
        // ウィンドウサイズ
        Rect r = new Rect(0, 0, PopupWidth, PopupHeight);

        // メッセージウィンドウの生成
        LangManager.DrawLabel(LangMsg.Window, r);

        // The app field stays null until the result callback fires, and also after a request that
        // returned false, so the checking label stays on screen in that case.
        if (app == null) {
            // チェック中
            LangManager.Draw(LangMsg.Reward_Checking, (PopupWidth / 2), (PopupHeight / 2));
        } else {
            // 未確認のプレゼント・ゴールドが存在するか
            int intUnconfirmedNum = app.RewardInfo.intItemUnconfirmedNum + app.RewardInfo.intGoldUnconfirmedNum;
            const int DELTA_Y = 100;
            int y = DELTA_Y;
            if (intUnconfirmedNum > 0) {
                // Per-language x offsets; the lookup throws KeyNotFoundException if the current
                // language is not ja, en or ko, and this holds for every offset table in this
                // method.
                var dicHonjitsuSearchintX = new Dictionary<NmLang, int> {
                    {NmLang.ja, 0},
                    {NmLang.en, -25},
                    {NmLang.ko, 0}
                };
                var dicHonjitsuSearchKenintX = new Dictionary<NmLang, int> {
                    {NmLang.ja, 0},
                    {NmLang.en, 0},
                    {NmLang.ko, 40}
                };

                // The count is always drawn with the en setting at size 24 and anchored on its
                // right edge, so with en the number ends at x 175 (200 - 25) and its label starts
                // at x 100.
                LangManager.DrawText(intUnconfirmedNum.ToString(), NmLang.en, 24, 200 + dicHonjitsuSearchintX[LangManager.GetCurrentLanguage()], y, TextAnchor.MiddleRight);
                LangManager.Draw(LangMsg.Reward_ResultChecked, 100 + dicHonjitsuSearchKenintX[LangManager.GetCurrentLanguage()], y);
                // Each drawn row moves y down by the same percentage step, so the item and gold
                // rows stack under the total.
                y += CommonFunc.GetYFromPercent(PopupHeight, 20);

                // プレゼントの数
                if (app.RewardInfo.intItemGaveNum > 0) {
                    var dicHonjitsuSearchGaveint = new Dictionary<NmLang, int> {
                    {NmLang.ja, 0},
                    {NmLang.en, 70},
                    {NmLang.ko, 98}
                };
                    var dicHonjitsuSearchItemintX = new Dictionary<NmLang, int> {
                    {NmLang.ja, 0},
                    {NmLang.en, 42},
                    {NmLang.ko, 55}
                };
                    var dicHonjitsuSearchintY = new Dictionary<NmLang, int> {
                    {NmLang.ja, 18},
                    {NmLang.en, 15},
                    {NmLang.ko, 16}
                };

                    // The count's y gets a small per-language nudge while its label stays on y;
                    // for example, ko places the number at x 255 (200 + 55) and 16 pixels lower.
                    LangManager.DrawText(app.RewardInfo.intItemGaveNum.ToString(), NmLang.en, 24, 200 + dicHonjitsuSearchItemintX[LangManager.GetCurrentLanguage()], y + dicHonjitsuSearchintY[LangManager.GetCurrentLanguage()], TextAnchor.MiddleRight);
                    LangManager.Draw(LangMsg.Reward_GaveItemNum, 100 + dicHonjitsuSearchGaveint[LangManager.GetCurrentLanguage()], y);
                    y += CommonFunc.GetYFromPercent(PopupHeight, 20);
                }

                // ゴールドの数
                if (app.RewardInfo.intGoldGaveNum > 0) {
                    var dicHonjitsuSearchArichint = new Dictionary<NmLang, int> {
                    {NmLang.ja, 0},
                    {NmLang.en, 70},
                    {NmLang.ko, 76}
                };
                    var dicHonjitsuSearchLeftint = new Dictionary<NmLang, int> {
                    {NmLang.ja, 0},
                    {NmLang.en, 42},
                    {NmLang.ko, 36}
                };
                    var dicHonjitsuSearchintY = new Dictionary<NmLang, int> {
                    {NmLang.ja, -2},
                    {NmLang.en, 14},
                    {NmLang.ko, 0}
                };

                    LangManager.DrawText(app.RewardInfo.intGoldGaveNum.ToString(), NmLang.en, 24, 200 + dicHonjitsuSearchLeftint[LangManager.GetCurrentLanguage()], y + dicHonjitsuSearchintY[LangManager.GetCurrentLanguage()], TextAnchor.MiddleRight);
                    // The gold row is the last row, so y is not advanced after it.
                    LangManager.Draw(LangMsg.Reward_GaveGoldNum, 100 + dicHonjitsuSearchArichint[LangManager.GetCurrentLanguage()], y);
                }
            } else {
                var dicHonjitsuSearchXint = new Dictionary<NmLang, int> {
                    {NmLang.ja, 30},
                    {NmLang.en, 45},
                    {NmLang.ko, 0}
                };
                LangManager.Draw(LangMsg.Reward_NoneResults, PopupWidth / 2, CommonFunc.GetYFromPercent(PopupHeight, 10));
                // The attention text's x is -10 plus the table value: 20 for ja, 35 for en and -10
                // for ko.
                LangManager.Draw(LangMsg.Reward_NoneResultsAttention, -10 + dicHonjitsuSearchXint[LangManager.GetCurrentLanguage()], CommonFunc.GetYFromPercent(PopupHeight, 20));
            }
        }

        // OKボタンをクリック
        LangMsg btnOk = LangMsg.OkButton;
        // Centers the OK button horizontally and puts its bottom edge 70 pixels above the popup's
        // bottom; for example, a height of 400 and a 60-pixel button give a top of 270.
        int leftOk = (PopupWidth / 2) - (LangManager.GetTextureWidth(btnOk) / 2);
        int topOk = PopupHeight - (LangManager.GetTextureHeight(btnOk) + 70);
        if (LangManager.DrawButton(btnOk, leftOk, topOk)) {
            Close();    // ポップアップを閉じる
        }
    }
    #endregion

    #region 報酬確認チェック
    /// <summary>
    /// 報酬確認チェック（プレゼントとゴールド）
    /// </summary>
    public void GetUnconfirmedRewardResult() {
        // チェック中のメッセージを削除
        strCheckingMessage = string.Empty;
        // The callback is registered before the request starts; a false return from
        // UnconfirmedRewardResult stores the error wording in strCheckingMessage and leaves app
        // null.
        INumer0nApp myApp = Numer0nSystem.Numer0nApp;
        myApp.OnGetUnconfirmedRewardResult = OnGetUnconfirmedRewardResult;
        if (!myApp.UnconfirmedRewardResult()) {
            // 通信エラー
            strCheckingMessage = LangManager.GetUseWording(LangMsg.Message0001);
            return;
        }
    }

    public void OnGetUnconfirmedRewardResult() {
        app = Numer0nSystem.Numer0nApp;
        IsGetUnconfirmedResult = true;
    }
    #endregion
}
