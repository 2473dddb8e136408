/*
 * Drives the account-registration screen. OnGUI collects an ID and password, filters each
 * keystroke through fncText, validates them when the register button is pressed and asks the
 * shared login service to create the user. Start installs LoginResult as the login callback. On
 * success, LoginResult saves the typed credentials for auto-login and connects to the first app
 * server, wiring AppConnectResult and AppServerDisconnect. AppConnectResult clears all three
 * callbacks, records the tutorial bonus if it was requested and switches to the Tutorial scene.
 * bolEnableGUI is cleared while a request is pending, and each failure path sets it again so the
 * form becomes usable.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.Login;
using Numer0n.Core.App;

[System.Serializable]
public class @CreateUser : UnityEngine.MonoBehaviour
{
    public Effect EffectPrefab;
    private Effect comEffect;
    private SceneChanger comSceneChanger;
    private Numer0nSetting comNmSetting;
    private MessageBox comMsgBox;
    public AudioSource gAudio;
    private string strLng;
    /// <summary>
    /// Bound to the ID text field; it is copied into the settings only after a successful login and
    /// is set to null on destroy.
    /// </summary>
    private string strCreateUserId = "";
    private string strCreateUserPass = "";
    /// <summary>
    /// Reset to empty on every OnGUI pass, so creation requests always send an empty invitation ID.
    /// </summary>
    private string strCreateUserInvitationID = "";
    /// <summary>
    /// When false, OnGUI disables every control. It is cleared when a creation request is sent and
    /// set again by each failure callback.
    /// </summary>
    private bool bolEnableGUI;
    /// <summary>
    /// Set in Start when the tutorial is cleared but the bonus flag is not yet saved. It is passed
    /// to app.Connect and, after a successful connect, becomes the persisted TutorialCompleteBonus.
    /// </summary>
    private bool bolTutorialCompBonus;
    public GUIStyle TextStyle;
    public GUIStyle LabelStyle;
    /// <summary>
    /// Width and height of each label and input box; intWidth also centres the boxes, e.g.
    /// (ClientWidth - 550) / 2.
    /// </summary>
    private int intWidth = 550;
    private int intHeigth = 50;

    public virtual void Awake()
    {
        // Components are looked up by type name on the same GameObject, so SceneChanger,
        // Numer0nSetting and MessageBox must be attached next to this script.
        comSceneChanger = ((SceneChanger)((Component)this).GetComponent("SceneChanger"));
        comNmSetting = ((Numer0nSetting)((Component)this).GetComponent("Numer0nSetting"));
        comMsgBox = ((MessageBox)((Component)this).GetComponent("MessageBox"));
        comEffect = ((Effect)((Component)EffectPrefab).GetComponent("Effect"));
        bolEnableGUI = true;
    }

    public virtual void Start()
    {
        bool bolOn = true;
        strLng = LangManager.GetCurrentLanguage().ToName();

        gAudio.mute = !comNmSetting.EnableBGM;

        Numer0n.Core.Login.INumer0nLogin login = null;
        login = Numer0n.Core.Numer0nSystem.Numer0nLogin;
        // Installed before any button can be pressed, so results that the login service reports
        // during this screen arrive at LoginResult.
        login.LoginResult = new Numer0n.Core.Login.LoginResultDelegate(this.LoginResult);

        Effect.BattleStart.CameraRotate.StartEffect();

        //初回起動時にボーナス追加するかどうか
        if (!comNmSetting.TutorialCompleteBonus && CommonFunc.GetTutorialClearFlag() == bolOn)
        {
            bolTutorialCompBonus = true;
        }
    }

    /// <summary>
    /// A failure shows the returned error code and unlocks the form. A success must list at least
    /// one app server, and only the first entry is used.
    /// </summary>
    public virtual void LoginResult(bool bolResult, string strErrorCode)
    {
        if (!bolResult)
        {
            Debug.Log("Error : Code=" + strErrorCode);
            comMsgBox.Show(this.strLng, strErrorCode);
            bolEnableGUI = true;
        }
        else
        {
            LoginInfo login = null;
            login = Numer0n.Core.Numer0nSystem.Numer0nLogin.LoginInfo;

            if (login.AppServerInfo.Length == 0)
            {
                Debug.Log("Error : Server Num = 0");
                comMsgBox.Show(this.strLng, "0001");
                bolEnableGUI = true;
            }
            else
            {
                AppServerInfo appSrv = null;
                appSrv = login.AppServerInfo[0];

                string strID = null;
                strID = login.UserID;

                // The typed ID and password are stored for automatic Numer0n login only now, after
                // the service accepted them.
                comNmSetting.AutoLoginType = AutoLoginType.Numer0n;
                comNmSetting.Numer0nID = strCreateUserId;
                comNmSetting.Numer0nPassword = strCreateUserPass;
                comNmSetting.IsCreatePlayer = true;

                Numer0n.Core.App.INumer0nApp app = null;
                app = Numer0n.Core.Numer0nSystem.Numer0nApp;
                // The lambda drops the error code and forwards only the success flag, boxed as
                // object.
                app.ConnectResult = new Numer0n.Core.App.AppResultDelegate((bolConnect, strErrorCode) => this.AppConnectResult(bolConnect));
                app.ServerDisconnect = new Numer0n.Core.App.AppDisconnectDelegate(this.AppServerDisconnect);
                // The bonus flag goes along with the connect request; this screen passes no friend
                // list.
                app.Connect(strID, appSrv, bolTutorialCompBonus, null);
            }
        }
    }

    /// <summary>
    /// Uses object.Equals against true, so anything other than a boxed true, including null, takes
    /// the failure branch.
    /// </summary>
    public virtual void AppConnectResult(object bolConnectResult)
    {
        bool bolOn = true;
        if (object.Equals(bolConnectResult, true))
        {
            Numer0n.Core.Login.INumer0nLogin login = null;
            login = Numer0n.Core.Numer0nSystem.Numer0nLogin;
            // Clearing the callbacks keeps later login, connect or disconnect events from reaching
            // this component once the scene changes.
            login.LoginResult = null;

            Numer0n.Core.App.INumer0nApp app = null;
            app = Numer0n.Core.Numer0nSystem.Numer0nApp;
            app.ConnectResult = null;
            app.ServerDisconnect = null;

            //bolTutorialCompBonusが設定された状態でログインできたらバブル完了とする
            if (bolTutorialCompBonus == bolOn)
            {
                // Set only after a successful connect, so a failed attempt leaves the bonus
                // pending for the next try.
                comNmSetting.TutorialCompleteBonus = true;
            }

            comSceneChanger.Change("Tutorial");
        }
        else
        {
            comMsgBox.Show(this.strLng, "0001");
            bolEnableGUI = true;
        }
    }

    public virtual void AppServerDisconnect()
    {
        comMsgBox.Show(this.strLng, "0001");
        // A server disconnect at any point re-enables the form so the user can try again.
        bolEnableGUI = true;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        bool bolOn = true;
        GUI.matrix = CommonFunc.GetClientMatrix();
        // IME composition is turned off every frame while the form is shown.
        Input.imeCompositionMode = IMECompositionMode.Off;

        //Libraryが使用中のイベントを受け付けない
        if (!bolEnableGUI || comMsgBox.MessageBoxNum != 0) GUI.enabled = false;

        //タイトルを表示
        Rect rcTitle = MngStyle.GetCenter(StyleName.TitleLogin);
        rcTitle.y = CommonFunc.GetYFromPercent(5);
        MngStyle.DrawLabel(StyleName.TitleLogin, (int)rcTitle.x, (int)rcTitle.y);

        Rect rcState = MngStyle.GetCenter(StyleName.TextCreateUserInfo);
        rcState.y = CommonFunc.GetYFromPercent(20);
        MngStyle.DrawLabel(StyleName.TextCreateUserInfo, (int)rcState.x, (int)rcState.y);

        INumer0nLogin nl = null;

        string strOldID;
        string strOldPass;

        // The previous values are kept so that fncText can undo this frame's edit if it added a
        // disallowed character.
        strOldID = strCreateUserId;
        strOldPass = strCreateUserPass;

        int intBoxPosX = (CommonFunc.ClientWidth - intWidth) / 2;
        int intBoxPosY = CommonFunc.GetYFromPercent(30);

        GUI.Label(new Rect(intBoxPosX, intBoxPosY, intWidth, intHeigth), "ID mail.address", LabelStyle);
        // The text field accepts at most 50 characters.
        strCreateUserId = GUI.TextField(new Rect(intBoxPosX, intBoxPosY + 50, intWidth, intHeigth), strCreateUserId, 50, TextStyle);
        GUI.Label(new Rect(intBoxPosX, intBoxPosY + 110, intWidth, intHeigth), "PASSWORD", LabelStyle);
        strCreateUserPass = GUI.PasswordField(new Rect(intBoxPosX, intBoxPosY + 160, intWidth, intHeigth), strCreateUserPass, "*"[0], TextStyle);

        // The note frame is drawn at 60% alpha, and the colour is restored to opaque before the
        // note text so that only the frame is faded.
        GUI.color = new Color(1f, 1f, 1f, 0.6f);
        Rect rcNote = MngStyle.GetCenter(StyleName.FrameBase);
        rcNote.x = rcNote.x - 30;
        rcNote.y = intBoxPosY + 207;
        rcNote.width = rcNote.width + 60;
        MngStyle.DrawLabel(StyleName.FrameBase, (int)rcNote.x, (int)rcNote.y, (int)rcNote.width, 250);
        GUI.color = new Color(1f, 1f, 1f, 1f);
        MngStyle.DrawLabel(StyleName.TextCreateUserNote, intBoxPosX, intBoxPosY + 240);

        // Reverts to the pre-frame value when the new text fails the character filter.
        strCreateUserId = fncText(strCreateUserId, strOldID);
        strCreateUserPass = fncText(strCreateUserPass, strOldPass);
        strCreateUserInvitationID = string.Empty;

        //001:登録ボタン　002:戻るボタン
        int intPosY = CommonFunc.GetYFromPercent(80);
        int intCouX = CommonFunc.ClientWidth / 2;
        NmStyle nmStyle = null;
        nmStyle = MngStyle.GetStyle(StyleName.ButtonCreateUserA);

        // DrawButton returns true on the click frame. The checks run in order: both fields
        // non-empty, else 0002; password at most 10 characters, else 0017; network available, else
        // 0012.
        if (MngStyle.DrawButton(StyleName.ButtonCreateUserA, intCouX - nmStyle.Width - 20, intPosY) == bolOn)
        {
            if (!fncErrorCheck(strCreateUserId) || !fncErrorCheck(strCreateUserPass))
            {
                comMsgBox.Show(this.strLng, "0002");
            }
            else
            {
                if (!fncErrchkLength(strCreateUserPass))
                {
                    comMsgBox.Show(this.strLng, "0017");
                }
                else
                {
                    if (Numer0nSystem.Instance.EnableNetwork)
                    {
                        // The form stays locked until LoginResult or a connect callback reports
                        // back.
                        bolEnableGUI = false;
                        nl = Numer0n.Core.Numer0nSystem.Numer0nLogin;
                        nl.CreateNumer0nUser(strCreateUserId, strCreateUserPass, strCreateUserInvitationID, this.strLng);
                    }
                    else
                    {
                        comMsgBox.Show(this.strLng, "0012");
                    }
                }
            }
        }
        if (MngStyle.DrawButton(StyleName.ButtonCreateUserC, intCouX + 20, intPosY) == bolOn)
        {
            comSceneChanger.Change("Login");
        }
    }

    /// <summary>
    /// Accepts only text made up entirely of ASCII letters, digits, space, @, -, _, period,
    /// apostrophe and comma. Any other character rejects the whole new value in favour of strOld.
    /// Null or empty passes through, so a field can always be cleared. Example: typing "a#" after
    /// "a" returns "a".
    /// </summary>
    public virtual string fncText(string strData, string strOld)
    {
        if (!String.IsNullOrEmpty(strData))
        {
            Regex r = new Regex(@"^[a-zA-Z0-9 \@\-\_\.\'\,]+$");

            if (!r.IsMatch(strData)) strData = strOld;
        }

        return strData;
    }

    /// <summary>
    /// Same revert rule as fncText, but allows digits only, e.g. "12x" after "12" returns "12".
    /// </summary>
    public virtual string fncTextInv(string strData, string strOld)
    {
        if (!String.IsNullOrEmpty(strData))
        {
            Regex r = new Regex(@"^[0-9]+$");

            if (!r.IsMatch(strData)) strData = strOld;
        }

        return strData;
    }

    /// <summary>
    /// Returns false only for the empty string; a string of spaces counts as filled in.
    /// </summary>
    public virtual bool fncErrorCheck(string strData)
    {
        bool bolResult = true;

        if (strData == string.Empty) bolResult = false;

        return bolResult;
    }

    /// <summary>
    /// Lengths up to 10 pass, so "abcdefghij" is accepted and "abcdefghijk" (11) is rejected;
    /// expects a non-null string.
    /// </summary>
    public virtual bool fncErrchkLength(string strData)
    {
        bool bolResult = true;

        if (strData.Length > 10) bolResult = false;

        return bolResult;
    }

    public virtual void OnDestroy()
    {
        fnClearMemory();
    }

    /// <summary>
    /// Drops the typed credentials and asks Unity to unload assets that are no longer referenced.
    /// </summary>
    public virtual void fnClearMemory()
    {
        strCreateUserId = null;
        strCreateUserPass = null;
        strCreateUserInvitationID = null;
        Resources.UnloadUnusedAssets();
    }

    public virtual void OnApplicationQuit()
    {
        INumer0nApp app = Numer0n.Core.Numer0nSystem.Numer0nApp;
        // Disconnects from the app server when the application quits.
        app.Disconnect();
    }
}
