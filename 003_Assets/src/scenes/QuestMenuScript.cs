/*
 * Drives the quest menu scene: Awake requests the current user's quest list and shows a loading
 * indicator, and OnGUI polls that request each call until it is done, then parses the JSON into
 * quest records and sizes the scrolling body. Update turns a single touch into vertical scrolling
 * with a fading inertia, and OnGUI draws a header, the scrolling body and a footer back button.
 * The body shows the current quest as a pressable row, followed by the completed quests in
 * descending order. Pressing that row starts a coroutine that either shows a tip popup and opens a
 * battle, or moves to the room scene. The disconnect callback only sets a flag, and the next OnGUI
 * call carries out the disconnect and the scene change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class QuestMenuScript : MonoBehaviour {
	private SceneChanger			comSceneChanger;	
	private Numer0nSetting			comNmSetting;
	private QuestInfoPopup			comQuestInfoPopup;
	
	private Texture2D				texBack;
	public  AudioSource				gAudio;				//BGM Audio(ゲーム背景として流れる曲)
	private Numer0n.Core.App.MsQuestInfo[]			msQuestInfo;
	private Numer0n.Core.App.PlayerQuestInfo		playerQuestInfo;
	/// <summary>
	/// The screen area between header and footer, in client coordinates. For example, a client
	/// height of 1000 gives a body 730 tall that starts at y=150.
	/// </summary>
	private Rect					recBodyArea			= new Rect(0, 0, 	0, 0);
	/// <summary>
	/// Same size as the body area, but with y reset to 0 in Awake, because the scroll view is drawn
	/// inside the group opened at the body area and uses coordinates relative to that group.
	/// </summary>
	private Rect					recBodyAreaScroll	= new Rect(0, 0, 	0, 0);
	private Rect					recBodyContents		= new Rect(0, 0, 	0, 0);
	private	Vector2					vecMoveVolume		= new Vector2(0, 0);
	private Vector2					vecListPosition		= new Vector2(0, 0);
	private	int						HeaderHeight		= 150;
	private	int						FooterHeight		= 120;
	private int						QuestStepHeight		= 200;
	/// <summary>
	/// Row index under the touch that began, or -1 when nothing is selected.
	/// </summary>
	private int 					selected			= -1;
	public float					inertiaDuration 	= 0.75f;			// 慣性による移動にかける時間
	/// <summary>
	/// Pixels per second. A nonzero value means the inertia scroll in Update is still running.
	/// </summary>
	private float					scrollVelocity;							// 上下スクロールの移動速度
	private float					timeTouchPhaseEnded;					// 指がスクリーンから離れた瞬間
	public Vector2					scrollPosition;
	public int						numRows;
	public Vector2					rowSize;
	/// <summary>
	/// True until the fetch completes. While true, the GUI stays disabled and the body is not
	/// drawn.
	/// </summary>
	private bool					bolQuestJSONRunning = true;
	private MsQuestJSONWWW			msQuestJSONWWW;
	private string					msQuestJSON;
	private bool					bolServerDisconnect = false;
	private int						fontSize			= 100;

    void Awake() {
		comSceneChanger		= (SceneChanger)		this.GetComponent("SceneChanger");
		comNmSetting		= (Numer0nSetting)		this.GetComponent("Numer0nSetting");
		comQuestInfoPopup	= (QuestInfoPopup)		this.GetComponent("QuestInfoPopup");
		
		texBack	= new Texture2D(1, 1);
		texBack.SetPixel(0, 0, new Color(0, 0, 0,0.7f));
		texBack.Apply();
				
		recBodyArea = new Rect( 0, HeaderHeight, CommonFunc.ClientWidth, CommonFunc.ClientHeight - HeaderHeight - FooterHeight );
		recBodyAreaScroll = recBodyArea;
		recBodyAreaScroll.y	= 0;
		// An empty array makes DrawBody return early until ParseQuestJSON fills it.
		msQuestInfo	= new Numer0n.Core.App.MsQuestInfo[0];
		playerQuestInfo = new Numer0n.Core.App.PlayerQuestInfo(Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.CurrentQuestLevel, Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.CurrentQuestPoint);
		msQuestJSONWWW	= new MsQuestJSONWWW();
		// The fetch runs in the background; OnGUI checks IsDone to find out when it has completed.
		msQuestJSONWWW.FetchQuestJSON(Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.UserID);
		bolQuestJSONRunning = true;
		Numer0n.Core.Numer0nSystem.StartIndicator();
    }

	void Start() {
		Numer0n.Core.App.INumer0nApp nmApp = Numer0n.Core.Numer0nSystem.Numer0nApp;
		// The callback only sets a flag, so the disconnect and scene change happen later, in
		// OnGUI.
		nmApp.ServerDisconnect = (Numer0n.Core.App.AppDisconnectDelegate)this.ServerDisconnect;
		gAudio.audio.mute = !comNmSetting.EnableBGM;
		Effect.SetLanguage (LangManager.GetCurrentLanguage().ToName());
		StartCoroutine(CallCameraRotate());
		// Stores a marker under a key built from the user ID and the current quest level.
		PlayerPrefs.SetString("QUEST_" + Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.UserID + "_" + Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.CurrentQuestLevel, "1");
        PlayerPrefs.Save();
    }

	private void InitializeBodyParams(){
		// Content height is one 200-pixel row per displayed quest plus a 12-pixel gap between
		// rows. For example, QuestNo 3 gives 600 + 24 = 624. This matches the QuestNo rows that
		// DrawBody lays out when QuestNo is 20 or less.
		int heightRect = ( playerQuestInfo.QuestNo * QuestStepHeight )  + ( playerQuestInfo.QuestNo - 1 ) * 12;
		recBodyContents = new Rect( recBodyAreaScroll.x, recBodyAreaScroll.y, recBodyAreaScroll.width, heightRect );
		numRows			= msQuestInfo.Length;
		rowSize			= new Vector2(CommonFunc.ClientWidth, QuestStepHeight);			//１行の横幅縦幅
		scrollPosition	= Vector2.zero;
	}

	void Update(){
	    // With zero touches or more than one, the selection is cleared and only inertia scrolling
	    // runs.
	    if( Input.touchCount != 1 ) {
			selected=-1;
			if( scrollVelocity != 0f ) {                          // 慣性スクロール中
				// t rises from 0 to 1 over inertiaDuration after the last move or release, and
				// Lerp fades the speed toward 0. For example, a velocity of 1000 at 0.375 s with a
				// duration of 0.75 gives t=0.5 and 500 px/s. At 60 fps that adds about 8.3 pixels
				// this frame.
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				
				var frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);		// lerpで指定した割合の値を算出
				scrollPosition.y += frameVelocity * Time.deltaTime;
				// 指が離れてから一定時間経過すると、速度0にして他のタッチ操作を可能に
				if (t >= 1.0f) {
					scrollVelocity = 0f;
				}
       		}
			return;
		}
	    Touch touch = Input.touches[0];
		// クエストリスト外ならなにもしない
		bool inList = IsTouchInsideList( touch.position );

	    // Began records the row under the finger and stops any running inertia.
	    if( touch.phase == TouchPhase.Began && inList ) {   // 入力開始
        	// 開始位置が領域内に入っていたら、入力の参照探索を開始する
			selected=TouchToRowIndex(touch.position);
			scrollVelocity = 0f;		// 指が触れたら慣性スクロール停止
			Debug.Log("TouchPhase.Began " );
		} else {
			// A cancelled touch clears the selection and leaves the scroll position unchanged.
			if( touch.phase == TouchPhase.Canceled || !inList ) {	// 入力取り消し
				Debug.Log("TouchPhase.Canceled " );
				selected=-1;
				return;
        	}

			else if( touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && inList ) {
				// キャンセルでもなく、入力が終端に達しているわけでもないならば、移動量を更新する
				selected=-1;
				// Moved and Stationary phases both add the finger's frame delta directly to the
				// scroll position.
				scrollPosition.y += touch.deltaPosition.y;
				if( touch.phase == TouchPhase.Moved && inList ) {
					Debug.Log("TouchPhase.Moved " );
					selected=-1;
					// Velocity is this frame's delta divided by its duration. The timestamp
					// restarts the fade clock used above.
					scrollVelocity = touch.deltaPosition.y / Mathf.Abs(touch.deltaTime);	// 慣性スクロールの移動速度を更新
					timeTouchPhaseEnded = Time.time;										// 指が離れた時刻を記録
				}
				return;
        	} else if( touch.phase == TouchPhase.Ended ) {
				Debug.Log("TouchPhase.Ended " );
				// Any Moved or Stationary frame resets selected to -1, so only a tap with no
				// movement reaches this branch. It logs the row and returns without setting
				// inertia.
				if( selected > -1 && inList ) {
					Debug.Log("Player selected row " + selected);
					return;
				}
				// Release deltas under 10 pixels keep the velocity taken from the last Moved
				// frame. The int cast drops the fraction.
				if( Mathf.Abs(touch.deltaPosition.y) >= 10) {
					scrollVelocity = (int)(touch.deltaPosition.y / touch.deltaTime);
				}
				
				timeTouchPhaseEnded = Time.time;
				
			}
		}
	}

	private void OnGUI(){
		// Controls drawn in this pass are disabled while the popup is visible, while loading, or
		// while a disconnect is pending.
		GUI.enabled			= !comQuestInfoPopup.Visible && !bolQuestJSONRunning && !bolServerDisconnect ;
		GUI.matrix			= CommonFunc.GetClientMatrix();
		// Nulling the scrollbar styles hides the bars of the body's scroll view.
		GUI.skin.horizontalScrollbar = null;
		GUI.skin.horizontalScrollbarThumb =null;
		GUI.skin.verticalScrollbar		=null;
		GUI.skin.verticalScrollbarThumb = null;
		if( bolServerDisconnect ){
			Numer0n.Core.Numer0nSystem.Numer0nApp.Disconnect();
			comSceneChanger.Change ("Login");
			bolServerDisconnect = false;
		}
		// The loading indicator is started again on every GUI call until the fetch completes.
		if( bolQuestJSONRunning )
			Numer0n.Core.Numer0nSystem.StartIndicator();
		// The flag is cleared first, so parsing and body setup run only once, on the first call
		// after the fetch is done.
		if( bolQuestJSONRunning && msQuestJSONWWW != null && msQuestJSONWWW.IsDone ){
			bolQuestJSONRunning = false;
			ParseQuestJSON( msQuestJSONWWW.QuestJSON );
			InitializeBodyParams();
			Numer0n.Core.Numer0nSystem.StopIndicator();
		}

		GUI.BeginGroup( new Rect( 0, 0, CommonFunc.ClientWidth, HeaderHeight ) );
		DrawHeader();
		GUI.EndGroup();
		if(!bolQuestJSONRunning ){
			GUI.BeginGroup( recBodyArea );
			DrawBody();
			GUI.EndGroup();
		}
		GUI.BeginGroup( new Rect( 0, CommonFunc.ClientHeight - FooterHeight, CommonFunc.ClientWidth, FooterHeight ) );
		DrawFooter();
		GUI.EndGroup();
	}
	
	//---------------------------------------------
	/// <summary>
	/// ヘッダー部描画関数
	/// </summary>
	//---------------------------------------------
	private void DrawHeader(){
		Rect rec = LangManager.GetCenter( LangMsg.QUEST_MENU_TITLE005 );//('デイリークエスト');
		rec.y = 20;
		LangManager.DrawLabel( LangMsg.QUEST_MENU_TITLE005, rec );//('デイリークエスト');
	}
	//---------------------------------------------
	/// <summary>
	/// フッター部描画関数
	/// </summary>
	//---------------------------------------------
	private void DrawFooter(){
		Rect rec = LangManager.GetCenter( LangMsg.BUTTON009 );//('戻る');
		// Places the back button 20 pixels above the bottom edge of the footer group.
		rec.y = (int)FooterHeight - 20 - rec.height;
		if( LangManager.Draw( LangMsg.BUTTON009, (int)rec.x, (int)rec.y, true )){//('戻る')
			comSceneChanger.Change( "MainMenu" );
		}
	}
	private void DrawQuestStatusBar( int completedLevel, int totalLevel, int intLeft, int intTop){
		int width = LangManager.GetTextureWidth( LangMsg.QUEST_QUESTSTATUS002 );//('バー');
		int height = LangManager.GetTextureHeight( LangMsg.QUEST_QUESTSTATUS002 );//('バー');
		LangManager.DrawLabel( LangMsg.QUEST_QUESTSTATUS001, intLeft, intTop );//('フレーム')
		// The bar is scaled by the completed fraction. For example, 3 of 4 on a 400-wide bar draws
		// 300 pixels, offset 4 and 8 pixels into the frame.
		double valLeft = ((double)completedLevel) / totalLevel;
		width = (int) (width * valLeft);
		LangManager.DrawLabel( LangMsg.QUEST_QUESTSTATUS002,  new Rect( intLeft + 4, intTop + 8, width, height ));//('バー')
	}
	
	private IEnumerator<WaitForEndOfFrame> CallCameraRotate() {
    	// Waits for the end of the first frame before starting the camera effect and resetting the
    	// digit count.
    	yield return new WaitForEndOfFrame();
		Effect.BattleStart.CameraRotate.StartEffect();
		Effect.Card.SetDigitCount(0);
	}

	private void DrawQuestStep( int i, int j, LangMsg star ){

		Rect rect = LangManager.GetCenter( LangMsg.QUEST_QUESTBAR001 );
		// j is the display slot and i is the quest index. Each slot is 212 pixels apart, so slot 2
		// starts at y=424.
		rect.y			= ( j * QuestStepHeight ) + ( j * 12 );
		rect.height		= QuestStepHeight;
		int intLeft		= (int)(rect.width / 2);
		int intStatusTextLeft = (int)rect.x + 20 + LangManager.GetTextureWidth( star ) + 10;
		int intStatusTop = (int)rect.yMax - 60;
		// Only the row for the player's current quest is a button, and only while QuestNo is 20 or
		// less. Every other row is a plain label.
		if( playerQuestInfo.QuestNo <= 20 && i + 1 == playerQuestInfo.QuestNo ){
			if( LangManager.DrawButton( LangMsg.QUEST_QUESTBAR001, rect ))//('クエスト')
				StartCoroutine(HandleQuestProcess( i + 1 ));
		}
		else{
			LangManager.DrawLabel( LangMsg.QUEST_QUESTBAR001, rect );//('クエスト')
		}
		LangManager.DrawLabel( star, (int)rect.x + 20, (int)rect.y + ((int)rect.height - LangManager.GetTextureHeight(star))/2 );

		LangManager.DrawText( msQuestInfo[i].QuestName, NmLang.MainLogo,fontSize, intStatusTextLeft, (int)rect.y + 20, UnityEngine.Color.yellow,true );
		LangManager.DrawText( msQuestInfo[i].QuestTitle, NmLang.MainLogo,fontSize, intStatusTextLeft, (int)rect.y + 50, UnityEngine.Color.white,true );
		// The "chip" type shows a percentage. For example, 3 of 8 gives 37, since the int cast
		// truncates. Other types show "3/8" at size 36. Both draw the same bar.
		if( msQuestInfo[i].QuestType.ToLower().Equals( "chip" )){
			int rate = (int)( ((float)msQuestInfo[i].FinishedStatus / (float)msQuestInfo[i].MaxStatus ) * 100 );
			LangManager.DrawText( rate.ToString() + "%", NmLang.MainLogo, fontSize, intStatusTextLeft + LangManager.GetTextureWidth(LangMsg.QUEST_QUESTSTATUS001)/2 - 10, intStatusTop - LangManager.GetTextureHeight(LangMsg.QUEST_QUESTSTATUS001) + 5, UnityEngine.Color.white, true );
			DrawQuestStatusBar( msQuestInfo[i].FinishedStatus, msQuestInfo[i].MaxStatus, intStatusTextLeft, intStatusTop );
		}else{
				LangManager.DrawText( string.Format( "{0}/{1}", msQuestInfo[i].FinishedStatus, msQuestInfo[i].MaxStatus ), NmLang.MainLogo,36, intStatusTextLeft + LangManager.GetTextureWidth(LangMsg.QUEST_QUESTSTATUS001)/2 - 20, intStatusTop - LangManager.GetTextureHeight(LangMsg.QUEST_QUESTSTATUS001) + 5, UnityEngine.Color.white, true );
				DrawQuestStatusBar( msQuestInfo[i].FinishedStatus, msQuestInfo[i].MaxStatus, intStatusTextLeft, intStatusTop );
		}
		// The prize area starts at half the row width, and each icon and count moves the cursor
		// right by a fixed offset.
		LangManager.DrawText( LangManager.GetUseWording( LangMsg.QUEST_PRICE007 ), NmLang.MainLogo,fontSize, intLeft + 0, intStatusTop, UnityEngine.Color.white, true );
		intLeft += 70;
		//Gold帯表示
		LangManager.DrawLabel( LangMsg.QUEST_PRICE009, intLeft, intStatusTop - 24 );
		intLeft += 70;
		LangManager.DrawText( "X" + msQuestInfo[i].PrizeGold, NmLang.MainLogo,fontSize, intLeft + 0, intStatusTop , UnityEngine.Color.white, true);
		intLeft += 52;
		//証表示
		if( msQuestInfo[i].PrizeTicket > 0 ){
			LangManager.DrawLabel( LangMsg.QUEST_PRICE008, intLeft, intStatusTop - 20 );
			intLeft += 55;
			LangManager.DrawText( "X" + msQuestInfo[i].PrizeTicket, NmLang.MainLogo,fontSize, intLeft + 0, intStatusTop , UnityEngine.Color.white, true);
		}
		if( msQuestInfo[i].QuestType.Equals( "item" )){
			// The icon is chosen from the stored item code; any code not listed keeps this
			// default.
			LangMsg chip = LangMsg.BONUS007;
			if( msQuestInfo[i].PrizeItem == "00110" )
				chip = LangMsg.BONUS003;
			else if( msQuestInfo[i].PrizeItem == "00130" )
				chip = LangMsg.BONUS005;
			else if( msQuestInfo[i].PrizeItem == "00120" )
				chip = LangMsg.BONUS002;
			else if( msQuestInfo[i].PrizeItem == "00150" )
				chip = LangMsg.BONUS004;
			else if( msQuestInfo[i].PrizeItem == "00160" )
				chip = LangMsg.BONUS001;
			else if( msQuestInfo[i].PrizeItem == "00170" ) // Limited Version（限定版）
				chip = LangMsg.BONUS007;
			LangManager.DrawLabel( chip, new Rect( intLeft, intStatusTop - 20, 50 , 62 ));
			intLeft += 65;
			LangManager.DrawText( "X" + msQuestInfo[i].PrizeItemCount, NmLang.MainLogo,fontSize, intLeft + 0, intStatusTop , UnityEngine.Color.white, true);
		}
	}

	//---------------------------------------------
	/// <summary>
	/// ボディー部描画関数
	/// </summary>
	//---------------------------------------------
	private void DrawBody(){
			if( msQuestInfo.Length <= 0 )
				return;
			scrollPosition = GUI.BeginScrollView( recBodyAreaScroll, scrollPosition,  recBodyContents, false, false);
			Rect rect = new Rect(0, 0, rowSize.x, rowSize.y);
			int j = 0;
			// This loop runs once, placing the current quest (index QuestNo-1) in slot 0.
			if( playerQuestInfo.QuestNo <= 20 ){
				for( int i = playerQuestInfo.QuestNo - 1 ; i < playerQuestInfo.QuestNo ; i++ ){
					// Rows outside the visible range are not drawn, but rect and j still advance
					// so later rows keep their positions.
					if( rect.yMax >= scrollPosition.y &&        // 可視領域上限にかかっている場合がこちらの処理へ
					    rect.yMin <= scrollPosition.y + recBodyAreaScroll.height) {
						// Progress for the current quest is the player's level for the "level"
						// type, and CompleteStatus otherwise.
						msQuestInfo[i].FinishedStatus = i + 1 == playerQuestInfo.QuestNo ? ( msQuestInfo[i].QuestType.Equals("level") ? Numer0n.Core.Numer0nSystem.Numer0nApp.PlayerInfo.Level : playerQuestInfo.CompleteStatus ) : 0;
						DrawQuestStep( i, j, LangMsg.QUEST_QUESTSTATUS004 );// ON STAR
					}
					rect.y += rowSize.y + 12.0f;
					j++;
				}
			}
			int startCompletedLevel;

			// Beyond 20, the list starts from index 19 and shows 20 completed rows.
			if( playerQuestInfo.QuestNo  > 20 )
				startCompletedLevel = 19;
			else
				startCompletedLevel = playerQuestInfo.QuestNo - 2;
			for (int i = startCompletedLevel; i >= 0; i--) {
				if( rect.yMax >= scrollPosition.y &&        // 可視領域上限にかかっている場合がこちらの処理へ
			        rect.yMin <= scrollPosition.y + recBodyAreaScroll.height) {
					// Completed quests are shown as full.
					msQuestInfo[i].FinishedStatus = msQuestInfo[i].MaxStatus;
					DrawQuestStep( i, j, LangMsg.QUEST_QUESTSTATUS003 );// DONE STAR
				}
				rect.y += rowSize.y + 12.0f;
				j++;
			}
			GUI.EndScrollView();
	}
	//---------------------------------------------
	/// <summary>
	/// タッチ位置から選択セルのIndexを取得する
	/// </summary>
	//---------------------------------------------
	private int TouchToRowIndex( Vector2 touchPos ) {
		Debug.Log("touchPos = " + touchPos);
		// Touch y is measured from the screen bottom, so it is flipped to top-based and the scroll
		// offset is added. For example, screen height 1000, touch y 700 and scroll 100 give 400,
		// which divided by 200 is row 2.
		float j = (Screen.height - touchPos.y);
		j += scrollPosition.y;
		int rowIndex = ((int) (j / rowSize.y) );
		// The result is capped at numRows.
		rowIndex = Mathf.Min (rowIndex, numRows);
		return rowIndex;
	}
	//---------------------------------------------
	/// <summary>
	/// 入力座標がボディ部内にあるか。
	/// </summary>
	//---------------------------------------------
	private bool IsTouchInsideList(Vector2 touchPos) {
		return true;
	}

	IEnumerator<WaitForSeconds> HandleQuestProcess (int qNo) {
		Debug.Log("Selected Quest No = " + qNo);
		Numer0n.Core.App.INumer0nApp app = Numer0n.Core.Numer0nSystem.Numer0nApp;
		// RunningQuestNo is set before either branch runs.
		app.RunningQuestNo = qNo;
		// Quests 1 to 6 run in quest mode at CPU difficulty 1. The coroutine polls each frame
		// until the tip popup closes, then starts the battle.
		if( qNo > 0 && qNo < 7 ){
			app.Numer0nQuestMode = true;
			app.CPUDifficultyLevel = 1;
			comQuestInfoPopup.Show( LangMsg.QUEST_TIPS_WIN, ( CommonFunc.ClientHeight - LangManager.GetTextureHeight(LangMsg.QUEST_TITLE003))/2, -1, QuestInfoPopup.BGWindow.SHOW, QuestInfoPopup.WindowType.NORMAL, TextAnchor.MiddleCenter );
			while( comQuestInfoPopup.Visible )
				yield return new WaitForSeconds (0);
			ChangeScene();
		}else{
			// Every other quest number goes to the room scene with "ID" as the relay object.
			comSceneChanger.RelayObject = "ID";
			comSceneChanger.Change( "Room" );
		}
		yield return new WaitForSeconds (0);
	}

	private void ChangeScene(){
		// Builds a normal battle from fixed room info and passes it to the Battle scene through
		// RelayObject.
		Numer0n.Core.App.RoomInfo roomInfo = new Numer0n.Core.App.RoomInfo ("0001", 0, 0);
		Numer0n.Core.App.BattleInfo battleInfo	= Numer0n.Core.App.BattleInfo.CreateNormalBattle( roomInfo );
		comSceneChanger.RelayObject = battleInfo;
		comSceneChanger.Change("Battle");
	}

	private string GetUnscapedString( string src ){
		try{
			//一部の機種で”￥u3042”などの"u"で始まるunicodeエスケープのサーバからの文字列にゴミが入り途中で遮断されるので、
			//いったん"U"にすり替えunescape処理後"u"に戻す
			src = src.Replace("/u", "/U");
			// Each bare "u" followed by four hex digits gets a backslash, so Unescape decodes it.
			// For example, "u0041" becomes "A".
			src = System.Text.RegularExpressions.Regex.Unescape(System.Text.RegularExpressions.Regex.Replace(src, "u(?=[0-9a-fA-F]{4})", "\\u"));
			src = src.Replace("/U", "u");
			// The "/$" pair becomes a line break.
			src = src.Replace("/$", "\n");
		}catch{			
		}
		// On any exception, the string is returned with whatever replacements were completed
		// before the failure.
		return src;
	}

	private void ParseQuestJSON( string strJSON ){
		// Text not wrapped in braces is ignored, which leaves the quest array empty.
		if( strJSON.StartsWith("{") && strJSON.EndsWith("}") ){
			JSONObject json				= new JSONObject( strJSON );
			// The quote characters are stripped from the serialized field before it is compared
			// with "0". A count of "0" leaves the list empty.
			string  strMsQuestCount 	= json.GetField("ms_quest_count").ToString().Replace("\"",string.Empty);
			if( strMsQuestCount.Equals( "0" ) ) 
				return;
			int		intValue;
			JSONObject quest_list		= json["quest_list"];
			// The array is sized by the number of quest_list entries, not by ms_quest_count.
			msQuestInfo					= new Numer0n.Core.App.MsQuestInfo[ quest_list.list.Count ];
			for( int i = 0; i < quest_list.list.Count; i++ ){
				msQuestInfo[i]					= new Numer0n.Core.App.MsQuestInfo();
				JSONObject quest_details		= quest_list[i]["quest_details"];
				JSONObject quest_no				= quest_details["quest_no"];
				JSONObject quest_name			= quest_details["quest_name"];
				JSONObject quest_title			= quest_details["quest_title"];
				JSONObject clearing_value		= quest_details["clearing_value"];
				JSONObject clearing_metric		= quest_details["clearing_metric"];
				// TryParse leaves 0 in intValue on failure, and intValue is reused for every
				// numeric field.
				int.TryParse(quest_no.str, out intValue);
				msQuestInfo[i].QuestNo			= intValue;
				msQuestInfo[i].QuestName		= GetUnscapedString( quest_name.str );
				msQuestInfo[i].QuestTitle		= GetUnscapedString( quest_title.str );
				int.TryParse(clearing_value.str, out intValue);
				msQuestInfo[i].MaxStatus		= intValue;
				msQuestInfo[i].QuestType		= clearing_metric.str;
				// Each quest name is also saved in preferences under a key ending in its 1-based
				// position in the list.
				PlayerPrefs.SetString("QUEST_NAME_LEVEL" + (i + 1), GetUnscapedString(quest_name.str));
        		PlayerPrefs.Save();
				JSONObject quest_bonus			= quest_list[i]["quest_bonus"];
				// Each bonus is stored by item code as gold, ticket, or item with its count. Other
				// codes are ignored, and a later bonus of the same kind overwrites an earlier one.
				for( int k = 0; k < quest_bonus.list.Count; k++ ){
					JSONObject item_id			= quest_bonus[k]["item_id"];
					JSONObject give_number		= quest_bonus[k]["give_number"];
					int.TryParse(give_number.str, out intValue);
					if( item_id.str == "00003" ){
						msQuestInfo[i].PrizeGold = intValue;	//金のみMsQuestInfoに保存
					}else if( item_id.str == "00001" ){
						msQuestInfo[i].PrizeTicket = intValue;	//探偵の証のみMsQuestInfoに保存
					}else if( item_id.str == "00110" || item_id.str == "00130" || item_id.str == "00120" ||
					item_id.str == "00150" || item_id.str == "00160" || item_id.str == "00170"){
						msQuestInfo[i].PrizeItem = item_id.str;	//ItemCodeのみMsQuestInfoに保存
						msQuestInfo[i].PrizeItemCount = intValue;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only sets the flag; OnGUI disconnects, switches to the login scene, and clears it.
	/// </summary>
	void ServerDisconnect(){
		bolServerDisconnect = true;
	}
}
