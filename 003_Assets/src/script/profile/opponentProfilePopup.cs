/*
 * Shows the opponent's profile in an OK-type popup built on PopupBaseScript, overriding its awake,
 * start and GUI hooks. SetOpponentInfo has to be called before the popup draws, because OnPopupGUI
 * reads opponentInfo on every call. Each call draws the background, the icon once loaded, six
 * label and value rows with separators, the last title when there is one, and an OK button that
 * closes the popup.
 */
using UnityEngine;
using Numer0n.Core.App;

/// <summary>
/// バトル画面の対戦相手のプロフィールポップアップ
/// </summary>
public class OpponentProfilePopup : PopupBaseScript
{
	/// <summary>
	/// 対戦相手情報
	/// </summary>
	private PlayerInfo opponentInfo;

	/// <summary>
	/// Created on the first GUI call and kept, so the icon is requested only once per popup
	/// instance.
	/// </summary>
	private UserIconImage opponentIcon;
	/// <summary>
	/// Vertical step between profile rows.
	/// </summary>
	private int PROFILE_DRAW_MARGIN = 61;

	public void SetOpponentInfo(PlayerInfo opponentInfo)
	{
		this.opponentInfo = opponentInfo;
	}

	// Use this for initialization
	override protected void OnPopupAwake()
	{
		base.PopupType = PopupType.OK;
	}
	
	// Use this for initialization
	override protected void OnPopupStart()
	{
		base.PopupWidth = 607 ;
		base.PopupHeight = 870 ;
		base.intWindowDrawDepth = -6;
	}
	
	override protected void OnPopupGUI()
	{
		GUI.depth = base.intWindowDrawDepth;
		Rect popup = new Rect(0, 0, 607, 870);

		LangManager.DrawLabel(LangMsg.CPU_PROFILE_BG, popup);
		
		//プロフィール表示
		int intDrawLeft_Label = 223;
		// Labels start at x 223; values are right-aligned to x 524 and sit 22 px lower; each
		// separator lies 49 px below its label's top.
		int intDrawTop_Label = 41;

		int intDrawLeft_Value = 524;
		int intDrawTop_Value = 63;
		
		Rect rect_line = new Rect(intDrawLeft_Label , intDrawTop_Label + 49, 365, 5);

		if(opponentIcon == null){
			opponentIcon = new UserIconImage();
			// The icon is drawn only after IsDone, so its area stays empty while it loads.
			opponentIcon.GetIconTexture(opponentInfo);
		}
		
		if(opponentIcon.IsDone){
			GUI.DrawTexture(new Rect(92,41, 100, 100), opponentIcon.IconTexture);
		}
		
		LangManager.Draw(LangMsg.Profile_LoginId, intDrawLeft_Label, intDrawTop_Label);
		LangManager.DrawText(opponentInfo.UserName, NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value, TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);
		
		intDrawTop_Label += PROFILE_DRAW_MARGIN;
		intDrawTop_Value += PROFILE_DRAW_MARGIN;
		rect_line.y += PROFILE_DRAW_MARGIN;
		
		LangManager.Draw(LangMsg.Profile_Lv, intDrawLeft_Label, intDrawTop_Label);
		LangManager.DrawText(opponentInfo.Level.ToString(), NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value, TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);
		
		intDrawTop_Label += PROFILE_DRAW_MARGIN;
		intDrawTop_Value += PROFILE_DRAW_MARGIN;
		rect_line.y += PROFILE_DRAW_MARGIN;
		
		LangManager.Draw(LangMsg.Profile_Competition, intDrawLeft_Label, intDrawTop_Label);
		LangManager.DrawText(opponentInfo.ConfrontCount.ToString(), NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value, TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);
		
		intDrawTop_Label += PROFILE_DRAW_MARGIN;
		intDrawTop_Value += PROFILE_DRAW_MARGIN;
		rect_line.y += PROFILE_DRAW_MARGIN;
		
		LangManager.Draw(LangMsg.Profile_WinCount, intDrawLeft_Label, intDrawTop_Label);
		LangManager.DrawText(opponentInfo.WinCount.ToString(), NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value, TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);
		
		intDrawTop_Label += PROFILE_DRAW_MARGIN;
		intDrawTop_Value += PROFILE_DRAW_MARGIN;
		rect_line.y += PROFILE_DRAW_MARGIN;
		
		LangManager.Draw(LangMsg.Profile_Ritsu, intDrawLeft_Label, intDrawTop_Label);
		// Shown with one decimal, for example "23.3%"; see GetWinningRate.
		LangManager.DrawText(string.Format("{0}%",this.GetWinningRate(opponentInfo.ConfrontCount, opponentInfo.WinCount).ToString()), NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value, TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);
		
		string strRank = "-";
		// A ranking of 0 is shown as "-".
		if (opponentInfo.Ranking != 0)
		{
			strRank = opponentInfo.Ranking.ToString();
		}

		intDrawTop_Label += PROFILE_DRAW_MARGIN;
		intDrawTop_Value += PROFILE_DRAW_MARGIN;
		rect_line.y += PROFILE_DRAW_MARGIN;
		
		LangManager.Draw(LangMsg.Profile_RankingWinCount, intDrawLeft_Label, intDrawTop_Label);
		LangManager.DrawText(strRank, NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value, TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);
		
		intDrawTop_Label += PROFILE_DRAW_MARGIN;
		intDrawTop_Value += PROFILE_DRAW_MARGIN;
		rect_line.y += PROFILE_DRAW_MARGIN;
		
		LangManager.Draw(LangMsg.Profile_HaveItems, intDrawLeft_Label, intDrawTop_Label);
		LangManager.DrawText(opponentInfo.TotalChipCount.ToString(), NmLang.General, 22, intDrawLeft_Value, intDrawTop_Value ,TextAnchor.UpperRight);
		LangManager.DrawLabel(LangMsg.Profile_LogoSeparate, rect_line);

		//LastTitle000は全部の称号を見てもらってない人
		if (opponentInfo.LastTitle != "000")
		{
			// Horizontal centre of the popup; the title icon and caption are centred on it,
			// shifted 15 px to the left.
			int center = PopupLeft + (PopupWidth / 2);
			
			Texture2D titleIcon = null;
			// LastTitle must parse as an integer, or int.Parse throws. "7" and "007" both load
			// title/icon/7 and map to Title_Caption007, and Enum.Parse throws if no such member
			// exists.
			titleIcon = (Texture2D)Resources.Load("title/icon/" + int.Parse(opponentInfo.LastTitle));
			
			GUI.DrawTexture(new Rect(center - 75 - 15,  509, 150, 150), titleIcon);

			//称号テキスト表示
			string strTitleTextMessage = string.Format("Title_Caption{0:D3}", int.Parse(opponentInfo.LastTitle));
			//System.Enumでstring enumを取得
			LangMsg titleTextEnum = (LangMsg)System.Enum.Parse(typeof(LangMsg), strTitleTextMessage);
			titleIcon = LangManager.GetNormalTexture(titleTextEnum);
			
			GUI.DrawTexture(new Rect(center - (LangManager.GetTextureWidth(titleTextEnum) / 2) - 15, 673, LangManager.GetTextureWidth(titleTextEnum), LangManager.GetTextureHeight(titleTextEnum)), titleIcon);
		}
		
		// Centres the OK button on the client width, 16 px to the left, at y 734.
		int intBtnOk = CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.OkButton) / 2 - 16;
		if (LangManager.DrawButton(LangMsg.OkButton, intBtnOk, 734))
		{
			//閉じる
			base.Close();
		}
	}
	
	/// <summary>
	/// 勝率.
	/// </summary>
	/// <returns>The winning rate.</returns>
	/// <param name='battleRecords'>
	/// Battle records.
	/// </param>
	/// <param name='winningRecords'>
	/// Winning records.
	/// </param>
	private float GetWinningRate(int battleRecords, int winningRecords)
	{
		// Returns the win percentage truncated to one decimal: 7 wins in 30 battles gives 23.333…,
		// times 10 is 233.33, floored to 233, then divided back to 23.3.
		float val;
		
		// No battles returns 0 instead of dividing by zero.
		if (battleRecords == 0)
		{
			//０除算対策
			return 0;
		}
		
		//勝率計算
		val = (float)winningRecords / (float)battleRecords * 100;
		
		//小数点第一位で切捨て
		float _digit = 10;
		val *= _digit;
		val = Mathf.Floor(val);
		val /= _digit;
		
		return val;
	}
	
}
