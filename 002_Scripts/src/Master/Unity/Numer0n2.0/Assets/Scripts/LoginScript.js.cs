/*
 * Runs the login screen, offering Facebook login and Numer0n login with cached or freshly created
 * credentials, and then connects to an app server. The Facebook path is a small state machine held
 * in facebookProc: each FacebookResult call handles one response and sends the next request,
 * ending in LoginFacebookUser. Both paths arrive at LoginResult, which saves auto-login settings
 * according to loginMode and connects to the first app server with any collected friend list.
 * AppConnectResult then either opens the user-status dialog or goes to MainMenu. bolEnableGUI
 * locks the screen while a request is pending, and OnGUI polls bolUserStatusChange to leave once
 * that dialog closes.
 */
using System;
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.Login;
using Numer0n.Core.App;

[System.Serializable]
public class LoginScript : Numer0nFacebookBehaviour
{
    private string strLng;
    public AudioSource gAudio;
    private SceneChanger comSceneChanger;
    private Numer0nSetting comNmSetting;
    private MessageBox comMsgBox;
    private UserStatusChange comUserStatusChange;
    public Effect EffectPrefab;
    private Effect comEffect;
    private object bolFacebookLogin;
    private bool bolEnableGUI;
    public GUIStyle TextStyle;
    /// <summary>
    /// True when the Numer0n button logs in with empty credentials because nothing is cached; false
    /// for cached or Facebook logins.
    /// </summary>
    private bool bolCreateUser;
    private bool bolTutorialCompBonus;
    /// <summary>
    /// Set when AppConnectResult opens the user-status dialog; OnGUI watches it and moves to
    /// MainMenu once the dialog reports it is no longer enabled.
    /// </summary>
    private bool bolUserStatusChange;
    private string strUserName;
    private GUIStyle gsUserNameField;
    private Texture2D texUserNameField;
    private Rect rcUserName;
    /// <summary>
    /// Read at construction, so Numer0nSystem.Numer0nApp must already exist when this component is
    /// created.
    /// </summary>
    private Numer0n.Core.App.INumer0nApp app = Numer0n.Core.Numer0nSystem.Numer0nApp;

    /// <summary>
    /// Friend IDs from the Facebook friends request. The list is null for Numer0n logins or after a
    /// failed request; it is passed to app.Connect and then cleared.
    /// </summary>
    private string[] strFacebookFriends;
    /// <summary>
    /// Set by whichever login button was pressed; LoginResult uses it to decide what to cache for
    /// auto-login.
    /// </summary>
    private LoginScript.LoginMode loginMode;
    /// <summary>
    /// The Facebook request now awaiting a response; FacebookResult uses it to interpret the raw
    /// result string.
    /// </summary>
    private LoginScript.FacebookProc facebookProc;
    private FacebookUserInfo facebookUserInfo;
    /// <summary>
    /// Holds debug-only input for seeding the cached credentials.
    /// </summary>
    private string strTestUserID = String.Empty;

    public virtual void Awake()
    {
        comSceneChanger = ((SceneChanger)((Component)this).GetComponent("SceneChanger"));
        comNmSetting = ((Numer0nSetting)((Component)this).GetComponent("Numer0nSetting"));
        comMsgBox = ((MessageBox)((Component)this).GetComponent("MessageBox"));
        comUserStatusChange = ((UserStatusChange)((Component)this).GetComponent("UserStatusChange"));
        comEffect = ((Effect)((Component)EffectPrefab).GetComponent("Effect"));

        // A 1x1 white texture becomes the background of the user-name field style; Apply commits
        // the pixel before it is used.
        this.texUserNameField = new Texture2D(1, 1);
        this.texUserNameField.SetPixel(0, 0, Color.white);
        this.texUserNameField.Apply(true);

        this.gsUserNameField = FontStyleManager.Create(FontType.浜瀬すみれ, Color.black, TextAnchor.MiddleLeft, TextClipping.Clip);
        this.gsUserNameField.normal.background = this.texUserNameField;

        // Loads the current player name from the app when the screen is created.
        strUserName = app.PlayerInfo.UserName;
        bolEnableGUI = true;
    }

    public virtual void Start()
    {
        // Start with no friend list, so a stale one is never sent.
        strFacebookFriends = null;
        strLng = LangManager.GetCurrentLanguage().ToName();

        gAudio.mute = !comNmSetting.EnableBGM;
        Effect.BattleStart.CameraRotate.StartEffect();

        //ユーザステータス変化フラグを落としておく
        bolUserStatusChange = false;

        //初回起動時にボーナス追加するかどうか
        bool bolOn = true;
        // Same rule as the registration screen: ask for the bonus only if the tutorial is cleared
        // and the bonus has not yet been recorded.
        if (!comNmSetting.TutorialCompleteBonus && CommonFunc.GetTutorialClearFlag() == bolOn)
        {
            bolTutorialCompBonus = true;
        }
    }

    /// <summary>
    /// Each Facebook response comes back here. Login success requests user info; cancel just
    /// unlocks the form; failure shows an error. User info success requests friends; null user info
    /// shows an error. The friends step always continues to the Numer0n Facebook login.
    /// </summary>
    public virtual void FacebookResult(System.String strResult)
    {
        Debug.Log("FacebookResult : " + this.facebookProc + " " + strResult);
        Numer0nFacebook fb = Numer0nFacebook.GetInstance();
        switch (facebookProc)
        {
            case LoginScript.FacebookProc.Login:
                Numer0nFacebook.LoginResult loginResult = fb.AnalyzeLoginResult(strResult);
                switch (loginResult)
                {
                    case Numer0nFacebook.LoginResult.Success:
                        facebookProc = LoginScript.FacebookProc.UserInfo;
                        // Cleared so that a failed user-info step can never reuse the profile from
                        // an earlier attempt.
                        facebookUserInfo = null;
                        fb.RequestUserInfo();
                        break;
                    case Numer0nFacebook.LoginResult.Cancel:
                        bolEnableGUI = true;
                        break;
                    case Numer0nFacebook.LoginResult.Failure:
                        Debug.Log("Facebook Login Error");
                        comMsgBox.Show(strLng, "0001");
                        bolEnableGUI = true;
                        break;
                }
                break;
            case LoginScript.FacebookProc.UserInfo:
                facebookUserInfo = fb.AnalyzeFacebookUserInfo(strResult);
                if (facebookUserInfo != null)
                {
                    facebookProc = LoginScript.FacebookProc.FriendInfo;
                    fb.RequestFriends();
                }
                else
                {
                    Debug.Log("Facebook UserInfo Request Error");
                    comMsgBox.Show(strLng, "0001");
                    bolEnableGUI = true;
                }
                break;
            case LoginScript.FacebookProc.FriendInfo:
                // A failed friend request is only logged; login goes ahead with a null friend
                // list.
                strFacebookFriends = fb.AnalyzeFriends(strResult);
                if (strFacebookFriends == null)
                {
                    Debug.Log("Facebook FriendList Request Error");
                }
                INumer0nLogin login = Numer0nSystem.Numer0nLogin;
                // Depends on facebookUserInfo being set by the UserInfo step, which is the only
                // way to reach this state.
                Debug.Log(string.Format("ID:{0} Name:{1}", facebookUserInfo.ID, facebookUserInfo.Name));
                login.LoginFacebookUser(facebookUserInfo.ID, facebookUserInfo.Name, strLng);
                break;
        }
    }

    /// <summary>
    /// Login-service callback for both paths. Failures unlock the form with the returned code, and
    /// a login with zero app servers is treated as an error.
    /// </summary>
    public virtual void LoginResult(bool bolResult, System.String strErrorCode)
    {
        if (!bolResult)
        {
            Debug.Log("Error : Code=" + strErrorCode);
            comMsgBox.Show(strLng, strErrorCode);
            bolEnableGUI = true;
        }
        else
        {
            Numer0n.Core.Login.LoginInfo login = null;
            login = Numer0n.Core.Numer0nSystem.Numer0nLogin.LoginInfo;

            if (login.AppServerInfo.Length == 0)
            {
                Debug.Log("Error : Server Num = 0");
                comMsgBox.Show(strLng, "0001");
                bolEnableGUI = true;
            }
            else
            {
                Numer0n.Core.Login.AppServerInfo appSrv = null;
                appSrv = login.AppServerInfo[0];

                String strID = null;
                strID = login.UserID;

                // In Numer0n mode, the UserID returned by the service is cached as both the ID and
                // the password for the next automatic login. In Facebook mode only the login type
                // is stored.
                switch (loginMode)
                {
                    case LoginScript.LoginMode.Numer0n:
                        comNmSetting.AutoLoginType = AutoLoginType.Numer0n;
                        comNmSetting.Numer0nID = strID;
                        comNmSetting.Numer0nPassword = strID;
                        break;
                    case LoginScript.LoginMode.Facebook:
                        comNmSetting.AutoLoginType = AutoLoginType.Facebook;
                        break;
                }

                INumer0nApp app = null;
                app = Numer0n.Core.Numer0nSystem.Numer0nApp;
                // Forwards only the connect flag to AppConnectResult.
                app.ConnectResult = new Numer0n.Core.App.AppResultDelegate(bolConnect => this.AppConnectResult(bolConnect));
                app.ServerDisconnect = new Numer0n.Core.App.AppDisconnectDelegate(this.AppServerDisconnect);
                app.Connect(strID, appSrv, bolTutorialCompBonus, strFacebookFriends);
                // Cleared after the hand-over so a later login does not send this list again.
                strFacebookFriends = null;
            }
        }
    }

    /// <summary>
    /// A boxed true counts as success; anything else shows an error and unlocks the form. On
    /// success the callbacks are detached before the scene can change.
    /// </summary>
    public virtual void AppConnectResult(object bolConnectResult)
    {
        bool bolOn = true;
        if (object.Equals(bolConnectResult, true))
        {
            INumer0nLogin login = null;
            login = Numer0n.Core.Numer0nSystem.Numer0nLogin;
            login.LoginResult = null;

            INumer0nApp app = null;
            app = Numer0n.Core.Numer0nSystem.Numer0nApp;
            app.ConnectResult = null;
            app.ServerDisconnect = null;

            //bolTutorialCompBonusが設定された状態でログインできたらバブル完了とする
            if (bolTutorialCompBonus == bolOn)
            {
                comNmSetting.TutorialCompleteBonus = true;
            }

            // A login user whose name is exactly "Guest", or a registered user whose name is
            // exactly "User", gets the UserStatusChange dialog instead of going straight to
            // MainMenu.
            var pInfo = app.PlayerInfo;

            //プレイヤー種別
            if (((pInfo.PlayerKind == PlayerKind.ログインユーザ
                && String.Equals(pInfo.UserName, "Guest")))
                || (pInfo.PlayerKind == PlayerKind.本登録ユーザ
                && String.Equals(pInfo.UserName, "User")))
            {
                comUserStatusChange.Show();
                bolUserStatusChange = true;
            }
            else
                comSceneChanger.Change("MainMenu");
        }
        else
        {
            comMsgBox.Show(strLng, "0001");
            bolEnableGUI = true;
        }
    }

    public virtual void AppServerDisconnect()
    {
        comMsgBox.Show(strLng, "0001");
        bolEnableGUI = true;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        bool bolOn = true;
        GUI.matrix = CommonFunc.GetClientMatrix();

        //ユーザステータス変更状態の判定
        if (bolUserStatusChange == bolOn)
        {
            // The scene changes once the dialog closes; the flag is dropped so the change is
            // requested only once.
            if (!comUserStatusChange.IsEnable)
            {
                comSceneChanger.Change("MainMenu");
                bolUserStatusChange = false;
            }
        }

        Input.imeCompositionMode = IMECompositionMode.Off;

        //Libraryが使用中のイベントを受け付けない
        if (!bolEnableGUI || comMsgBox.MessageBoxNum != 0) GUI.enabled = false;
        INumer0nLogin login = null;

        //タイトルを表示
        Rect rcTitle = MngStyle.GetCenter(StyleName.TitleLogin);
        rcTitle.y = CommonFunc.GetYFromPercent(5);
        MngStyle.DrawLabel(StyleName.TitleLogin, (int)rcTitle.x, (int)rcTitle.y);

        //Facebookログインのボタン
        Rect rcFbBtn = MngStyle.GetCenter(StyleName.ButtonLoginFconnect);
        rcFbBtn.y = CommonFunc.GetYFromPercent(20);
        // The component registers itself with the Facebook wrapper so that responses arrive at
        // FacebookResult. LoginResult is installed now because the final step, LoginFacebookUser,
        // reports through it.
        if (MngStyle.DrawButton(StyleName.ButtonLoginFconnect, (int)rcFbBtn.x, (int)rcFbBtn.y) == bolOn)
        {
            if (Numer0nSystem.Instance.EnableNetwork)
            {
                strFacebookFriends = null;
                Numer0nFacebook fb = Numer0nFacebook.GetInstance();
                loginMode = LoginScript.LoginMode.Facebook;
                facebookProc = LoginScript.FacebookProc.Login;
                fb.SetFacebookBehaviour(this);
                fb.Login();

                login = Numer0n.Core.Numer0nSystem.Numer0nLogin;
                login.LoginResult = new Numer0n.Core.Login.LoginResultDelegate(this.LoginResult);
                bolEnableGUI = false;
                bolCreateUser = false;
                bolFacebookLogin = true;
            }
            else
            {
                comMsgBox.Show(strLng, "0012");
            }
        };

        //ゲストログインのボタン
        Rect rcUserBtn = MngStyle.GetCenter(StyleName.ButtonLoginNconnect);
        rcUserBtn.y = CommonFunc.GetYFromPercent(30);
        // Numer0n login: unlocks only through LoginResult or the connect callbacks.
        if (MngStyle.DrawButton(StyleName.ButtonLoginNconnect, (int)rcUserBtn.x, (int)rcUserBtn.y) == bolOn)
        {
            if (Numer0nSystem.Instance.EnableNetwork)
            {
                bolEnableGUI = false;
                strFacebookFriends = null;

                // Cached credentials are used only when both the ID and the password are
                // non-empty. Otherwise empty credentials are sent, and LoginResult later caches
                // the returned UserID.
                if (!String.IsNullOrEmpty(comNmSetting.Numer0nID) && !String.IsNullOrEmpty(comNmSetting.Numer0nPassword))
                {
                    //既にユーザ登録されているならキャッシュからログイン
                    bolCreateUser = false;
                    loginMode = LoginScript.LoginMode.Numer0n;
                    login = Numer0n.Core.Numer0nSystem.Numer0nLogin;
                    login.LoginResult = new Numer0n.Core.Login.LoginResultDelegate(this.LoginResult);
                    login.LoginNumer0nUser(comNmSetting.Numer0nID, comNmSetting.Numer0nPassword, strLng);
                }
                else
                {
                    //定義されていないならユーザ作成
                    bolCreateUser = true;
                    loginMode = LoginScript.LoginMode.Numer0n;
                    login = Numer0n.Core.Numer0nSystem.Numer0nLogin;
                    login.LoginResult = new Numer0n.Core.Login.LoginResultDelegate(this.LoginResult);
                    login.LoginNumer0nUser(String.Empty, String.Empty, strLng);
                }
            }
            else
            {
                comMsgBox.Show(strLng, "0012");
            }
        }

        // Development builds only: a tester can type a user ID and store it as both the cached ID
        // and password, so the next Numer0n login uses that account.
        if (Debug.isDebugBuild == true)
        {
            GUI.Label(new Rect(10, 500, 100, 20), "UserID");
            strTestUserID = GUI.TextField(new Rect(120, 500, 100, 20), strTestUserID);
            if (GUI.Button(new Rect(230, 500, 50, 20), "Cache") == bolOn)
            {
                comNmSetting.Numer0nID = strTestUserID;
                comNmSetting.Numer0nPassword = strTestUserID;
            }
        }

        //戻るボタン
        Rect rcBackBtn = MngStyle.GetCenter(StyleName.ButtonLoginBack);
        // The back button is placed 50 units above the bottom of the client area.
        rcBackBtn.y = CommonFunc.ClientHeight - 50 - rcBackBtn.height;
        if (MngStyle.DrawButton(StyleName.ButtonLoginBack, (int)rcBackBtn.x, (int)rcBackBtn.y) == bolOn)
        {
            comSceneChanger.Change("MainMenu");
        }

        //サービスのバージョン表記を画面下部に
        Rect rcVersion = MngStyle.GetCenter(StyleName.TextLoginVersion);
        // The version label sits 40 units above the back button.
        rcVersion.y = rcBackBtn.y - rcVersion.height - 40;
        MngStyle.DrawLabel(StyleName.TextLoginVersion, (int)rcVersion.x, (int)rcVersion.y);
    }

    /// <summary>
    /// Same character filter as on the registration screen: reverts to strOld when any character
    /// falls outside letters, digits, space and @ - _ . ' ,
    /// </summary>
    public virtual System.String fncText(System.String strData, System.String strOld)
    {
        if (!System.String.IsNullOrEmpty(strData))
        {
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9 \@\-\_\.\'\,]+$");

            if (!r.IsMatch(strData)) strData = strOld;
        }

        return strData;
    }

    public virtual bool fncErrorCheck(System.String strData)
    {
        // True for any non-null string; Trim never returns null, so empty or blank text also
        // passes.
        return (strData != null && strData.Trim() != null);
    }

    public virtual bool fncErrchkLength(System.String strData)
    {
        bool bolResult = true;

        // A length of 10 passes and 11 fails; expects a non-null string.
        if (strData.Length > 10) bolResult = false;

        return bolResult;
    }

    public virtual void OnDestroy()
    {
        fnClearMemory();
    }

    /// <summary>
    /// Releases the language resources, resets the Facebook flag and unloads unreferenced assets.
    /// </summary>
    public virtual void fnClearMemory()
    {
        LangManager.ReleaseAll();
        this.bolFacebookLogin = null;
        Resources.UnloadUnusedAssets();
    }

    public virtual void OnApplicationQuit()
    {
        INumer0nApp app = Numer0n.Core.Numer0nSystem.Numer0nApp;
        app.Disconnect();
    }

    /// <summary>
    /// The login path picked by the last button pressed.
    /// </summary>
    [System.Serializable]
    private enum LoginMode
    {
        Numer0n,
        Facebook,
    }

    /// <summary>
    /// The Facebook steps in the order they run; facebookProc advances through them as each
    /// response arrives.
    /// </summary>
    [System.Serializable]
    private enum FacebookProc
    {
        Login,
        UserInfo,
        FriendInfo,
    }
}
