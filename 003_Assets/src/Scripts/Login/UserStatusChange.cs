/*
 * Shows a window where the player edits a user name and picks an icon, then sends the changes to
 * the server. Show loads the current values. OnGUI both draws the controls and polls pending work
 * on every pass. OK sends an icon change directly and starts a web duplicate check for a changed
 * name; only a passed check sends the name change. When nothing is pending, the window closes on
 * success or shows an error and stays open.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// ユーザー名・アイコン変更ウィンドウ
/// 呼び出し元と同じGameObjectに付け、Showで開く。開いている間はIsEnableがtrue
/// 名前はWebで重複を確認してからサーバーに変更を送る(ChangeUserName)。アイコンはタップでCommonFunc.IconIDの順に切り替え、サーバーに送る(ChangeUserIcon)
/// エラーは同じGameObjectのMessageBoxで表示する
/// </summary>
public class UserStatusChange : MonoBehaviour
{
    /// <summary>ユーザー名の最大文字数</summary>
    private const int CON_USER_NAME_MAX = 10;

    /// <summary>ユーザー名未入力</summary>
    private const string CON_NAME_EMPTY_ERR = "0002";

    MessageBox comMsgBox;
    UserNameWWW userNameWWW;

    string strLng;

    //入力中の名前
    string strUserName;

    //選択中のアイコン
    int intIconIndex;

    //サーバーの応答待ち(名前・アイコン)
    bool bolWaitName;
    bool bolWaitIcon;
    //サーバーの応答(別スレッドから設定される)
    volatile bool bolNameAnswered;
    /// <summary>
    /// These flags are set from the result callbacks; they are volatile so that OnGUI sees writes
    /// made on another thread. bolChangeFailed gathers failures from both requests with |=, so one
    /// failure is enough to show the error.
    /// </summary>
    volatile bool bolIconAnswered;
    volatile bool bolChangeFailed;

    GUIStyle gsUserNameField;
    Texture2D texUserNameField;

    /// <summary>
    /// False while a save is in flight, which draws the controls disabled until the completion
    /// check turns it back on.
    /// </summary>
    bool bolEnableGUI;

    /// <summary>
    /// ウィンドウ表示中か
    /// </summary>
    public bool IsEnable { get; private set; }

    // Awakeメソッド
    void Awake()
    {
        comMsgBox = GetComponent("MessageBox") as MessageBox;

        // A 1x1 white texture used as the text field background.
        texUserNameField = new Texture2D(1, 1);
        texUserNameField.SetPixel(0, 0, Color.white);
        texUserNameField.Apply();
        gsUserNameField = FontStyleManager.Create(FontType.Normal, Color.black, TextAnchor.MiddleLeft, TextClipping.Clip);
        gsUserNameField.normal.background = texUserNameField;

        IsEnable = false;
    }

    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    public void Show()
    {
        strLng = LangManager.GetCurrentLanguage().ToName();
        strUserName = Numer0nSystem.Numer0nApp.PlayerInfo.UserName ?? string.Empty;
        // IndexOf gives -1 when the player's icon is not in CommonFunc.IconID, and Max turns that
        // into 0, so the first icon is shown instead of an out-of-range index.
        intIconIndex = System.Math.Max(0, System.Array.IndexOf(CommonFunc.IconID, Numer0nSystem.Numer0nApp.PlayerInfo.IconImage));
        bolWaitName = false;
        bolWaitIcon = false;
        // Cleared so that a failure left over from an earlier opening can't trigger an error here.
        bolChangeFailed = false;
        bolEnableGUI = true;
        IsEnable = true;
    }

    /// <summary>
    /// ウィンドウを閉じる
    /// </summary>
    public void Close()
    {
        if (userNameWWW != null)
        {
            userNameWWW.Dispose();
            userNameWWW = null;
        }
        IsEnable = false;
    }

    // OnGUIメソッド
    void OnGUI()
    {
        if (!IsEnable)
        {
            return;
        }
        GUI.matrix = CommonFunc.GetClientMatrix();
        GUI.depth = -1;

        //名前変更の結果待ち
        if (userNameWWW != null && userNameWWW.IsDone)
        {
            bool bolSuccess = userNameWWW.Success;
            userNameWWW.Dispose();
            userNameWWW = null;
            bolEnableGUI = true;
            if (bolSuccess)
            {
                //サーバーに名前の変更を送る
                bolEnableGUI = false;
                bolNameAnswered = false;
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                // The callback is assigned before the request goes out, so an answer that arrives
                // at once is still recorded.
                app.ChangeUserNameResult = (bolResult, strErrorCode) => { bolChangeFailed |= !bolResult; bolNameAnswered = true; };
                // A false return marks failure and leaves nothing to wait for, so the completion
                // check below ends the save on this same pass.
                bolWaitName = app.ChangeUserName(strUserName);
                bolChangeFailed |= !bolWaitName;
            }
            else
            {
                // bolEnableGUI was already set back to true, so the player can edit the name and
                // retry.
                comMsgBox.Show(strLng, MessageBox.DUPLICATE_USERNAME_ERR);
            }
        }

        //名前・アイコン変更の結果待ち
        if (bolWaitName && bolNameAnswered)
        {
            bolWaitName = false;
        }
        if (bolWaitIcon && bolIconAnswered)
        {
            bolWaitIcon = false;
        }
        // This runs only while a save is in progress and nothing is pending. For example, if the
        // icon answer is true but the name answer is false, error 0001 is shown and the window
        // stays open.
        if (!bolEnableGUI && userNameWWW == null && !bolWaitName && !bolWaitIcon)
        {
            bolEnableGUI = true;
            if (!bolChangeFailed)
            {
                Close();
                return;
            }
            bolChangeFailed = false;
            comMsgBox.Show(strLng, "0001");
        }

        // The controls are also disabled while a message box is shown.
        if (!bolEnableGUI || comMsgBox.MessageBoxNum != 0)
        {
            GUI.enabled = false;
        }

        Rect rctWindow = LangManager.GetCenter(LangMsg.MidWindow);
        LangManager.DrawLabel(LangMsg.MidWindow, (int)rctWindow.x, (int)rctWindow.y);

        //アイコン(タップで次のアイコン)
        Rect rctIcon = new Rect(rctWindow.x + 60f, rctWindow.y + 80f, 100f, 100f);
        Texture2D texIcon = Resources.Load("profile/icon/" + CommonFunc.IconID[intIconIndex]) as Texture2D;
        if (GUI.Button(rctIcon, texIcon, GUIStyle.none))
        {
            // Wraps to the first icon after the last one: with 4 icons, index 3 goes to 0.
            intIconIndex = (intIconIndex + 1) % CommonFunc.IconID.Length;
        }

        //名前入力欄
        Rect rctName = new Rect(rctWindow.x + 60f, rctWindow.y + 200f, rctWindow.width - 120f, 60f);
        // The TextField caps the text at 10 characters. fncText then rejects the whole edit and
        // keeps the previous text if any character falls outside the allowed set.
        strUserName = fncText(GUI.TextField(rctName, strUserName, CON_USER_NAME_MAX, gsUserNameField), strUserName);

        int intTop = (int)(rctWindow.y + rctWindow.height) - 70 - LangManager.GetTextureHeight(LangMsg.OkButton);
        int intCenter = (int)(rctWindow.x + rctWindow.width / 2f);

        //OKボタン
        if (LangManager.DrawButton(LangMsg.OkButton, intCenter - 20 - LangManager.GetTextureWidth(LangMsg.OkButton), intTop))
        {
            if (!fncErrorCheck(strUserName))
            {
                comMsgBox.Show(strLng, CON_NAME_EMPTY_ERR);
            }
            else
            {
                // The name is trimmed before it is compared with the stored one. If neither the
                // icon nor the name differs, nothing is sent, and the completion check closes the
                // window on the next pass.
                strUserName = strUserName.Trim();
                bolEnableGUI = false;
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                //アイコンが変わっていればサーバーに送る
                if (CommonFunc.IconID[intIconIndex] != app.PlayerInfo.IconImage)
                {
                    bolIconAnswered = false;
                    app.ChangeUserIconResult = (bolResult, strErrorCode) => { bolChangeFailed |= !bolResult; bolIconAnswered = true; };
                    bolWaitIcon = app.ChangeUserIcon(CommonFunc.IconID[intIconIndex]);
                    bolChangeFailed |= !bolWaitIcon;
                }
                //名前が変わっていればWebで重複を確認する
                if (strUserName != app.PlayerInfo.UserName)
                {
                    userNameWWW = new UserNameWWW();
                    userNameWWW.ChangeUserName(strUserName);
                }
            }
        }

        //キャンセルボタン
        if (LangManager.DrawButton(LangMsg.CancelButton, intCenter + 20, intTop))
        {
            Close();
        }

        GUI.enabled = true;
    }

    // フィールドのテキスト検証(半角英数と一部の記号のみ)
    private string fncText(string strData, string strOld)
    {
        // Empty text is accepted so that the field can be cleared; fncErrorCheck then reports it
        // when OK is pressed.
        if (!string.IsNullOrEmpty(strData))
        {
            // The allowed characters are ASCII letters, digits, space, and @ _ . ' , -, with the
            // hyphen escaped so it is matched literally.
            Regex objAlphaPattern = new Regex("^[a-zA-Z0-9 @_.',\\-]+$");
            if (!objAlphaPattern.IsMatch(strData))
            {
                strData = strOld;
            }
        }
        return strData;
    }

    // 未入力判定
    private bool fncErrorCheck(string strData)
    {
        // A name made only of whitespace counts as empty.
        if (strData == null || strData.Trim().Length == 0)
        {
            return false;
        }
        return true;
    }
}
