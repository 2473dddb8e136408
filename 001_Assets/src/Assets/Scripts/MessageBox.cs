/*
 * Queues message boxes by message ID and draws them on each OnGUI pass, all at the same window
 * rectangle centred in Start. Show appends a MsgBoxManager with a fresh window ID. OnGUI drops
 * entries whose state is Close, then draws the rest, and WinFunc looks each one up by its ID to
 * draw its text and buttons. Pressing a button starts a fade that lowers the box's alpha on every
 * draw; once it falls below zero the box is marked Close and is removed on the next pass.
 */
using UnityEngine;
using System.Collections.Generic;
using Numer0n.Core;

/**
 * メッセージボックス
 */
public class MessageBox : MonoBehaviour
{
	/// <summary>通信エラー</summary>
	public const string CON_COMMUNICATION_ERR = "0001";
	/// <summary>IDかパスワードが違う</summary>
	public const string CON_ID_PW_ERR = "0002";
	/// <summary>ログインエラー</summary>
	public const string CON_LOGIN_ERR = "0003";
	/// <summary>ユーザー名が登録済み</summary>
	public const string CON_ACCOUNT_REPETITION_ERR = "0004";
	/// <summary>アカウント作成お知らせ</summary>
	public const string CON_ACCOUNT_CREATION_END_ERR = "0005";
	/// <summary>同じアカウントが多重ログインしている</summary>
	public const string CON_DUPLEX_LOGIN_ERR = "0006";
	/// <summary>ゴールドが不足している場合に表示する</summary>
	public const string CON_INSHUFFICIENCY_GOLD_ERR = "0007";
	/// <summary>購入がキャンセル、またはまだ購入されていない場合に表示する</summary>
	public const string CON_PURCHASE_NOT_COMPLETE_ERR = "0008";
	/// <summary>10戦してない場合に表示する</summary>
	public const string CON_RATING_RESTRICTION_ERR = "0009";
	/// <summary>アイテムが既に取得されている場合に表示する</summary>
	public const string CON_ACQUIRE_ITEM_ERR = "0010";
	/// <summary>購入処理そのものが失敗した場合に表示する</summary>
	public const string CON_PURCHASE_NOT_POSSIBLE_ERR = "0011";
	/// <summary>通信対戦へ行く際にサーバーに行けなかったらこれ</summary>
	public const string CON_NETWORK_SEARCH_ERR = "0012";
	/// <summary>対戦中に画面外へ行ったら出すメッセージ</summary>
	public const string CON_BATTLE_OUTSIDE_ERR = "0013";
	/// <summary>対戦中にバトルリタイアした時のメッセージ</summary>
	public const string CON_BATTLE_RETIRE_ERR = "0014";
	/// <summary>ユーザー名が重複した時のメッセージ</summary>
	public const string CON_INVITEE_ERR = "0015";
	/// <summary>APPのバージョンが低い場合に表示する</summary>
	public const string CON_APP_VERSION_ERR = "0016";


	// アプリのストアURL
	
	public const string CON_APP_SITE_URL = "http://itunes.apple.com/jp/app/numer0n-numeron/idYOUR_APP_STORE_ID?mt=8";
	public const string CON_APP_SITE_GOOGLE_URL = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";

	/// <summary>ユーザー名重複</summary>
	public const string DUPLICATE_USERNAME_ERR = "0101";

	/// <summary>表示中のメッセージボックスウィンドウの管理クラス</summary>
	class MsgBoxManager : System.IDisposable
	{
		/// <summary>
		/// Set once the texture load has been tried, so a missing resource is not looked up again
		/// on each Tex access.
		/// </summary>
		bool bolTexLoaded;
		Texture2D tex;

		/// <summary>
		/// MsgBoxState is not set here, so a new box starts in Show, the enum's first value.
		/// </summary>
		public MsgBoxManager(string strLng, string strMsgID, int intWinID)
		{
			this.Language = strLng;
			this.MsgID = strMsgID;
			this.WinID = intWinID;
			this.Alpha = 1.0f;

			this.bolTexLoaded = false;
		}

		public string Language { get; set; }
		public string MsgID { get; set; }
		public Texture2D Tex
		{  
			get 
			{
				if(!bolTexLoaded) {
					// ID "0007" with a given language loads that language's msg/0007 from
					// Resources.
					string strPath = string.Format("{0}/msg/{1}", Language, MsgID);
					tex = Resources.Load(strPath) as Texture2D;
					bolTexLoaded = true;
				}
				
				return tex;
			}
		}
		public int WinID { get; set; }

		/// <summary>α値</summary>
		public float Alpha { get; set; }

		/// <summary>メッセージボックスウィンドウの表示状態</summary>
		public MsgBoxState MsgBoxState { get; set; }

		/// <summary>
		/// 言語ごとのエラー文を描写する
		/// </summary>
		/// <returns>描写したか</returns>
		public bool DrawErrorMessage(Rect rctWindow)
		{
			bool bolRet = true;
			// The message must exist as a LangMsg member named Message plus the ID; for example,
			// ID 0007 looks up Message0007.
			string strMsgID = string.Format("Message{0}", this.MsgID);
			Rect rctDraw = new Rect(
				rctWindow.x + rctWindow.width/2.0f,
				rctWindow.y + rctWindow.height/2.0f,
				0.0f,
				0.0f
				);

			try
			{
				// Enum.Parse throws when no member has that name. The catch turns that, or any
				// drawing failure, into a false return so the caller can show the raw ID instead.
				LangMsg enErrMsg = (LangMsg)System.Enum.Parse(typeof(LangMsg), strMsgID);
				LangManager.Draw(enErrMsg, rctDraw);
			}
			catch
			{
				bolRet = false;
			}
		  	return bolRet;

		}


		/// <summary>
		/// クラス破棄時に呼ぶ関数
		/// </summary>
		public void Dispose() {
			tex = null;
		}
	};

	/// <summary>
	/// Next window ID to hand out. Start sets it to 100 and Show increments it, so each box shown
	/// during this component's life gets its own ID.
	/// </summary>
	private System.Int32 intWinID;
	/// <summary>表示中のメッセージボックスリスト</summary>
	private List<MsgBoxManager> lstMsgBox = new List<MsgBoxManager>();
	/// <summary>
	/// Window rectangle shared by every box and centred once in Start; button and text positions
	/// are offsets from its top-left corner.
	/// </summary>
	private Rect rctWindow = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
	/// <summary>メッセージボックスウィンドウの表示状態</summary>
	private enum MsgBoxState
	{	
		/// <summary>表示している状態</summary>
		Show,
		/// <summary>閉じるとき</summary>
		Closing,
		/// <summary>閉じた状態</summary>
		Close
	};
	
	/// <summary>
	/// メッセージボックスのウィンドウ数
	/// </summary>
	public int MessageBoxNum
	{
		get { return lstMsgBox.Count; }
	}
	
	// Use this for initialization
	void Start ()
	{
		intWinID = 100;
		rctWindow = LangManager.GetCenter(LangMsg.Window);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// メッセージボックスを表示する
	/// </summary>
	/// <param name="strLng">表示言語</param>
	/// <param name="strMsgID">エラーID</param>
	public void Show(string strLng, string strMsgID)
	{
		// Boxes are not deduplicated, so showing the same ID twice queues two windows.
		lstMsgBox.Add(new MsgBoxManager(strLng, strMsgID, intWinID));
		intWinID++;
	}
	
	/// <summary>
	/// すべてのメッセージウィンドウを閉じる
	/// </summary>
	public void Reset()
	{	
		// Removes every box immediately, with no fade.
		lstMsgBox.Clear();
	}
	
	/// <summary>
	/// OnGUIイベント関数
	/// </summary>
	void OnGUI()
	{
		// Every position drawn below is in client coordinates, which this matrix maps to the
		// screen.
		GUI.matrix = CommonFunc.GetClientMatrix();
		
		//リスト内に閉じているウィンドウが見つかったら消す
		var lstResult = lstMsgBox.FindAll(ele => ele.MsgBoxState == MsgBoxState.Close);
		foreach(var objResult in lstResult)
		{
			objResult.Dispose();
			lstMsgBox.Remove(objResult);
		}
		
		
		foreach(var objBox in lstMsgBox)
		{
			// Each box's alpha tints everything WinFunc draws for it, which is how the closing
			// fade becomes visible.
			GUI.color = new Color(1f, 1f, 1f, objBox.Alpha);
			GUI.depth = -1;
			var style = new GUIStyle();
			style.normal.background = LangManager.GetNormalTexture(LangMsg.Window);
			WinFunc(objBox.WinID);
		}
	}

	void WinFunc(System.Int32 winID)
	{
		LangManager.Draw(LangMsg.Window, rctWindow);
		
		//メッセージボックスを探し
		var objRes = lstMsgBox.Find(ele => ele.WinID == winID);
		if (objRes != null)
		{
			// Anchors the message at the window's horizontal centre, 70 px above its vertical
			// centre, before offsetting by the window position.
			Rect rctErrMsg = new Rect(rctWindow.width / 2.0f, rctWindow.height / 2.0f-70, 0, 0);
			
			rctErrMsg = ConvertWindowPosition(rctErrMsg);
			if (!objRes.DrawErrorMessage(rctErrMsg))
			{
				// Used when no matching LangMsg exists: the raw ID is drawn as plain text.
				rctErrMsg = ConvertWindowPosition(new Rect(300, 200, 200, 30));
            	LangManager.DrawText(objRes.MsgID, NmLang.en, 20, rctErrMsg);
			}

			if (objRes.MsgBoxState == MsgBoxState.Closing)
			{
				// Fades by 0.05 per draw while closing. Starting from 1.0, it takes about 20 draws
				// to drop below zero, and the next OnGUI then removes the box.
				objRes.Alpha -= 0.05f;
				if (objRes.Alpha < 0.0f)
				{
					objRes.MsgBoxState = MsgBoxState.Close;
				}
			}
		}

		//OKボタンの描写（特殊処理。）
		if(objRes.MsgID == CON_APP_VERSION_ERR)
		{		
			// The site button ends 20 px left of the window's centre line and Cancel starts 20 px
			// right of it; both sit 70 px above the window's bottom edge.
			int intLeft = (LangManager.GetTextureWidth(LangMsg.Window) / 2 - 20) - LangManager.GetTextureWidth(LangMsg.MsgBox_SiteButton);
			int intTop = LangManager.GetTextureHeight(LangMsg.Window) - 70 - 
				LangManager.GetTextureHeight(LangMsg.MsgBox_SiteButton);
			
			ConvertWindowPosition(ref intLeft, ref intTop);

			if(LangManager.DrawButton(LangMsg.MsgBox_SiteButton, intLeft, intTop))
			{
				Application.OpenURL(Numer0nSystem.Numer0nLogin.UpdateURL);
			}

			intLeft = LangManager.GetTextureWidth(LangMsg.Window) / 2 + 20;
			intTop = LangManager.GetTextureHeight(LangMsg.Window) - 70 - 
				LangManager.GetTextureHeight(LangMsg.CancelButton);
			
			ConvertWindowPosition(ref intLeft, ref intTop);

			if (LangManager.DrawButton(LangMsg.CancelButton,
					intLeft,
					intTop))
			{
				// Only starts the fade; the box stays in the list until it reaches Close.
				objRes.MsgBoxState = MsgBoxState.Closing;
			}
		}
		else
		{
			// OK is centred horizontally within the window texture's width.
			int intLeft = LangManager.GetLeftCenter(LangMsg.OkButton,
				LangManager.GetTextureWidth(LangMsg.Window));
			int intTop = LangManager.GetTextureHeight(LangMsg.Window) - 70 - 
				LangManager.GetTextureHeight(LangMsg.OkButton);
			
			ConvertWindowPosition(ref intLeft, ref intTop);
	    	if (LangManager.DrawButton(LangMsg.OkButton,
					intLeft,
					intTop))
			{
				objRes.MsgBoxState = MsgBoxState.Closing;
			}
		}	 
	}

	/// <summary>
	/// ウィンドウ中心を原点とした座標計算をする
	/// </summary>
	/// <param name="rctSource">変換元矩形</param>
	/// <returns>変換後矩形</returns>
	private Rect ConvertWindowPosition(Rect rctSource)
	{
		Rect rctConvert;

		rctConvert = new Rect(
			rctSource.x + rctWindow.x,
			rctSource.y + rctWindow.y,
			rctSource.width,
			rctSource.height
			);

		return rctConvert;
	}
	
	/// <summary>
	/// ウィンドウ中心を原点とした座標計算をする
	/// </summary>
	/// <param name="intLeft">横位置の参照渡し変数</param>
	/// <param name="intTop">縦位置の参照渡し変数</param>
	private void ConvertWindowPosition(ref int intLeft, ref int intTop)
	{
		// Adds the window's top-left corner, which turns window-relative positions into client
		// positions.
		intLeft = intLeft + (int)rctWindow.x;
		intTop = intTop + (int)rctWindow.y;
	}
	
	/// <summary>
	/// クラスが破棄された時にコールされる
	/// </summary>
	private void OnDestroy()
	{
		// Disposes and removes each remaining box so no texture reference outlives the component.
		while(lstMsgBox.Count > 0)
		{
			lstMsgBox[0].Dispose();
			lstMsgBox.RemoveAt(0);
		}
	}
}
