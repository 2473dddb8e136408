/*
 * Drives, through OnGUI, a scene where the player types a numeric user ID to register a friend,
 * browses the registered or Facebook friend list, deletes friends, picks a payment mode and sends
 * a battle request to a friend. Start reads the RoomInfo relayed by SceneChanger and requests both
 * friend lists. Each OnGUI pass draws the header, the input area, the scrolling list and the
 * footer, then polls for a pending registration result and draws any popup last so it sits on top.
 * Update turns touch drags over the list into a scroll velocity that DrawUserList applies and
 * decays. Flags for a pending delete, a failed registration, a registration in progress or a
 * started battle disable the main GUI while they are set.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Login;

/// <summary>
/// フレンドに対戦リクエストを送るシーンで使用するスクリプト。
/// </summary>
public class BattleRequestScript : MonoBehaviour {

	/// <summary>対戦リクエストを受ける相手が、オンライン状態であること。</summary>
	const string ONLINE_TEXT = "Online";
	/// <summary>対戦リクエストを受ける相手が、オフライン状態であること。</summary>
	const string OFFLINE_TEXT = "Offline";

	/// <summary>対戦リクエストを受ける相手が、対戦中であること。</summary>
	public string InBattleString;

	/// <summary>
	/// 表示するリストの種類を表す。
	/// </summary>
	enum ListMode
	{
		/// <summary>登録しているフレンドのリスト。</summary>
		Mark,
		/// <summary>Facebook上のフレンドのリスト。</summary>
		Facebook
	}

	/// <summary>表示しているリストの状態</summary>
	private ListMode listMode;

	public AudioSource gAudio;
	/// <summary>
	/// 1x1 textures: texBack is half-transparent black stretched over the whole client area, and
	/// texInputID is the white background of the ID text field.
	/// </summary>
	private Texture2D texBack;
	private Texture2D texInputID;
	/// <summary>
	/// Filled in Awake from components on the same GameObject, so they stay null if those
	/// components are missing.
	/// </summary>
	private SceneChanger comSceneChanger = null;
	private Numer0nSetting comNmSetting = null;
	private MessageBox comMsgBox = null;

	private GUIStyle Font26Left;
	private GUIStyle FontInputID;
	private GUIStyle FontJapanese;

	/// <summary>対戦リクエストを送る相手のユーザーID。</summary>
	private string strFriendID;
	/// <summary>対戦リクエストを送る部屋</summary>
	private RoomInfo roomInfo;

	/// <summary>
	/// Scroll velocity per pass, as a fraction of the client area, written by Update from touch
	/// drags; DrawUserList adds it to listPosition and then scales it by 0.8, so a flick fades out
	/// over several passes.
	/// </summary>
	private Vector2 vecPosition;
	private Vector2 listPosition;
	/// <summary>
	/// List viewport in client coordinates, set by DrawUserList only when a friend list is loaded;
	/// Update converts it to screen coordinates for the touch hit test.
	/// </summary>
	private Rect scrollRect;

	private static readonly int HeaderHeight = 130;
	private static readonly int InputUserIdHeight = 120;
	private static readonly int FooterHeight = 200;
	/// <summary>
	/// The list gets whatever height is left after the fixed bands; for a client height of 960 it
	/// would be 960 - 130 - 120 - 200 = 510.
	/// </summary>
	private static readonly int UserListHeight = CommonFunc.ClientHeight - HeaderHeight - InputUserIdHeight - FooterHeight;

	/// <summary>
	/// Taken from PlayerInfo once in Start and only shown afterwards, never refreshed here.
	/// </summary>
	private int intGold;
	private int intTicket;
	private int intChip;
	
	/// <summary>ユーザーIDを登録しようとしたかどうか。</summary>
	private bool bolRegistProc;
	/// <summary>登録する前に登録されていたユーザーの人数。</summary>
	private int intBeforeRegistUserNum;

	/// <summary>
	/// Set on the first press of a battle button; it hides every battle button and disables the
	/// main GUI so a request is not sent twice.
	/// </summary>
	private bool bolStartFriendBattle;
	/// <summary>対戦リクエストを送るフレンドの情報。</summary>
	private FriendInfo battleFriend;
	/// <summary>削除しようとしているフレンドの情報。</summary>
	private FriendInfo delFriend;
	/// <summary>
	/// Keeps the registration-failed popup open until its OK button clears it.
	/// </summary>
	private bool bolRegistFailed;
	/// <summary>
	/// Set by ServerDisconnect; OnGUI leaves the scene only after the message box has closed.
	/// </summary>
	private bool bolServerDisconnect;

	/// <summary>
	/// True only when the player holds at least twice every bet in the room; treatMode toggles
	/// between Gold and Ticket in the footer.
	/// </summary>
	private bool bolTreatEnable;
	private TreatMode treatMode;

	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comMsgBox = GetComponent("MessageBox") as MessageBox;

		texBack = new Texture2D(1, 1);
		texBack.SetPixel(0, 0, new Color(0.0f, 0.0f, 0.0f, 0.5f));
		texBack.Apply();

		texInputID = new Texture2D(1, 1);
		texInputID.SetPixel(0, 0, Color.white);
		texInputID.Apply(true);

		Font26Left = FontStyleManager.Create(FontType.Type26, Color.white, TextAnchor.MiddleLeft, TextClipping.Clip);
		FontInputID = FontStyleManager.Create(FontType.Type34, Color.black, TextAnchor.MiddleLeft, TextClipping.Clip);
		FontInputID.normal.background = texInputID;//枠画像を変更
		FontJapanese = FontStyleManager.Create(FontType.Type37, Color.white, TextAnchor.MiddleLeft, TextClipping.Clip);


		// Falls back to a fixed label when the inspector value is left empty, so the field is
		// never null afterwards.
		if (string.IsNullOrEmpty(InBattleString)) {
			Debug.LogError("InBattleString is null.");
			InBattleString = "Battle";
		}
	}

	void Start() {
		gAudio.audio.mute = !comNmSetting.EnableBGM;

		// 前の画面から部屋の情報を受け取る。
		roomInfo = comSceneChanger.RelayObject as RoomInfo;
		// Cleared once read; StartFriendBattle and the back button set it again just before
		// changing scene.
		comSceneChanger.RelayObject = null;

		// リストの初期値を登録しているフレンドのリストにする。
		listMode = ListMode.Mark;

		// フレンドのリストを取得する。
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// Both lists are only requested here; DrawUserList draws no rows while the selected list
		// is still null.
		app.GetRegistFriendsInfo();
		app.GetFacebookFriendsInfo();

		// サーバー切断時の処理の登録。
		app.ServerDisconnect = new AppDisconnectDelegate(this.ServerDisconnect);
		bolServerDisconnect = false;

		// プレイヤーの所持金、所持チケット枚数を取得。
		intGold = app.PlayerInfo.Gold;
		intTicket = app.PlayerInfo.Ticket;
		intChip = app.PlayerInfo.Chip;

		// 対戦できるかどうか調べる。
		if (roomInfo.BetGold * 2 <= intGold
			&& roomInfo.BetTicket * 2 <= intTicket
			&& roomInfo.BetChip * 2 <= intChip) {
			bolTreatEnable = true;
		}
		else {
			bolTreatEnable = false;
		}
		// 支払い方法の初期値を設定。
		treatMode = TreatMode.Gold;

		// 始める時の演出。
		Effect.BattleStart.CameraRotate.StartEffect();


		// ユーザーIDを格納する変数を初期化。
		strFriendID = string.Empty;
		vecPosition = new Vector2(0.0f, 0.0f);
		listPosition = new Vector2(0, 0);
		delFriend = null;
		bolRegistFailed = false;
		bolStartFriendBattle = false;
		battleFriend = null;
	}

	void Update() {
		Rect recListRect = CommonFunc.ClientRectToScreenRect(scrollRect);

		/*-----タッチ処理-----*/
		if (Input.touchCount > 0) {

			// Touch positions have their origin at the bottom of the screen, so the y bounds are
			// measured from Screen.height.
			if (Input.GetTouch(0).position.x >= recListRect.x
				&& Input.GetTouch(0).position.x <= recListRect.xMax
				&& Input.GetTouch(0).position.y <= Screen.height - scrollRect.y
				&& Input.GetTouch(0).position.y >= Screen.height - recListRect.yMax) {

				if (Input.GetTouch(0).phase == TouchPhase.Moved) {

					// Only vertical drags scroll; the pixel delta is divided by the client area
					// height so DrawUserList gets a fraction.
					vecPosition.y = Input.GetTouch(0).deltaPosition.y;
					// タッチされている範囲のパーセント値に変換。
					vecPosition.y /= CommonFunc.GetClientAreaRange().y;
				}
			}
		}
	}

	void OnGUI() {
		// Scales all following GUI coordinates from the fixed client resolution to the screen.
		GUI.matrix = CommonFunc.GetClientMatrix();

		// After a disconnect, this waits until the message box is dismissed and no scene change is
		// running, then disconnects and returns to MainMenu.
		if (bolServerDisconnect == true && comMsgBox.MessageBoxNum == 0 && comSceneChanger.IsProcess == false) {
			Numer0nSystem.Numer0nApp.Disconnect();
			comSceneChanger.Change("MainMenu");
		}

		GUI.skin.horizontalScrollbar = null;
		GUI.skin.horizontalScrollbarThumb = null;
		GUI.skin.verticalScrollbar = null;
		GUI.skin.verticalScrollbarThumb = null;

		// 背景
		GUI.DrawTexture(new Rect(0f, 0f, CommonFunc.ClientWidth, CommonFunc.ClientHeight), texBack);

		// While a popup is open, a registration is pending or a battle has started, the header,
		// input area and list beneath are drawn disabled.
		if (delFriend != null || bolRegistFailed || bolRegistProc || bolStartFriendBattle) {
			GUI.enabled = false;
		}

		// タイトル
		int intLeftTitle = LangManager.GetLeftCenter(LangMsg.LANG554);
		LangManager.DrawLabel(LangMsg.LANG554, intLeftTitle, 30);
		int intTop = HeaderHeight;

		// ユーザーIDを入力する画面。
		DrawInputID();
		intTop += InputUserIdHeight;

		// フレンドのリスト。
		GUI.BeginGroup(new Rect(0.0f, intTop, CommonFunc.ClientWidth, UserListHeight));
			DrawUserList();
		GUI.EndGroup();
		intTop += UserListHeight;

		// 中央の枠を開ける。
		if (bolRegistProc == true) { // ユーザーIDの登録中だけ。
			// During registration alone the footer stays usable; it remains disabled for the
			// popups and after a battle starts.
			GUI.enabled = true;
		}

		// 下の部分。(ここから
		DrawFooter();
		// ここまで)

		GUI.enabled = true;

		// ユーザーIDの登録中だったら、その処理。
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// Registration is judged by the friend count. If the refreshed list is no longer than
		// before, for example 5 before and 5 after, the ID was not added and the failure popup
		// opens; with 6 after, the input is cleared.
		if (bolRegistProc && app.RegistFriendsInfo != null) {
			Debug.Log("After : " + app.RegistFriendsInfo.Length + " Before : " + intBeforeRegistUserNum);
			// フレンドのリストが更新されたら、ID登録終了。
			bolRegistProc = false;
			// ユーザーIDが見つからなかったら、登録できないポップアップを表示する。
			if (app.RegistFriendsInfo.Length == intBeforeRegistUserNum) {
				bolRegistFailed = true;
			}
			// 見つかったら、フレンドの追加。
			else {
				strFriendID = string.Empty;
			}
		}

		// Drawn after GUI.enabled is restored so the popup buttons respond while everything
		// beneath is disabled.
		if (delFriend != null) {
			DrawDeletePopup();
		}
		if (bolRegistFailed == true) {
			DrawRegistFailedPopup();
		}
	}

	#region INPUT_USERID
	/// <summary>
	/// 入力エリア内座標のTOP位置情報を全体座標に変換して返却する。
	/// </summary>
	/// <param name="intTop">入力エリア内座標tTOP</param>
	/// <returns>全体座標のTOP</returns>
	int ConvertInputIDAreaCoordinates(int intTop) {

		// Input-area Y plus the header height; 45 becomes 175.
		return (int)(intTop + HeaderHeight);
	}

	/// <summary>
	/// ユーザーIDを入力する画面；
	/// </summary>
	private void DrawInputID() {
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		int intCenterX = CommonFunc.ClientWidth / 2;

		// 対戦リクエストを送る相手のユーザーIDを入力する場所。
		LangManager.Draw(LangMsg.LANG557, intCenterX, ConvertInputIDAreaCoordinates(0));
		LangManager.Draw(LangMsg.LANG555, 20, ConvertInputIDAreaCoordinates(45));
		// The field accepts at most 10 characters, the length of a padded ID.
		strFriendID = GUI.TextField(new Rect(200, ConvertInputIDAreaCoordinates(40), 250, 45), strFriendID, 10, FontInputID);

		// 入力が数字以外だったら取り除く。
		Regex regKanji = new Regex("[^0-9]");
		// Non-digits are removed on every pass, so typing "12a3" leaves "123".
		strFriendID = regKanji.Replace(strFriendID, string.Empty);
		
		// 入力チェック用に無効化する前の状態を保持。
		bool bolEnable = GUI.enabled;

		// 登録可能ユーザー数が３０人に達していたら、無効状態にする。
		// 自分のユーザー番号だったら、無条件に無効にする。
		if (app.RegistFriendsInfo == null || app.RegistFriendsInfo.Length >= 30
			|| string.Equals(strFriendID, app.PlayerInfo.UserID)) {
			GUI.enabled = false;
		}
		// 入力したユーザーIDを登録するボタン。
		if (LangManager.DrawButton(LangMsg.LANG563, 460, ConvertInputIDAreaCoordinates(43))
			&& !string.IsNullOrEmpty(strFriendID)) {
			// フレンドのIDを補完する。
			strFriendID = strFriendID.PadLeft(10, '0');
			// 自分のIDを絶対に入れない。
			if (!string.Equals(strFriendID, app.PlayerInfo.UserID)) {
				List<FriendInfo> lstRegist = new List<FriendInfo>(app.RegistFriendsInfo);
				// 既に登録しているIDではないか確認する。
				if (lstRegist.Find(delegate(FriendInfo ele) { return ele.UserID == strFriendID; }) != null) {
					// A duplicate ID opens the failure popup without calling the server.
					bolRegistFailed = true;
				}
				// 登録し終えたら、登録したフレンドを検索する。
				else if (app.RegistFriend(strFriendID)) {
					// IDを登録する前のフレンドの人数を保存。
					intBeforeRegistUserNum = app.RegistFriendsInfo.Length;
					if (app.GetRegistFriendsInfo()) {
						bolRegistProc = true;
					}
				}
			}
		}
		// 入力チェック用に保持した、無効化する前の状態に戻す。
		GUI.enabled = bolEnable;
	}

	#endregion

	#region USER_LIST
	/// <summary>
	/// フレンドのリスト。
	/// </summary>
	private void DrawUserList() {
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		Texture2D texButton = LangManager.GetNormalTexture(LangMsg.LANG564);

		// The registered-list tab sits just left of center and the Facebook tab starts at center;
		// the active mode shows as a label, the other as a button.
		int intLeft = CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.LANG564);
		if (listMode == ListMode.Mark) {
			LangManager.DrawLabel(LangMsg.LANG564, intLeft, 0);
		}
		else if (LangManager.DrawButton(LangMsg.LANG565, intLeft, 0)) {
			// Switching lists resets both the scroll offset and the velocity.
			listMode = ListMode.Mark;
			vecPosition = new Vector2(0, 0);
			listPosition = new Vector2(0, 0);
		}

		intLeft = CommonFunc.ClientWidth / 2;
		if (listMode == ListMode.Mark) {
			// Facebookでログインしていなければ、Facebook上のフレンドのリストは選べない。
			bool bolListEnable = GUI.enabled;
			// Players not logged in through Facebook cannot open the Facebook list.
			if (app.PlayerInfo.PlayerKind != PlayerKind.Facebook) {
				GUI.enabled = false;
			}
			if (LangManager.DrawButton(LangMsg.LANG567, intLeft, 0)) {
				listMode = ListMode.Facebook;
				vecPosition = new Vector2(0, 0);
				listPosition = new Vector2(0, 0);
			}
			GUI.enabled = bolListEnable;
		}
		else {
			LangManager.DrawLabel(LangMsg.LANG566, intLeft, 0);
		}

		intLeft = LangManager.GetLeftCenter(LangMsg.LANG568);
		LangManager.DrawLabel(LangMsg.LANG568, intLeft, LangManager.GetTextureHeight(LangMsg.LANG564));

		FriendInfo[] friendsInfo;

		// リストに登録しているフレンド。
		if (listMode == ListMode.Mark) {
			friendsInfo = app.RegistFriendsInfo;
		}
		// Facebook上のフレンド。
		else {
			friendsInfo = app.FacebookFriendsInfo;
		}
		
		// フレンドが一人もいなかったら、ユーザーIDを登録するように促す文字を表示。
		if (friendsInfo == null) {
			// Returns before scrollRect is updated, so touch hit tests keep the previous rectangle
			// or an empty one.
			return;
		}

		Rect recListRect = new Rect(0, 50, CommonFunc.ClientWidth, UserListHeight - 150);
		scrollRect = recListRect;

		if (friendsInfo.Length == 0) {
			// An empty list shows a prompt message for that mode in place of rows.
			LangMsg langMsg = listMode == ListMode.Mark ? LangMsg.LANG558 : LangMsg.LANG559;
			Rect recCenter = new Rect(CommonFunc.ClientWidth / 2, recListRect.y + (int)recListRect.height / 2 - 100, 0, 0);
			LangManager.Draw(langMsg, (int)recCenter.x, (int)recCenter.y);
			return;
		}

		int intMargin = 80;
		
		// Each row is 80 pixels tall, so 6 friends give a 480-pixel scroll area.
		Rect recScrollView = new Rect(0, 0, CommonFunc.ClientWidth, intMargin * friendsInfo.Length);
		listPosition += vecPosition;
		vecPosition.Scale(new Vector2(0.8f, 0.8f));

		listPosition = GUI.BeginScrollView(recListRect, listPosition, recScrollView);

		for (int intCount = 0; intCount < friendsInfo.Length; intCount++) {
			
			int intTop = intMargin * intCount;

			// Only registered friends have a delete button; pressing it opens the confirmation
			// popup through delFriend.
			if (listMode == ListMode.Mark) {
				if (LangManager.DrawButton(LangMsg.LANG562, 20, intTop) == true) {
					delFriend = friendsInfo[intCount];
				}
			}
			
			// アイコン
			if (friendsInfo[intCount].IconTexture != null) {
				GUI.DrawTexture(new Rect(80, intTop, 48, 48), friendsInfo[intCount].IconTexture,
					ScaleMode.ScaleToFit);
			}
			
			GUI.Label(new Rect(140, intTop, 240, 48), friendsInfo[intCount].UserName, Font26Left);
			LangManager.DrawText(friendsInfo[intCount].UserName, NmLang.ENGLISH, 26, new Rect(140, intTop, 240, 48),
				TextAnchor.MiddleLeft, TextClipping.Clip, true);
			
			int intCenterY = 12;
			
			// 対戦リクエストを送る相手がオンライン中かどうか。
			switch (friendsInfo[intCount].Status) {
			case FriendStatus.Online:
				LangManager.DrawText(ONLINE_TEXT, NmLang.ENGLISH, 20, new Rect(400, intTop + intCenterY, 200, 48));
				break;
			case FriendStatus.Offline:
				LangManager.DrawText(OFFLINE_TEXT, NmLang.ENGLISH, 20, new Rect(400, intTop + intCenterY, 200, 48));
				break;
			case FriendStatus.InBattle:
				LangManager.Draw(LangMsg.LANG906, new Rect(400, intTop + intCenterY, 200, 48));
				break;
			}

			// Offline friends get no battle button.
			if (friendsInfo[intCount].Status != FriendStatus.Offline && bolStartFriendBattle == false) {
				if (LangManager.DrawButton(LangMsg.LANG556, 500, intTop) == true) {
					StartFriendBattle(friendsInfo[intCount]);
				}
			}
		}
		GUI.EndScrollView();
	}

	/// <summary>対戦リクエストを送る相手と対戦を始める。</summary>
	/// <param name="friendInfo">対戦を始める相手の情報</param>
	private void StartFriendBattle(FriendInfo friendInfo) {
			// Set before any connection work so repeated presses are blocked while the reconnect
			// is pending.
			bolStartFriendBattle = true;

		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// 相手が同じサーバーにいなかったらここに入る。
		if (!ServerInfo.Equals(app.ServerInfo, friendInfo.ServerInfo)) {
			string strUserID = app.PlayerInfo.UserID;
			AppServerInfo serverInfo = new AppServerInfo(
				friendInfo.ServerInfo.ServerID, friendInfo.ServerInfo.Host, friendInfo.ServerInfo.Port);
			// The Facebook friend IDs are read before Disconnect and passed on to Connect.
			string[] friendIDArray = app.FacebookFriendsID;
			
			this.battleFriend = friendInfo;
			app.Disconnect();
			
			Debug.Log("ServerID : " + friendInfo.ServerInfo.ServerID
			          + " Host : " + friendInfo.ServerInfo.Host
			          + " Port : " + friendInfo.ServerInfo.Port);
			// 接続結果のときに実行する処理を登録。
			app.ConnectResult = new AppResultDelegate(this.ConnectResult);
			
			app.Connect(strUserID, serverInfo, false, friendIDArray);
		}
		// 同じサーバーにいたら、すぐに対戦できる。
		else {
			// The request battle is built from the room, the chosen payment mode and the friend's
			// ID, then relayed to the Battle scene.
			BattleInfo battleInfo = BattleInfo.CreateRequestBattle(roomInfo, treatMode, friendInfo.UserID);
			// 対戦シーンに行く。
			comSceneChanger.RelayObject = battleInfo;
			comSceneChanger.Change("Battle");
		}
	}

	/// <summary>サーバーとの接続結果を処理する関数。</summary>
	/// <param name="bolResult">サーバーに接続できたかどうか</param>
	/// <param name="strErrorCode">サーバーに接続できなかった場合のエラーコード</param>
	private void ConnectResult(bool bolResult, string strErrorCode) {
		// A failed connection is handled like a lost server, ending in a return to MainMenu.
		if (bolResult) {
			StartFriendBattle(battleFriend);
		}
		else {
			ServerDisconnect();
		}
	}
	#endregion

	/// <summary>
	/// フッターエリア内座標のTOP位置情報を全体座標に変換して返却する。
	/// </summary>
	/// <param name="intTop">フッターエリア内座標のTOP</param>
	/// <returns>全体座標のTOP</returns>
	int ConvertFooterAreaCoordinates(int intTop) {

		// The three bands above add up to ClientHeight minus FooterHeight, so 0 is the top of the
		// footer, FooterHeight is the bottom edge, and -80 lies 80 pixels above the footer.
		return HeaderHeight + InputUserIdHeight + UserListHeight + intTop;
	}

	private void DrawFooter() {

		// 食べ放題が有効かどうかを調べる。
		bool bolEnable = GUI.enabled;
		// The payment toggle is disabled when the player cannot cover double the bets.
		if (bolTreatEnable == false) {
			GUI.enabled = false;
		}

		// 食べ放題
		if (treatMode == TreatMode.Gold) {
			LangManager.DrawLabel(LangMsg.LANG560, 200, ConvertFooterAreaCoordinates(-80));
		}
		else {
			LangManager.DrawLabel(LangMsg.LANG561, 200, ConvertFooterAreaCoordinates(-80));
		}
		LangManager.Draw(LangMsg.LANG571, 250, ConvertFooterAreaCoordinates(-70));
		// An invisible button over the payment label flips the mode between Gold and Ticket on
		// each press.
		if (GUI.Button(new Rect(190, ConvertFooterAreaCoordinates(-90), 270, 70), string.Empty, GUIStyle.none)) {
			// 食べ放題で支払い。
			if (treatMode == TreatMode.Gold) {
				treatMode = TreatMode.Ticket;
			}
			// チケットで支払い。
			else {
				treatMode = TreatMode.Gold;
			}
		}
		GUI.enabled = bolEnable;

		// The currency displays are anchored to the bottom edge of the client area.
		DrawCommon.DrawGold(intGold, ConvertFooterAreaCoordinates(FooterHeight));
		DrawCommon.DrawTicket(intTicket, ConvertFooterAreaCoordinates(FooterHeight));
		DrawCommon.DrawChip(intChip, ConvertFooterAreaCoordinates(FooterHeight));

		Rect recCenter = LangManager.GetCenter(LangMsg.LANG009);
		// recCenter.y is made footer-local so the back button ends 20 pixels above the bottom
		// edge.
		recCenter.y = FooterHeight - 20 - recCenter.height;
		if (LangManager.DrawButton(LangMsg.LANG009, (int)recCenter.x, ConvertFooterAreaCoordinates((int)recCenter.y))) {
			// 部屋一覧まで戻る。
			comSceneChanger.RelayObject = "FRIEND";
			comSceneChanger.Change("Room");
		}
	}

	/// <summary>
	/// フレンドを削除するか問うポップアップを表示。
	/// </summary>
	private void DrawDeletePopup() {

		// The confirm button deletes delFriend and refreshes the list only on success; both
		// buttons close the popup by clearing delFriend.
		Rect recCenter = LangManager.GetCenter(LangMsg.LANG004);
		LangManager.DrawLabel(LangMsg.LANG004, (int)recCenter.x, (int)recCenter.y);

		int intCenter = (int)(recCenter.x + recCenter.width / 2);
		LangManager.Draw(LangMsg.LANG569, intCenter, 100 + (int)recCenter.y);

		// The two buttons sit 20 pixels to either side of the popup's horizontal center.
		intCenter = (int)(recCenter.width / 2) - LangManager.GetTextureWidth(LangMsg.LANG006) - 20 + (int)recCenter.x;
		int intTop = (int)recCenter.height - LangManager.GetTextureHeight(LangMsg.LANG006) - 80 + (int)recCenter.y;
		if (LangManager.DrawButton(LangMsg.LANG006, intCenter, intTop)) {
			INumer0nApp app = Numer0nSystem.Numer0nApp;
			if (app.DeleteFriend(delFriend.UserID)) {
				// 成功したら、フレンド一覧を更新。
				app.GetRegistFriendsInfo();
			}
			// 失敗してもウィンドウを閉じる。
			delFriend = null;
		}

		intCenter = (int)(recCenter.width / 2) + 20 + (int)recCenter.x;
		if (LangManager.DrawButton(LangMsg.LANG007, intCenter, intTop)) {
			delFriend = null;
		}
	}

	/// <summary>
	/// ユーザーIDの登録に失敗したときのポップアップを表示。
	/// </summary>
	private void DrawRegistFailedPopup() {

		// The OK button only clears bolRegistFailed; the typed ID is kept.
		Rect recCenter = LangManager.GetCenter(LangMsg.LANG004);
		LangManager.DrawLabel(LangMsg.LANG004, (int)recCenter.x, (int)recCenter.y);

		int intCenter = (int)(recCenter.x + recCenter.width / 2);
		LangManager.DrawLabel(LangMsg.LANG570, intCenter, 80 + (int)recCenter.y);

		intCenter = LangManager.GetLeftCenter(LangMsg.LANG006, (int)recCenter.width) + (int)recCenter.x;
		int intTop = (int)(recCenter.height - LangManager.GetTextureHeight(LangMsg.LANG006) - 80 + recCenter.y);
		if (LangManager.DrawButton(LangMsg.LANG006, intCenter, intTop)) {
			bolRegistFailed = false;
		}
	}

	/// <summary>
	/// Only flags and shows the message; the disconnect and scene change happen in OnGUI once the
	/// box is closed.
	/// </summary>
	void ServerDisconnect() {
		bolServerDisconnect = true;
		comMsgBox.Show(LangManager.GetCurrentLanguage().ToName(), "0014");
	}

	/// <summary>
	/// Releases the language textures and unloads assets that are no longer referenced when the
	/// scene object is destroyed.
	/// </summary>
	void OnDestroy() {
		texBack = null;
		LangManager.ReleaseAll();
		Resources.UnloadUnusedAssets();
	}
}
