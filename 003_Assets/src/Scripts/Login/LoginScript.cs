/*
 * Runs the login screen. OnGUI draws a title and two login buttons. One starts a Facebook login, a
 * chain of login, user-info and friends requests advanced by FacebookResult. The other starts a
 * Numer0n account login. LoginResult then connects to the first app server returned. After a
 * successful connect, OnGUI polls flags that callbacks and a coroutine set. In order, it runs a
 * quest completion sync, replays cached offline practice battles, and finally changes to the
 * MainMenu scene. bolEnableGUI is cleared while a request is pending and set again on the failure
 * paths so the buttons work again.
 */
using UnityEngine;
using System.Collections;
using Numer0n.Core.Login;
using Numer0n.Core.App;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using Numer0n.Core;
using System;

public class LoginScript : Numer0nFacebookBehaviour
{
    public AudioSource gAudio;

    /// <summary>
    /// Holds the debug-build text field value; the Cache button copies it into the saved Numer0n ID
    /// and password.
    /// </summary>
    string strTestUserID = string.Empty;

    /// <summary>
    /// Records which Facebook request is outstanding, so FacebookResult knows how to parse the next
    /// reply it receives.
    /// </summary>
    enum FacebookProc
    {
        Login,
        UserInfo,
        FriendInfo
    }

    /// <summary>
    /// Chosen by the button pressed; LoginResult reads it to decide which auto-login settings to
    /// save.
    /// </summary>
    enum LoginMode
    {
        Numer0n,
        Facebook
    }

    private string strLng;

    SceneChanger comSceneChanger;
    Numer0nSetting comNmSetting;
    MessageBox comMsgBox;
    UserStatusChange comUserStatusChange;
    public Effect EffectPrefab;
    Effect comEffect;
    /// <summary>
    /// Set to true when the Facebook button starts a login and reset to null in fnClearMemory.
    /// </summary>
    bool? bolFacebookLogin = null;
    /// <summary>
    /// False while a login or connect request is pending; OnGUI greys out every control below the
    /// disable check while it is false.
    /// </summary>
    bool bolEnableGUI;

    public GUIStyle TextStyle;

    /// <summary>
    /// True when no saved ID and password exist, so the login call is made with empty credentials.
    /// </summary>
    bool bolCreateUser;

    //チュートリアルクリア特典を有効にするかどうかのフラグ
    bool bolTutorialCompBonus;

    //ユーザー状態リセットフラグ
    bool bolUserStatusChange;

    //入力された名前
    string strUserName;

    GUIStyle gsUserNameField;
    Texture2D texUserNameField;
    Rect rcUserName;

    //Facebookフレンドのstring配列
    string[] strFacebookFriends = null;

    //クエストレベル
    int questLevel;

    LoginMode loginMode;
    FacebookProc facebookProc;

    FacebookUserInfo facebookUserInfo;

    /// <summary>
    /// Captured once when the component is created, before Awake runs.
    /// </summary>
    private INumer0nApp app = Numer0nSystem.Numer0nApp;
    private QustCompleteCheckWWW qustCompleteCheckWWW;
    /// <summary>
    /// Set by AppConnectResult on success and consumed by OnGUI on the next frame to start
    /// QuestCompleteSync exactly once.
    /// </summary>
    private bool bolUserNameChanged;
    /// <summary>
    /// Keeps SyncPracticedBattle from being started more than once, because OnGUI runs many times
    /// per frame.
    /// </summary>
    private bool bolOfflineSynched;
    /// <summary>
    /// True while waiting for PlayCycleCompleteResult after AppPlayCycleComplete has been called.
    /// </summary>
    private bool bolQuestSyncRunning;
    /// <summary>
    /// True while the web quest-complete check is pending; OnGUI polls IsDone until it finishes.
    /// </summary>
    private bool bolQuestCompCheckRunning;
    /// <summary>
    /// Gate for the offline practice sync and the final scene change; set either by the play-cycle
    /// callback or by a successful web check.
    /// </summary>
    private bool bolQuestProcessed;
    /// <summary>
    /// Captured on the web-check failure path and relayed to the Quest scene when the running quest
    /// level is 0.
    /// </summary>
    private PlayerInfo questPlayerInfo;
    /// <summary>
    /// Set only when the play-cycle call reports success; OnGUI then resets the stored quest
    /// parameters.
    /// </summary>
    private bool bolPlayCycleCompleteSuccess;
    /// <summary>
    /// Set by SyncPracticedBattle when it finishes, whether it timed out or not; OnGUI then leaves
    /// for MainMenu.
    /// </summary>
    private bool bolPracticedDataSynced;

    // Awakeメソッド
    public void Awake()
    {
        //各種スクリプトのセットアップ
        comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
        comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
        comMsgBox = GetComponent("MessageBox") as MessageBox;
        comUserStatusChange = GetComponent("UserStatusChange") as UserStatusChange;
        // Taken from the prefab asset rather than from this GameObject.
        comEffect = (EffectPrefab.GetComponent("Effect") as Effect);

        //テクスチャ生成
        texUserNameField = new Texture2D(1, 1);
        texUserNameField.SetPixel(0, 0, Color.white);
        texUserNameField.Apply();

        //GUIStyle設定したりとか
        gsUserNameField = FontStyleManager.Create(FontType.Normal, Color.black, TextAnchor.MiddleLeft, TextClipping.Clip);
        gsUserNameField.normal.background = texUserNameField;

        //その他の初期化
        strUserName = app.PlayerInfo.UserName;

        //現在はログインボタンタップできるようにしてある
        bolEnableGUI = true;
        bolUserNameChanged = false;
        bolOfflineSynched = false;
        qustCompleteCheckWWW = new QustCompleteCheckWWW();
    }

    // Startメソッド
    public void Start()
    {
        // strLng is the current language name; it is passed to every MessageBox.Show and login
        // call on this screen.
        strFacebookFriends = null;
        strLng = LangManager.GetCurrentLanguage().ToName();

        //BGMのステート更新
        gAudio.audio.mute = !comNmSetting.EnableBGM;

        //カメラ回りの処理はここで一通り行う
        Effect.BattleStart.CameraRotate.StartEffect();

        //ユーザー状態リセットフラグ(false固定)
        bolUserStatusChange = false;

        //チュートリアルクリア特典フラグON
        if (!comNmSetting.TutorialCompleteBonus && CommonFunc.GetTutorialClearFlag())
        {
            // The tutorial bonus is claimed only when it has not been recorded yet and the
            // tutorial is cleared. The flag goes to Connect, and the setting is saved as true once
            // the connect succeeds.
            bolTutorialCompBonus = true;
        }

        // The ad is shown only on iPhone, only outside play-cycle mode, and only when at least one
        // ad ID exists; the first ID is used.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode && Numer0nSystem.GetiMobileAdID.Count > 0)
            {
                Debug.Log("show ad called " + "with id = " + Numer0nSystem.GetiMobileAdID[0]);
                Numer0nSystem.ShowiMobileAd(Numer0nSystem.GetiMobileAdID[0]);
            }
        }

        //フラグ初期化
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        // Clears the mode flags so the new session starts in plain online mode.
        app.OnlineCPUProxyMode = false;
        app.Numer0nQuestMode = false;
        app.Numer0nModeOffline = false;

    }

    /// <summary>
    /// Receives every Facebook reply. Login success requests user info, user info requests friends,
    /// and friends triggers the server login. A cancel re-enables the buttons without a message,
    /// and an error shows message 0001.
    /// </summary>
    public override void FacebookResult(string strResult)
    {
        Debug.Log("FacebookResult : " + facebookProc + " " + strResult);
        Numer0nFacebook facebook = Numer0nFacebook.GetInstance();
        switch (facebookProc)
        {
            case FacebookProc.Login:
                Numer0nFacebook.LoginResult loginResult = facebook.AnalyzeLoginResult(strResult);
                switch (loginResult)
                {
                    case Numer0nFacebook.LoginResult.Success:
                        facebookProc = FacebookProc.UserInfo;
                        // Cleared so that a failed user-info parse leaves null rather than data
                        // from an earlier attempt.
                        facebookUserInfo = null;
                        facebook.RequestUserInfo();
                        break;
                    case Numer0nFacebook.LoginResult.Canceled:
                        bolEnableGUI = true;
                        break;
                    case Numer0nFacebook.LoginResult.Error:
                        Debug.Log("Facebook Login Error");
                        comMsgBox.Show(strLng, "0001");
                        bolEnableGUI = true;
                        break;
                }
                break;
            case FacebookProc.UserInfo:
                facebookUserInfo = facebook.AnalyzeFacebookUserInfo(strResult);
                if (facebookUserInfo != null)
                {
                    facebookProc = FacebookProc.FriendInfo;
                    facebook.RequestFriends();
                }
                else
                {
                    Debug.Log("Facebook UserInfo Request Error");
                    comMsgBox.Show(strLng, "0001");
                    bolEnableGUI = true;
                }
                break;
            case FacebookProc.FriendInfo:
                // A failed friend list is only logged; the server login still proceeds, and the
                // null list is passed on to Connect.
                strFacebookFriends = facebook.AnalyzeFriends(strResult);
                if (strFacebookFriends == null)
                {
                    Debug.Log("Facebook FriendList Request Error");
                }

                INumer0nLogin login = Numer0nSystem.Numer0nLogin;
                Debug.Log(string.Format("ID:{0} Name:{1}", facebookUserInfo.ID, facebookUserInfo.Name));
                // The reply arrives through the LoginResult delegate that was set when the
                // Facebook button was pressed.
                login.LoginFacebookUser(facebookUserInfo.ID, facebookUserInfo.Name, strLng);

                break;
        }
    }

    /// <summary>
    /// Shared completion handler for both login modes. On failure it shows the server's error code.
    /// On success it saves auto-login data and connects to the first app server listed.
    /// </summary>
    private void LoginResult(bool bolResult, string strErrorCode)
    {
        if (!bolResult)
        {
            //エラーメッセージ表示
            Debug.Log("Error : Code=" + strErrorCode);
            comMsgBox.Show(strLng, strErrorCode);
            bolEnableGUI = true;
            return;
        }

        LoginInfo loginInfo = Numer0nSystem.Numer0nLogin.LoginInfo;
        // A successful login that lists no servers is treated as an error, because index 0 is read
        // below.
        if (loginInfo.AppServerInfo.Length == 0)
        {
            //サーバー0件は異常
            Debug.Log("Error : Server Num = 0");
            comMsgBox.Show(strLng, "0001");
            bolEnableGUI = true;
            return;
        }

        AppServerInfo serverInfo = loginInfo.AppServerInfo[0];
        string userID = loginInfo.UserID;

        //IDをキャッシュ
        if (loginMode == LoginMode.Facebook)
        {
            // A Facebook login saves only the login type. A Numer0n login stores the user ID as
            // both the ID and the password, so the next NUMER0N press logs in with them.
            comNmSetting.AutoLoginType = AutoLoginType.FacebookLogin;
        }
        else
        {
            comNmSetting.AutoLoginType = AutoLoginType.Numer0nUserLogin;
            comNmSetting.Numer0nID = userID;
            comNmSetting.Numer0nPassword = userID;
        }

		var app         = Numer0nSystem.Numer0nApp;
		// The handlers are attached before Connect so the connect reply and any disconnect reach
		// this screen.
		app.ConnectResult    = AppConnectResult;
		app.ServerDisconnect = AppServerDisconnect;
		
		Debug.Log("srv = " + serverInfo.ServerID);
		app.Connect( userID, serverInfo, bolTutorialCompBonus, strFacebookFriends );
		// The friend list is cleared once it has been handed to Connect, so a later login cannot
		// reuse it.
		strFacebookFriends = null;
	}
	

	/// <summary>
	/// On success it detaches the login and app delegates so later events no longer reach this
	/// screen. It then raises bolUserNameChanged so OnGUI starts the quest sync. On failure it
	/// shows 0001 and re-enables the buttons.
	/// </summary>
	private void AppConnectResult(bool bolConnectResult, string strErrorCode)
	{
		if(bolConnectResult)
		{
			//接続成功
			//設定していたデリゲートを解除
			INumer0nLogin login			= Numer0nSystem.Numer0nLogin;
			login.LoginResult      		= null;
			
			var app						= Numer0nSystem.Numer0nApp;
            app.ConnectResult    		= null;
			app.ServerDisconnect 		= null;

            //チュートリアルクリアボーナス獲得済みフラグ
            if (bolTutorialCompBonus)
            {
                comNmSetting.TutorialCompleteBonus = true;
            }
            // Only a flag is set here; the actual work is done on the next OnGUI pass.
            bolUserNameChanged = true;
		}
		else
		{
			//接続失敗
			comMsgBox.Show(strLng, "0001");
			bolEnableGUI = true;			
		}
	}

	/// <summary>
	/// Handles a drop while this screen's handlers are attached; AppConnectResult detaches it after
	/// a successful connect.
	/// </summary>
	private void AppServerDisconnect()
	{
		comMsgBox.Show(strLng, "0001");
		bolEnableGUI = true;
	}	

    void Update()
    {
    }

    void OnGUI()
    {
        // Scales all GUI drawing to the client resolution used by the layout helpers.
        GUI.matrix = CommonFunc.GetClientMatrix();
        // The blocks below form a polling state machine: quest sync, then its result, then the web
        // check, then the offline sync, then the scene change. Each one is triggered by flags set
        // in earlier frames or callbacks.
        if (bolUserNameChanged)
        {
            bolUserNameChanged = false;
            QuestCompleteSync();
        }

        // Waits for PlayCycleCompleteResult; only a successful result resets the stored quest
        // data.
        if (bolQuestSyncRunning && bolQuestProcessed)
        {
            bolQuestSyncRunning = false;
            if (bolPlayCycleCompleteSuccess)
            {
                ResetQuestParam();
            }
        }

        // On web-check failure it falls back to local quest settings, disconnects, and jumps
        // straight to a quest-related scene instead of MainMenu.
        if (bolQuestCompCheckRunning && qustCompleteCheckWWW.IsDone)
        {
            bolQuestCompCheckRunning = false;
            if (qustCompleteCheckWWW.Success)
            {
                bolQuestProcessed = true;
            }
            else
            {
                SetNumer0nQuestStatus();
                Numer0nSystem.Numer0nApp.Disconnect();
                QuestSeceneChange();
            }
        }

        // Starts the practice-battle replay only after quest processing is done.
        if (bolQuestProcessed && !bolOfflineSynched)
        {
            bolOfflineSynched = true;
            StartCoroutine(SyncPracticedBattle());
        }

        // Clearing bolPracticedDataSynced makes the MainMenu change happen only once, even though
        // OnGUI keeps running.
        if (bolQuestProcessed && bolOfflineSynched && bolPracticedDataSynced)
        {
            HideiMobileAd();
            bolPracticedDataSynced = false;
            comSceneChanger.Change("MainMenu", true, false);
        }

        Input.imeCompositionMode = IMECompositionMode.Off;

        // Disables all controls drawn after this point while a request is pending or any message
        // box is open.
        if (!bolEnableGUI
            || comMsgBox.MessageBoxNum != 0)
        {
            GUI.enabled = false;
        }

        Rect rect;
        INumer0nLogin login;

        //ゲーム名
        rect = LangManager.GetCenter(LangMsg.ScLoginGameTitle);
        rect.y = CommonFunc.GetYFromPercent(5f);
        LangManager.DrawLabel(LangMsg.ScLoginGameTitle, (int)rect.x, (int)rect.y);

        rect = LangManager.GetCenter(LangMsg.ScLoginFacebook);
        rect.y = CommonFunc.GetYFromPercent(20f);
        if (LangManager.DrawButton(LangMsg.ScLoginFacebook, (int)rect.x, (int)rect.y))
        {
            // Without a network, message 0012 is shown and no login is attempted.
            if (Numer0nSystem.Instance.EnableNetwork)
            {
                strFacebookFriends = null;
                Numer0nFacebook facebook = Numer0nFacebook.GetInstance();
                loginMode = LoginMode.Facebook;
                facebookProc = FacebookProc.Login;
                // Registers this object to receive FacebookResult; facebookProc is set to Login
                // first so the first reply is parsed as a login result.
                facebook.SetFacebookBehaviour(this);

                facebook.Login();
                login = Numer0nSystem.Numer0nLogin;
                login.LoginResult = LoginResult;

                bolEnableGUI = false;
                bolCreateUser = false;
                bolFacebookLogin = true;
            }
            else
            {
                comMsgBox.Show(strLng, "0012");
            }
        }

        //NUMER0N
        rect = LangManager.GetCenter(LangMsg.ScLoginNumer0n);
        rect.y = CommonFunc.GetYFromPercent(30f);
        if (LangManager.DrawButton(LangMsg.ScLoginNumer0n, (int)rect.x, (int)rect.y))
        {
            if (Numer0nSystem.Instance.EnableNetwork)
            {
                bolEnableGUI = false;
                strFacebookFriends = null;
                // Saved credentials are reused if both exist; otherwise empty credentials are sent
                // and bolCreateUser is set.
                if (!string.IsNullOrEmpty(comNmSetting.Numer0nID) &&
                    !string.IsNullOrEmpty(comNmSetting.Numer0nPassword))
                {
                    bolCreateUser = false;
                    loginMode = LoginMode.Numer0n;
                    login = Numer0nSystem.Numer0nLogin;
                    login.LoginResult = LoginResult;
                    login.LoginNumer0nUser(comNmSetting.Numer0nID, comNmSetting.Numer0nPassword, strLng);
                }
                else
                {
                    bolCreateUser = true;
                    loginMode = LoginMode.Numer0n;
                    login = Numer0nSystem.Numer0nLogin;
                    login.LoginResult = LoginResult;
                    login.LoginNumer0nUser(string.Empty, string.Empty, strLng);
                }
            }
            else
            {
                comMsgBox.Show(strLng, "0012");
            }
        }

        // Debug builds only: lets a user ID be typed and cached as both the saved ID and the
        // password.
        if (Debug.isDebugBuild)
        {
            GUI.Label(new Rect(10f, 500f, 100f, 20f), "UserID");
            strTestUserID = GUI.TextField(new Rect(120f, 500f, 100f, 20f), strTestUserID);
            if (GUI.Button(new Rect(230f, 500f, 50f, 20f), "Cache"))
            {
                comNmSetting.Numer0nID = strTestUserID;
                comNmSetting.Numer0nPassword = strTestUserID;
            }
        }

        // 「Send Feedback」
        rect = LangManager.GetCenter(LangMsg.TxOption618);
        // This rect only positions the inquiry label. For example, with ClientHeight 960 and a
        // rect height of 40, rect.y is 870; a label height of 30 then puts the label at 800.
        rect.y = CommonFunc.ClientHeight - 50 - rect.height;

        // 「当サービスに関するお問い合わせ」
        Rect rectFeedback = LangManager.GetCenter(LangMsg.TxLogin54);
        rectFeedback.y = rect.y - rectFeedback.height - 40f;
        LangManager.DrawLabel(LangMsg.TxLogin54, (int)rectFeedback.x, (int)rectFeedback.y);
   }

    // フィールドのテキスト検証
    private string fncText(string strData, string strOld)
    {
        // Rejects the new text by returning strOld when it contains any character outside ASCII
        // letters, digits, space and @-_.',; for example "abc!" returns strOld. Null or empty
        // input is returned unchanged.
        if (!string.IsNullOrEmpty(strData))
        {
            //半角チェック
            Regex objAlphaPattern = new Regex("^[a-zA-Z0-9 \\@\\-\\_\\.\\'\\,]+$");
            if (!objAlphaPattern.IsMatch(strData))
            {
                strData = strOld;
            }
        }
        return strData;
    }

    /// <summary>
    /// Returns false for null, empty or whitespace-only input.
    /// </summary>
    private bool fncErrorCheck(string strData)
    {
        //未入力判定
        if (strData == null || strData.Trim().Length == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true up to 10 characters, so 10 passes and 11 fails; strData must be non-null.
    /// </summary>
    private bool fncErrchkLength(string strData)
    {
        //文字数チェック
        bool errLgtChk = true;
        if (strData.Length > 10)
        {
            errLgtChk = false;
        }
        return errLgtChk;
    }

    /// <summary>
    /// Mirrors the Start condition on platform and ad IDs, but does not check play-cycle mode.
    /// </summary>
    private void HideiMobileAd()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Numer0nSystem.GetiMobileAdID.Count > 0)
            {
                Numer0nSystem.HideiMobileAd(Numer0nSystem.GetiMobileAdID[0]);
            }
        }
    }

    // OnDestroyメソッド
    void OnDestroy()
    {
        // Hides the ad and releases language and unused resources when the scene is torn down.
        HideiMobileAd();

        fnClearMemory();
    }

    private void fnClearMemory()
    {
        LangManager.ReleaseAll();

        bolFacebookLogin = null;

        //未使用のリソース削除
        Resources.UnloadUnusedAssets();

    }

	/// <summary>
	/// OnApplicationQuitメソッド
	/// </summary>
	void OnApplicationQuit()
	{
		//ネットワーク接続
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// Closes the app connection when the application quits.
		app.Disconnect();
	}

    //クエストクリアチェック結果時処理
    private void PlayCycleCompleteResult(bool bolResult, string strErrorCode)
    {
        // Marks quest processing done even on failure, so the flow still moves on to the offline
        // sync. Only success detaches the callback and allows the reset.
        if (bolResult)
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            app.PlayCycleCompleteResult = null;
            bolPlayCycleCompleteSuccess = true;
        }
        bolQuestProcessed = true;
    }

    /// <summary>
    /// The sync is pending when the relevant quest level equals 6. The Numer0n counter is checked
    /// when QuestUserType is Unknown; otherwise the counter is chosen by the auto-login type, and
    /// any other login type returns false.
    /// </summary>
    private bool IsQuestSyncPending()
    {
        if (comNmSetting.QuestUserType == QuestUserType.Unknown)
        {
            return comNmSetting.Numer0nQuestLevel == 6;
        }
        else if (comNmSetting.AutoLoginType == AutoLoginType.FacebookLogin)
        {
            return comNmSetting.FacebookQuestLevel == 6;
        }
        else if (comNmSetting.AutoLoginType == AutoLoginType.Numer0nUserLogin)
        {
            return comNmSetting.Numer0nQuestLevel == 6;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Moves the saved name and icon into PlayerInfo, then clears the saved slot and zeroes its
    /// level and skip flag. Any type other than Unknown or Facebook auto-login uses the Numer0n
    /// slot.
    /// </summary>
    private void ResetQuestParam()
    {
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        if (comNmSetting.QuestUserType == QuestUserType.Unknown)
        {
            app.PlayerInfo.UserName = comNmSetting.Numer0nUserName;
            app.PlayerInfo.IconImage = comNmSetting.Numer0nUserIcon;
            comNmSetting.Numer0nUserIcon = string.Empty;
            comNmSetting.Numer0nUserName = string.Empty;
            comNmSetting.Numer0nQuestLevel = 0;
            comNmSetting.Numer0nQuestSkiped = false;
        }
        else if (comNmSetting.AutoLoginType == AutoLoginType.FacebookLogin)
        {
            app.PlayerInfo.UserName = comNmSetting.FacebookUserName;
            app.PlayerInfo.IconImage = comNmSetting.FacebookUserIcon;
            comNmSetting.FacebookUserIcon = string.Empty;
            comNmSetting.FacebookUserName = string.Empty;
            comNmSetting.FacebookQuestLevel = 0;
            comNmSetting.FacebookQuestSkiped = false;
        }
        else
        {
            app.PlayerInfo.UserName = comNmSetting.Numer0nUserName;
            app.PlayerInfo.IconImage = comNmSetting.Numer0nUserIcon;
            comNmSetting.Numer0nUserIcon = string.Empty;
            comNmSetting.Numer0nUserName = string.Empty;
            comNmSetting.Numer0nQuestLevel = 0;
            comNmSetting.Numer0nQuestSkiped = false;
        }
    }

    /// <summary>
    /// When a sync is pending, it sends the saved name, icon and skip flag through
    /// AppPlayCycleComplete. Otherwise it starts the web quest-complete check for the user ID.
    /// Either result is picked up later by OnGUI.
    /// </summary>
    private void QuestCompleteSync()
    {
        string strUserID = Numer0nSystem.Numer0nApp.PlayerInfo.UserID;
        string strUserName = string.Empty;
        string strUserIcon = string.Empty;
        bool bolQuestSkipped = false;

        // The local strUserName hides the field of the same name.
        if (IsQuestSyncPending())
        {
            if (comNmSetting.QuestUserType == QuestUserType.Unknown)
            {
                strUserName = comNmSetting.Numer0nUserName;
                strUserIcon = comNmSetting.Numer0nUserIcon;
                bolQuestSkipped = comNmSetting.Numer0nQuestSkiped;

                // For an Unknown type under Facebook auto-login, the Numer0n-slot quest data is
                // moved into the Facebook slot, the type is set to Facebook and the Numer0n slot
                // is reset. ResetQuestParam later takes the Facebook branch and reads the moved
                // values.
                if (comNmSetting.AutoLoginType == AutoLoginType.FacebookLogin)
                {
                    comNmSetting.FacebookQuestLevel = comNmSetting.Numer0nQuestLevel;
                    comNmSetting.FacebookQuestChecked = comNmSetting.Numer0nQuestChecked;
                    comNmSetting.FacebookQuestNewsChecked = comNmSetting.Numer0nQuestNewsChecked;
                    comNmSetting.FacebookQuestStatusChecked = comNmSetting.Numer0nQuestStatusChecked;
                    comNmSetting.FacebookQuestSkiped = comNmSetting.Numer0nQuestSkiped;
                    comNmSetting.FacebookUserName = comNmSetting.Numer0nUserName;
                    comNmSetting.FacebookUserIcon = comNmSetting.Numer0nUserIcon;

                    comNmSetting.QuestUserType = QuestUserType.Facebook;
                    comNmSetting.Numer0nQuestChecked = true;
                    comNmSetting.Numer0nQuestNewsChecked = true;
                    comNmSetting.Numer0nQuestStatusChecked = true;
                    comNmSetting.Numer0nQuestSkiped = false;
                    comNmSetting.Numer0nQuestLevel = 0;
                    comNmSetting.Numer0nUserName = string.Empty;
                    comNmSetting.Numer0nUserIcon = string.Empty;
                }
                
            }
            else if (comNmSetting.AutoLoginType == AutoLoginType.FacebookLogin)
            {
                strUserName = comNmSetting.FacebookUserName;
                strUserIcon = comNmSetting.FacebookUserIcon;
                bolQuestSkipped = comNmSetting.FacebookQuestSkiped;
            }
            else
            {
                strUserName = comNmSetting.Numer0nUserName;
                strUserIcon = comNmSetting.Numer0nUserIcon;
                bolQuestSkipped = comNmSetting.Numer0nQuestSkiped;
            }

            // The callback is attached before the call so the result cannot be missed.
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            app.PlayCycleCompleteResult = PlayCycleCompleteResult;
            app.AppPlayCycleComplete(strUserName, strUserIcon, bolQuestSkipped); 
            bolQuestSyncRunning = true;
        }
        else
        {
            // Started without a delegate; OnGUI polls IsDone and Success instead.
            qustCompleteCheckWWW.CheckQuestComplete(strUserID);
            bolQuestCompCheckRunning = true;
        }
    }

    private void SetNumer0nQuestStatus()
    {
        // Runs after a failed web check. It fixes QuestUserType from the auto-login type and
        // resets a level of 6 to 0, so QuestSeceneChange never sees the pending value.
        questPlayerInfo = Numer0nSystem.Numer0nApp.PlayerInfo;
        //ネットワークエラーなので、通常の設定に切り替え
        if (comNmSetting.AutoLoginType == AutoLoginType.FacebookLogin)
        {
            comNmSetting.QuestUserType = QuestUserType.Facebook;
            if (comNmSetting.FacebookQuestLevel == 6)
            {
                comNmSetting.FacebookQuestLevel = 0;
            }
        }
        else
        {
            comNmSetting.QuestUserType = QuestUserType.Android;
            if (comNmSetting.Numer0nQuestLevel == 6)
            {
                comNmSetting.Numer0nQuestLevel = 0;
            }
        }
    }

    private void QuestSeceneChange()
    {
        HideiMobileAd();
        
        SetRunningQuestLevel();
        // Level 0 goes to the Quest scene with the captured player info, level 1 turns on
        // play-cycle mode and goes to MainMenu, and any other level goes to QuestLevel.
        if (questLevel == 0)
        {
            comSceneChanger.RelayObject = questPlayerInfo;

            comSceneChanger.Change("Quest");
        }
        else if (questLevel == 1)
        {
            Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode = true;
            comSceneChanger.Change("MainMenu");
        }
        else
        {
            Numer0nSystem.Numer0nApp.Numer0nPlayCycleMode = false;
            comSceneChanger.Change("QuestLevel");
        }
    }

    /// <summary>
    /// For an Unknown type it decides the type from the auto-login type and saves it; otherwise it
    /// reads the counter that matches the stored type.
    /// </summary>
    private void SetRunningQuestLevel()
    {
        if (comNmSetting.QuestUserType == QuestUserType.Unknown)
        {
            //過去仕様判定
            if (comNmSetting.AutoLoginType == AutoLoginType.FacebookLogin)
            {
                comNmSetting.QuestUserType = QuestUserType.Facebook;
                questLevel = comNmSetting.FacebookQuestLevel;
            }
            else
            {
                comNmSetting.QuestUserType = QuestUserType.Android;
                questLevel = comNmSetting.Numer0nQuestLevel;
            }
        }
        else if (comNmSetting.QuestUserType == QuestUserType.Android)
        {
            questLevel = comNmSetting.Numer0nQuestLevel;
        }
        else
        {
            questLevel = comNmSetting.FacebookQuestLevel;
        }
    }

    //お試し対戦と認証後との齟齬を解消する
    private IEnumerator<WaitForSeconds> SyncPracticedBattle()
    {
        // Cached practice battles are stored as one comma-separated string under "OFFLINE_" plus
        // the user ID. An empty string still splits into one element, so the logged count is 1.
        INumer0nApp app = Numer0nSystem.Numer0nApp;
        string rawPracticedBattleInfo = PlayerPrefs.GetString("OFFLINE_" + app.PlayerInfo.UserID, string.Empty);
        var parsedPracticedBattleInfo = rawPracticedBattleInfo.Split(",".ToCharArray());
        int intPracticeBattleCount = parsedPracticedBattleInfo.Length;
        Debug.Log("intPracticeBattleCount = " + intPracticeBattleCount);
        bool done = true;
        // With nothing cached, the flag is marked synced at once; the wait loop then ends
        // immediately and the empty key is saved again.
        if (!string.IsNullOrEmpty(rawPracticedBattleInfo))
        {
            int counter = 0;
            app.PractiBattleInfoSynced = false;
            while (intPracticeBattleCount > counter)
            {
                string battleInfo = parsedPracticedBattleInfo[counter].Trim();
                // Each entry gets a position digit appended. A single entry gets 2; otherwise the
                // first gets 1, the last gets 3 and the middle ones get 4. For example "a,b,c" is
                // sent as "a1", "b4", "c3".
                if (intPracticeBattleCount == 1)
                {
                    battleInfo = battleInfo + 2;
                }
                else
                {
                    if (counter == 0)
                    {
                        battleInfo = battleInfo + 1;
                    }
                    else if (intPracticeBattleCount - 1 == counter)
                    {
                        battleInfo = battleInfo + 3;
                    }
                    else
                    {
                        battleInfo = battleInfo + 4;
                    }
                }
                // A rejected send stops the loop and marks the flag synced so the wait ends at
                // once; done becomes false, so the cached string is kept.
                if (!app.GameSyncPracticeData(battleInfo))
                {
                    app.PractiBattleInfoSynced = true;
                    done = false;
                    break;
                }
                counter++;
                yield return new WaitForSeconds(0f);
            }
        }
        else
        {
            app.PractiBattleInfoSynced = true;
        }

        // Waits up to 50 steps of 0.1 seconds, about 5 seconds, for the app to report the sync as
        // finished.
        int timeCounter = 0;
        while (!app.PractiBattleInfoSynced && timeCounter < 50)
        {
            yield return new WaitForSeconds(0.1f);
            timeCounter++;
        }
        // On timeout the flag is forced to true and the cache is kept; the cache is cleared only
        // when every entry was sent and the sync finished in time.
        if (timeCounter >= 50)
        {
            app.PractiBattleInfoSynced = true;
        }
        else if (done)
        {
            PlayerPrefs.SetString("OFFLINE_" + app.PlayerInfo.UserID,
                string.Empty);
            PlayerPrefs.Save();
        }

        // Signals OnGUI that it may hide the ad and change to MainMenu.
        bolPracticedDataSynced = true;
    }

}
