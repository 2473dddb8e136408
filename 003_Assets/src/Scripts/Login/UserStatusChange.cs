using UnityEngine;
using System.Text.RegularExpressions;
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// ユーザー名変更ウィンドウ
/// 呼び出し元と同じGameObjectに付け、Showで開く。開いている間はIsEnableがtrue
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

    GUIStyle gsUserNameField;
    Texture2D texUserNameField;

    bool bolEnableGUI;

    /// <summary>
    /// ウィンドウ表示中か
    /// </summary>
    public bool IsEnable { get; private set; }

    // Awakeメソッド
    void Awake()
    {
        comMsgBox = GetComponent("MessageBox") as MessageBox;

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
        strLng = LangManager.GetCurrentLanguage().ToString();
        strUserName = Numer0nSystem.Numer0nApp.PlayerInfo.UserName ?? string.Empty;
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
                Numer0nSystem.Numer0nApp.PlayerInfo.UserName = strUserName;
                Close();
                return;
            }
            comMsgBox.Show(strLng, MessageBox.DUPLICATE_USERNAME_ERR);
        }

        if (!bolEnableGUI || comMsgBox.MessageBoxNum != 0)
        {
            GUI.enabled = false;
        }

        Rect rctWindow = LangManager.GetCenter(LangMsg.MidWindow);
        LangManager.DrawLabel(LangMsg.MidWindow, (int)rctWindow.x, (int)rctWindow.y);

        //名前入力欄
        Rect rctName = new Rect(rctWindow.x + 60f, rctWindow.y + 200f, rctWindow.width - 120f, 60f);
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
                strUserName = strUserName.Trim();
                bolEnableGUI = false;
                userNameWWW = new UserNameWWW();
                userNameWWW.ChangeUserName(strUserName);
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
        if (!string.IsNullOrEmpty(strData))
        {
            Regex objAlphaPattern = new Regex("^[a-zA-Z0-9 \\@\\-\\_\\.\\'\\,]+$");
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
        if (strData == null || strData.Trim().Length == 0)
        {
            return false;
        }
        return true;
    }
}
