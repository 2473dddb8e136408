/*
 * Draws the battle header strip with the turn number and a seconds bar that shrinks during a
 * countdown. StartTimer records the start time and the length in milliseconds and makes the strip
 * visible. On each call, OnGUI computes the remaining fraction; once time is up it stops the timer
 * and sets Timeout for callers to poll. FullFix shows a full bar with no countdown, and Reset
 * stops both modes without hiding the strip.
 */
using UnityEngine;
using System;
using Numer0n.Core;
using Numer0n.Core.App;

public class BattleTimeBar : MonoBehaviour
{
	/// <summary>
	/// UI有効設定
	/// </summary>
	public bool Enable{get; set;}

	/// <summary>
	/// タイムアウト
	/// </summary>
	public bool Timeout{get; private set;}

	/// <summary>
	/// 描画の操作用
	/// </summary>
	public bool Visible{get; set;}

	private DateTime dtmStartTime;
	/// <summary>
	/// Countdown length in milliseconds, compared against TimeSpan.TotalMilliseconds.
	/// </summary>
	private int intTimerSetting;
	private bool bolEnableTimer = false;
	/// <summary>
	/// Full-bar mode, drawn only when no countdown is active.
	/// </summary>
	private bool bolFullFix = false;
	
	private int depth;
	
	private bool isActivaveBGGrey = false;
	private Texture2D texBg;

	// Use this for initialization
	void Start()
	{
		this.Visible = false;
		this.bolEnableTimer = false;
		this.bolFullFix = false;
	}

	// Update is called once per frame
	void Update()
	{

	}
	
	/// <summary>
	/// タイマー開始
	/// </summary>
	/// <param name='intTimerSetting'>
	/// Timer setting.
	/// </param>
	public void StartTimer(int intTimerSetting)
	{
		this.Visible = true;
		this.dtmStartTime = System.DateTime.Now;
		this.intTimerSetting = intTimerSetting;
		this.bolEnableTimer = true;
		this.Timeout = false;
		this.bolFullFix = false;
	}

	public void FullFix(){
		this.Visible = true;
		this.bolEnableTimer = false;
		this.Timeout = false;
		this.bolFullFix = true;
	}
	
	/// <summary>
	/// リセット
	/// </summary>
	public void Reset()
	{
		this.bolEnableTimer = false;
		this.Timeout = false;
		this.bolFullFix = false;
	}
	
	public void SetDepth(int d)
	{
		this.depth = d;
	}
	
	public void ActivateBGGrey(bool enable, Texture2D bg)
	{
		this.isActivaveBGGrey = enable;
		this.texBg = bg;
	}
	
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	void OnGUI()
	{
		//描画に失敗するため初回は抜ける
		if(this.Visible == false)
		{
			return;
		}
		
		GUI.enabled = this.Enable;
		GUI.matrix = CommonFunc.GetClientMatrix();

		// Maps a decimal digit to the texture key used to draw it; the index equals the digit.
		LangMsg[] langShuffleMessage = new LangMsg[]{
			LangMsg.shuffle_zero,
			LangMsg.shuffle_one,
			LangMsg.shuffle_two,
			LangMsg.shuffle_three,
			LangMsg.shuffle_four,
			LangMsg.shuffle_five,
			LangMsg.shuffle_six,
			LangMsg.shuffle_seven,
			LangMsg.shuffle_eight,
			LangMsg.shuffle_nine
		};
		
		// Only the x of the centred background is used; the top is fixed at 100.
		Rect timeRect = LangManager.GetCenter(LangMsg.TimelineBackground);
		int intLeft = (int)timeRect.x;
		int intTop = 100;
		
		GUI.depth = this.depth;
		
		//枠表示
		LangManager.DrawLabel(LangMsg.TimelineBackground, intLeft, intTop);
		
		//ターン表示
		LangManager.DrawLabel(LangMsg.Turn, intLeft + 30, intTop + 7);
		
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		if (app.GameInfo != null && app.GameInfo.Turn > 0)
		{
			// Turn 12 is drawn as shuffle_one at +100 and shuffle_two at +130; turn 0 or missing
			// game info draws no number.
			string numStr = app.GameInfo.Turn.ToString();
			
			for (int i = 0; i < numStr.Length; i++)
			{
				int num = int.Parse(numStr[i].ToString());
				LangManager.DrawLabel(langShuffleMessage[num], intLeft + 100 + (i * 30), intTop + 2);
			}
		}

		//残り秒数表示
		LangManager.DrawLabel(LangMsg.The, intLeft + 180, intTop - 3);
		if (this.bolEnableTimer)
		{
			int imgWidth;
			TimeSpan ts = System.DateTime.Now - this.dtmStartTime;
			// On timeout the bar is drawn once at width 0. From the next call neither branch draws
			// a bar, and Timeout stays true until StartTimer, FullFix or Reset.
			if (ts.TotalMilliseconds > this.intTimerSetting)
			{
				//終了
				imgWidth = 0;
				this.bolEnableTimer = false;
				this.Timeout = true;
			}
			else
			{
				//Progress率に応じて 画像の幅で描画する
				double remnant = (this.intTimerSetting - ts.TotalMilliseconds) / this.intTimerSetting;
				imgWidth = (int)(LangManager.GetTextureWidth(LangMsg.AccentBackground) * remnant);
			}

			LangManager.DrawLabel(LangMsg.AccentBackground, new Rect(intLeft + 193 + 4, intTop - 3 , imgWidth, LangManager.GetTextureHeight(LangMsg.AccentBackground)));
		}
		else if (bolFullFix){
			LangManager.DrawLabel(LangMsg.AccentBackground, intLeft + 193 + 4, intTop - 3);
		}
		
		LangManager.DrawLabel(LangMsg.Seconds, intLeft + 210, intTop);
		
		if (this.isActivaveBGGrey)
		{
			// Grey overlay drawn last, at the full size of the header background.
			GUI.DrawTexture(new Rect(intLeft, intTop,  LangManager.GetTextureWidth(LangMsg.TimelineBackground), LangManager.GetTextureHeight(LangMsg.TimelineBackground)), this.texBg);
		}
	}
}
