/*
 * Draws the local player's profile window with immediate-mode GUI: the icon, name, ID, level and
 * experience bar, currency, item counts and battle statistics. Show resets the horizontal position
 * so the window slides in from the right edge. Each OnGUI frame moves it toward its centered
 * position before laying out every element relative to it. The status-change window started from
 * here shares state through bolUserStatusChange. When that window closes, the cached icon is
 * dropped so it reloads with the updated profile.
 */
using Numer0n.Core.Ms;
using Numer0n.Core;
using Numer0n.Core.App;
using UnityEngine;

public class ProfileScript : MonoBehaviour 
{
	/// <summary>
	/// Not read or written by the methods shown.
	/// </summary>
	public string strReturn = string.Empty;
	
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;
	private MessageBox comMsgBox;
	private UserStatusChange comUserStatusChange;
	private bool bolUserStatusChange = false;
	private UserIconImage userIcon;//ユーザー画像(120x120)
	private UserIconImage faceIcon;
	/// <summary>
	/// Current x of the sliding window; Show sets it to the client width and OnGUI moves it each
	/// frame.
	/// </summary>
	private int avecPointX;
	private const string CON_ICON_MAN = "998";
	private const string CON_ICON_WOMAN = "999";
	private const int CON_FNAME_MAN = 22;
	private const int CON_FNAME_WOMAN = 23;
	private GUIStyle Font14Right;
	private GUIStyle Font21Right;
	private GUIStyle Font21Left;
	private GUIStyle Font26Right;
	private GUIStyle Font12;
	private GUIStyle gsIconFrame;
	private GUIStyle gsUserNameField;
	private Texture2D texUserNameField;
	
	
	public bool IsEnable { get; private set; }

	//---------------
	
	// コンストラクタ
	//---------------
	private void Awake()
	{
		Font14Right = FontStyleManager.Create(FontType.Font14, Color.white, TextAnchor.UpperCenter, TextClipping.Overflow);
		Font21Right = FontStyleManager.Create(FontType.Font21, Color.white, TextAnchor.MiddleRight, TextClipping.Overflow);
		// Despite its name, this style uses the 26 font.
		Font21Left = FontStyleManager.Create(FontType.Font26,Color.white,TextAnchor.UpperLeft,TextClipping.Overflow);
		Font26Right = FontStyleManager.Create(FontType.Font26, Color.white, TextAnchor.MiddleRight, TextClipping.Overflow);
		Font12 = FontStyleManager.Create(FontType.Font12,Color.white,TextAnchor.UpperCenter,TextClipping.Overflow);
		
		// A 1x1 white texture serves as a plain background for the name field style.
		texUserNameField = new Texture2D(1,1);
		texUserNameField.SetPixel(0,0,Color.white);
		texUserNameField.Apply(true);
		gsUserNameField = FontStyleManager.Create(FontType.Font34, Color.black, TextAnchor.MiddleLeft, TextClipping.Clip);
		gsUserNameField.normal.background = texUserNameField;		
	}
	
	//-----------------
	// 処理開始
	//-----------------
	private void Start() 
	{
		// Components are looked up by type name on the same GameObject; any that are missing leave
		// the field null.
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comMsgBox = GetComponent("MessageBox") as MessageBox;
		comUserStatusChange = GetComponent("UserStatusChange") as UserStatusChange;
		bolUserStatusChange = false;
		IsEnable = false;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		
	}
	
	//------------
	// 表示する
	//-----------
	public void Show()
	{
		// Starts the slide-in fully off the right edge.
		avecPointX = CommonFunc.ClientWidth;
		IsEnable = true;		
	}
	
	//-----------------
	// キャンセルする
	//-----------------
	public void Close()
	{
		IsEnable = false;
		// Also hides the status-change window, which the close button in OnGUI does not do.
		comUserStatusChange.Close();
	}
	
	//-----------------
	// 画面描画する
	//-----------------
	public void OnGUI()
	{
		if(!this.IsEnable)
		{
			return ;
		}
		GUI.matrix = CommonFunc.GetClientMatrix();
		GUI.depth = -1;
		
		
		// Tracks a status change started from this window.
		if(bolUserStatusChange)
		{
			//ステータス変更中。
			if(!comUserStatusChange.IsEnable)
			{
				if(userIcon != null)
				{
					// Once the status window has closed, the icon is disposed and nulled so the
					// code below fetches it again for the possibly changed profile.
					userIcon.Dispose();
				}
				userIcon = null;
				bolUserStatusChange = false;
			}
			else
			{
				//UIがはじかれないように。
				GUI.enabled = false;
			}
		}
		
		// The centered window rectangle is the slide target.
		Rect rctBase = LangManager.GetCenter(LangMsg.TallWindow);
		// Moves 60 per frame while more than 100 left of the target, then 2 per frame, clamped at
		// the target. Example: a target x of 100 from 640 steps 580 … 220, 160, 158, … 100.
		if(avecPointX > rctBase.x+100)
		{
			avecPointX -= 60;
		}
		else
		{
			avecPointX -= 2;
		}
		if(avecPointX < rctBase.x)
		{
			avecPointX = (int)rctBase.x;
		}
		rctBase.x = avecPointX;
		LangManager.DrawLabel(LangMsg.TallWindow, (int)rctBase.x, (int)rctBase.y);
			
		//ユーザーアイコン
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		PlayerInfo info = app.PlayerInfo;
		if(info.PlayerKind == PlayerKind.Guest)
		{
		}
		// The icon is requested once and cached until disposed.
		if(userIcon == null)
		{
			userIcon = new UserIconImage();
			userIcon.GetIconTexture(info);
		}
		
		// The icon is hidden while the status-change window is open.
		if(userIcon.IsDone && !comUserStatusChange.IsEnable)
		{
			Rect rctIcon = new Rect(60 + rctBase.x, 50 + rctBase.y, 90, 90);
			GUI.DrawTexture(rctIcon, userIcon.IconTexture, ScaleMode.ScaleToFit);
		}
		
		//ステータス変更ボタン
		LangManager.DrawText(info.UserName, NmLang.en, 26, (int)(160+rctBase.x),(int)(80+rctBase.y));
		if(LangManager.Draw(LangMsg.Profile_SetProfileButton, 360 + (int)rctBase.x, 38 + (int)rctBase.y))
		{
			//ステータス変更
			bolUserStatusChange = true;
			// Sets the flag first, so the next frames disable this window's controls and later
			// detect the close.
			comUserStatusChange.Show();
		}
		//IDとか
		LangManager.Draw(LangMsg.Profile_ID, 160 + (int)rctBase.x, 48 + (int)rctBase.y);
		LangManager.DrawText(info.UserID, NmLang.en , 21, 350+ (int)rctBase.x, 60+ (int)rctBase.y, TextAnchor.MiddleRight);		
		//レベル表示
		LangManager.Draw(LangMsg.Profile_Lv, 160 + (int)rctBase.x, 120 + (int)rctBase.y);
		LangManager.DrawText(info.Level.ToString(), NmLang.en, 21, 230 + (int)rctBase.x, 133 + (int)rctBase.y, TextAnchor.MiddleRight);
		LangManager.Draw(LangMsg.TimeBarBase, 230 + (int)rctBase.x, 107 + (int)rctBase.y);
		//経験値゛
		MsLevel level = Numer0nSystem.Instance.MsManager.MsLevel;
		MsLevelItem itemLevel = level.Items.Find(delegate(MsLevelItem ele){
			return (ele.Level == info.Level);
		});
		// The bar is drawn only when a level row matching the player's level exists.
		if(itemLevel != null){
			double expNow = info.Exp;
			double expMin = itemLevel.Low;
			double expMax = itemLevel.High;
			NmStyle style = MngStyle.GetStyle(StyleName.TimeBarLine);
			int intEXPWidth;
			if(itemLevel != null && expNow-expMin != 0 )
			{
				// The filled width is proportional to progress within the level. Example: Low 100,
				// High 200, Exp 150 and a style width of 300 give 150.
				intEXPWidth = (int)(style.Width * ((expNow-expMin)/(expMax-expMin) ));
			}
			else
			{
				intEXPWidth = 0;
			}
			LangManager.Draw(LangMsg.TimeBarLine, new Rect(247 + (int)rctBase.x, 107 + (int)rctBase.y, intEXPWidth, LangManager.GetTextureHeight(LangMsg.TimeBarLine)));
		}
		DrawCommon.DrawGold(info, 50 + (int)rctBase.x , 165+(int)rctBase.y, 240);
		DrawCommon.DrawTicket(info, 50 + (int)rctBase.x ,205+(int)rctBase.y, 240);
		DrawCommon.DrawChip(info, 310 + (int)rctBase.x , 205+(int)rctBase.y, 240);
		
		//アイテム所持表示
		int intItemWidth = MngStyle.GetStyle(StyleName.Profile_ShuffleEnable).Width;
		int intItemWidthSpaceCenter = 10;//アイテム画像の横から横までのスペースの間の幅
		// Starts three item widths and two and a half gaps left of center, so the six items with
		// five gaps are centered. Example: width 80 and gap 10 give a total of 530, and 265 = 3 *
		// 80 + 25.
		int intItemFirstX = (int)rctBase.x + (int)rctBase.width / 2 - intItemWidth * 3 - (int)((intItemWidthSpaceCenter * 2.5));//アイテムを軸に補正。
		int intItemY = (int)rctBase.y + 260;
		//シャッフル
		var intItemX = intItemFirstX;
		LangManager.Draw(LangMsg.Profile_ShuffleEnable, intItemX , intItemY);
		LangManager.Draw(LangMsg.Profile_ItemNum, intItemX + 1, intItemY + 85);
		LangManager.DrawText(info.Item.Shuffle.ToString(), NmLang.en, 12, intItemX + 48, intItemY + 92, TextAnchor.UpperCenter);
		//ターゲットスコープ
		intItemX = intItemFirstX + (intItemWidth + intItemWidthSpaceCenter) * 1;
		LangManager.Draw(LangMsg.Profile_TargetEnable, intItemX , intItemY );
		LangManager.Draw(LangMsg.Profile_ItemNum, intItemX + 1, intItemY + 85);
		LangManager.DrawText(info.Item.Target.ToString(), NmLang.en, 12, intItemX + 48, intItemY + 92, TextAnchor.UpperCenter);
		//チェンジアイズ
		intItemX = intItemFirstX + (intItemWidth + intItemWidthSpaceCenter) * 2;
		LangManager.Draw(LangMsg.Profile_ChangeEnable, intItemX , intItemY );
		LangManager.Draw(LangMsg.Profile_ItemNum, intItemX + 1, intItemY + 85);
		LangManager.DrawText(info.Item.Change.ToString(), NmLang.en, 12, intItemX + 48, intItemY + 92, TextAnchor.UpperCenter);
		//ダブルアイズ
		intItemX = intItemFirstX + (intItemWidth + + intItemWidthSpaceCenter) * 3;
		LangManager.Draw(LangMsg.Profile_DoubleEnable, intItemX , intItemY );
		LangManager.Draw(LangMsg.Profile_ItemNum, intItemX + 1, intItemY + 85);
		LangManager.DrawText(info.Item.Double.ToString(), NmLang.en, 12, intItemX + 48, intItemY + 92, TextAnchor.UpperCenter);
		//ハイアンドロー
		intItemX = intItemFirstX + (intItemWidth + + intItemWidthSpaceCenter) * 4;
		LangManager.Draw(LangMsg.Profile_HighLowEnable, intItemX , intItemY );
		LangManager.Draw(LangMsg.Profile_ItemNum, intItemX + 1, intItemY + 85);
		LangManager.DrawText(info.Item.HighAndLow.ToString(), NmLang.en, 12, intItemX + 48, intItemY + 92, TextAnchor.UpperCenter);
		//スラッシュ
		intItemX = intItemFirstX + (intItemWidth + + intItemWidthSpaceCenter) * 5;
		LangManager.Draw(LangMsg.Profile_SlashEnable, intItemX , intItemY );
		LangManager.Draw(LangMsg.Profile_ItemNum, intItemX + 1, intItemY + 85);
		LangManager.DrawText(info.Item.Slash.ToString(), NmLang.en, 12, intItemX + 48, intItemY + 92, TextAnchor.UpperCenter);
		
		//対戦情報
		int ByY = (int)(rctBase.width) / 2;
		LangManager.Draw(LangMsg.Profile_BattleText, ByY + (int)rctBase.x, 400+ (int)rctBase.y );
		int intTextX = 100 + (int)rctBase.x;
		int intTextY = 440 + (int)rctBase.y;
		int intNumX = 500 + (int)rctBase.x;
		int intNumY = 450 + (int)rctBase.y;
		int intLineX = 90 + (int)rctBase.x;
		int intLineY = 468 + (int)rctBase.y;
		//罫線用幅
		int intLineHeight = LangManager.GetTextureHeight(LangMsg.Profile_Line);
		//対戦者数
		int intConCount = info.ConfrontCount;
		//勝利者数
		int intWinCount = info.WinCount;
		//ランキング
		string strRanking = "-";
		//1行目
		LangManager.Draw(LangMsg.Profile_BattleNum, intTextX, intTextY);
		LangManager.DrawText(intConCount.ToString(), NmLang.en, 26, intNumX, intNumY, TextAnchor.MiddleRight);
		Rect rctLine = new Rect(intLineX, intLineY, 440, intLineHeight);
		LangManager.Draw(LangMsg.Profile_Line, rctLine);
		//2行目
		LangManager.Draw(LangMsg.Profile_WinNum, intTextX, intTextY +40);
		LangManager.DrawText(intWinCount.ToString(), NmLang.en, 26, intNumX, intNumY+ 40, TextAnchor.MiddleRight);
		rctLine.y = intLineY + 40;
		LangManager.Draw(LangMsg.Profile_Line, rctLine);
		//3行目
		string strWinPer = "0";
		if(intConCount > 0)
		{
			// Rounds to a whole percent with Math.Round's default to-even midpoint rule, e.g. 2 of
			// 3 shows "67".
			strWinPer = System.Math.Round( (double)intWinCount / intConCount * 100).ToString();
		}
		LangManager.Draw(LangMsg.Profile_WinPer, intTextX, intTextY +80);
		LangManager.DrawText(strWinPer + "%", NmLang.en, 26, intNumX, intNumY+ 80, TextAnchor.MiddleRight);
		rctLine.y = intLineY + 80;
		LangManager.Draw(LangMsg.Profile_Line, rctLine);
		//4行目
		if(info.Ranking.ToString() != "0")
		{
			strRanking = info.Ranking.ToString();
		}
		LangManager.Draw(LangMsg.Profile_Ranking, intTextX, intTextY+ 120);
		LangManager.DrawText(strRanking, NmLang.en, 26, intNumX, intNumY+ 120, TextAnchor.MiddleRight);
		rctLine.y = intLineY + 120;
		LangManager.Draw(LangMsg.Profile_Line, rctLine);
		//5行目
		LangManager.Draw(LangMsg.Profile_TotalChip, intTextX, intTextY+ 160);
		LangManager.DrawText(info.TotalChipCount.ToString(), NmLang.en, 26, intNumX, intNumY+ 160, TextAnchor.MiddleRight);
		rctLine.y = intLineY + 160;
		LangManager.Draw(LangMsg.Profile_Line, rctLine);
		
		//戦績ボタン
		int intBtnX = LangManager.GetLeftCenter(LangMsg.Profile_TitleRoomButton, (int)rctBase.width);
		if(LangManager.Draw(LangMsg.Profile_TitleRoomButton, intBtnX+ (int)rctBase.x, 710+ (int)rctBase.y))
		{
			// The relay object tells the target scene which web page to show before the scene
			// switches.
			comSceneChanger.RelayObject = new WebPageViewManager(WebPageViewManager.PageType.Title);
			comSceneChanger.Change("BBS");
		}
		//戻るボタン
		intBtnX = LangManager.GetLeftCenter(LangMsg.CloseButton, (int)rctBase.width);
		
		if(LangManager.Draw(LangMsg.CloseButton, intBtnX+ (int)rctBase.x, 780 + (int)rctBase.y))
		{
			// Hides only this window, without calling Close.
			IsEnable = false;
		}
	}
	
	//-----------------------
	// ゲームオブジェクトを削除するとき
	//-----------------------
	private void OnDestroy()
	{
		// Releases the icon resources when the object is destroyed.
		if(userIcon != null)
		{
			userIcon.Dispose();
		}
		if(faceIcon != null)
		{
			faceIcon.Dispose();
		}
	}
	
}
