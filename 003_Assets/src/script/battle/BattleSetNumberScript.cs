/*
 * Draws an IMGUI number pad from OnGUI and exposes what the player typed through properties that
 * callers poll. A digit button adds its digit to Number only when that digit is not already there
 * and the length is below intDigit, so the entry never repeats a digit. Enter becomes true when a
 * full-length entry is confirmed. When IsLock is set, the Enter area becomes a lock label and,
 * with VisibleTimer, a bar that shrinks from TimerStart and raises Timeout. Initialize sets the
 * position and digit count and clears input; until it runs, the pad draws at 0,0 with three
 * digits.
 */
using UnityEngine;
using System;
using System.Collections;
using Numer0n.Core.App;

public class BattleSetNumberScript : MonoBehaviour
{
	/// <summary>
	/// Hide skips everything after the slide arrows in OnGUI; setting Visible to true always
	/// switches back to Show.
	/// </summary>
	enum HideMode
	{
		Show,
		Hide,
	}
	
	/// <summary>
	/// Pitch in pixels between key columns and rows: columns sit at 0, 105 and 210, and rows at 0,
	/// 105, 210 and 315.
	/// </summary>
	private const int NUMBER_BUTTON_OFFSET = 105;
	/// <summary>
	/// Width of the pad. The slide-in arrow sits this far right of intLeft, and sliding out moves
	/// the keys exactly this many pixels to the left.
	/// </summary>
	private const int SLIDE_OFFSET = 315;
	
	/// <summary>
	/// Length Number must reach before the Enter button appears; it also caps how many digits can
	/// be typed.
	/// </summary>
	private int intDigit = 3;
	
	///<summary>
	///入力済みの番号（文字列）
	///</summary>
	public string Number{get; set;}
	
	/// <summary>
	/// True when the last pressed digit was already in Number, whether or not the entry was full;
	/// pressing any digit that is not yet in Number clears it.
	/// </summary>
	public bool IsRepeatedDigit{get; set;}
	
	/// <summary>
	/// UI有効設定
	/// </summary>
	public bool Enable{get; set;}
	
	/// <summary>
	/// 表示しているか
	/// </summary>
	private bool bolVisible = false;
	/// <summary>
	/// Setting true resets hideMode to Show; setting false only stops drawing and leaves Number and
	/// the other state as they are.
	/// </summary>
	public bool Visible
	{
		get{
			return this.bolVisible;
		}
		set{
			this.bolVisible = value;
			if(this.bolVisible == true)
			{
				hideMode = HideMode.Show;
			}
		}
	}

	/// <summary>
	/// 描画レイアウト用
	/// </summary>
	private int intLeft, intTop;
	
	public bool IsLock{get; set;}
	
	public bool IsInGame{get; set;}
	
	/// <summary>
	/// 入力後にENTERボタンが押されたら true
	/// </summary>
	public bool Enter{get; set;}
	
	/// <summary>
	/// Target side of the slide; true means the keys move off to the left.
	/// </summary>
	private bool slideOut;
	
	/// <summary>
	/// Horizontal shift added to every key and label, kept between -SLIDE_OFFSET and 0.
	/// </summary>
	private int slideX;
	
	/// <summary>
	/// True while slideX is still moving toward its target; both arrow buttons are hidden
	/// meanwhile, so a slide cannot be reversed halfway.
	/// </summary>
	private bool isSliding;

	//タイムアウト関連
	public bool Timeout{get; set;}
	/// <summary>
	/// LockTimerSetting and LockTimerCount are in milliseconds, since LockTimerCount is filled from
	/// TimeSpan.TotalMilliseconds.
	/// </summary>
	public int LockTimerSetting{get; set;}
	public int LockTimerCount{get; set;}
	public bool VisibleTimer{get; set;}
	/// <summary>
	/// Start of the lock countdown. The bar only shrinks after TimerStart has set bolEnableTimer;
	/// otherwise it is drawn at full width.
	/// </summary>
	private DateTime dtmTimerStart;
	private bool bolEnableTimer = false;
	public bool VisibleHideButton{get; set;}
	
	private HideMode hideMode = HideMode.Show;
	
	/// <summary>
	/// Passed to GUI.depth on each OnGUI call; stays -1 until SetDepth is called.
	/// </summary>
	private int depth = -1;

	// Use this for initialization
	void Awake()
	{
		this.Number = string.Empty;
		this.Visible = false;
		this.bolEnableTimer = false;
	}
	
	void Start()
	{
		// The coroutine loops forever, so the arrow offset keeps changing even while the arrow is
		// not drawn.
		StartCoroutine(this.ArrowAnimCoroutine());
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	/// <summary>
	/// Stores the pad's top-left corner and clears the entry, Enter, Timeout and slide state.
	/// IsLock, Enable, Visible and the timer flag are left untouched.
	/// </summary>
	public void Initialize(int intLeft, int intTop, int intDigit)
	{
		this.intLeft = intLeft;
		this.intTop = intTop;
		this.intDigit = intDigit;
		this.Enter = false;
		this.VisibleTimer = false;
		this.Number = string.Empty;
		this.Timeout = false;
		this.VisibleHideButton = false;

		slideOut = false;
		slideX = 0;
		isSliding = false;
		IsRepeatedDigit = false;
	}
	
	/// <summary>
	/// タイムアウトカウントを開始する
	/// NG数字の入力を促すポップアップが閉じたタイミングで呼ぶことを想定
	/// </summary>
	public void TimerStart()
	{
		// Restarting clears Timeout, so the bar refills to full width on the next draw.
		this.dtmTimerStart = System.DateTime.Now;
		this.bolEnableTimer = true;
		this.Timeout = false;
	}
	
	public void SetDepth(int d)
	{
		this.depth = d;
	}
	
	/// <summary>
	/// OnGUI
	/// </summary>
	void OnGUI()
	{
		if(this.Visible == false)
		{
			return;
		}
		
		GUI.enabled = this.Enable;
		
		GUI.depth = this.depth;
		// All positions below are in the client coordinate space given by the shared client
		// matrix.
		GUI.matrix = CommonFunc.GetClientMatrix();
		
		// While the pad is in place, the left arrow sits at intLeft + 315, its right edge, and
		// pressing it starts the slide out.
		if(IsInGame && isSliding==false && slideOut == false)
		{
			if(LangManager.DrawButton(LangMsg.Miniarrow_L, this.intLeft + SLIDE_OFFSET, this.intTop))
			{
				slideOut = true;
				isSliding = true;
			}
		}
		
		if(IsInGame && isSliding==false && slideOut == true)
		{
			if(LangManager.DrawButton(LangMsg.Miniarrow_R, this.intLeft, this.intTop))
			{
				slideOut = false;
				isSliding = true;
			}
		}
		
		// slideX moves 10 px per OnGUI call, and Unity can call OnGUI several times a frame, so
		// speed follows GUI events, not frames. Going from 0 to -315 takes 32 calls, the last one
		// clamped.
		if(isSliding && slideOut)
		{
			slideX-=10;
		}
		else if(isSliding && !slideOut)
		{
			slideX+=10;
		}
		
		// Either clamp ends the slide; while the pad is at rest in place, this branch clears
		// isSliding on every call.
		if(slideX >= 0)
		{
			slideX = 0;
			isSliding = false;
		}
		
		if(slideX <= -SLIDE_OFFSET)
		{
			slideX = -SLIDE_OFFSET;
			isSliding = false;
		}

		// In Hide mode only the slide arrows above are drawn.
		if (this.hideMode == HideMode.Hide)
		{
			return;
		}
		
		if (LangManager.DrawButton(LangMsg.BattleSetNumber_0, this.intLeft + slideX, this.intTop))
		{
			// With intDigit 3 and Number "31": pressing 3 sets IsRepeatedDigit and leaves Number
			// as it is; pressing 5 clears the flag and gives "315". Once the entry is full,
			// presses add nothing but still update the flag.
			this.IsRepeatedDigit = (this.Number.IndexOf("0") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("0") < 0)
			{
				this.Number += "0";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_1, this.intLeft + NUMBER_BUTTON_OFFSET + slideX, this.intTop))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("1") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("1") < 0)
			{
				this.Number += "1";
			}
		}

		// Keys 0 to 8 form a 3×3 grid. Key 9 sits alone in the middle column of the fourth row,
		// between the Enter area and Reset.
		if (LangManager.DrawButton(LangMsg.BattleSetNumber_2, this.intLeft + 210 + slideX, this.intTop))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("2") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("2") < 0)
			{
				this.Number += "2";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_3, this.intLeft + slideX, this.intTop + NUMBER_BUTTON_OFFSET))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("3") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("3") < 0)
			{
				this.Number += "3";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_4, this.intLeft + 105 + slideX, this.intTop + 105))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("4") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("4") < 0)
			{
				this.Number += "4";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_5, this.intLeft + 210 + slideX, this.intTop + 105))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("5") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("5") < 0)
			{
				this.Number += "5";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_6, this.intLeft + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("6") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("6") < 0)
			{
				this.Number += "6";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_7, this.intLeft + NUMBER_BUTTON_OFFSET + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("7") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("7") < 0)
			{
				this.Number += "7";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_8, this.intLeft + 210 + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("8") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("8") < 0)
			{
				this.Number += "8";
			}
		}

		if (LangManager.DrawButton(LangMsg.BattleSetNumber_9, this.intLeft + NUMBER_BUTTON_OFFSET + slideX, this.intTop +NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET))
		{
			this.IsRepeatedDigit = (this.Number.IndexOf("9") >= 0) ? true : false;
			
			if (this.Number.Length < this.intDigit && this.Number.IndexOf("9") < 0)
			{
				this.Number += "9";
			}
		}

		//ENTERボタンを表示する判定
		if (this.IsLock)
		{
			//NG数字入力開始後
			LangManager.DrawLabel(LangMsg.BattleSetNumber_Lock, this.intLeft + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET);
			
			// While locked, the keys are still drawn and still add digits; only the Enter button
			// is replaced by the lock label.
			if (this.VisibleTimer) //auto lock timer
			{
				//アンダーバー表示
				LangManager.DrawLabel(LangMsg.BattleSetNumber_UnderBar, this.intLeft + slideX, this.intTop + 330);
		
				//タイマー表示
				int imgWidth = LangManager.GetTextureWidth(LangMsg.WhiteLabel);
				int imgHeight = LangManager.GetTextureHeight(LangMsg.WhiteLabel);
				
				if (this.bolEnableTimer)
				{
					//tick floating point
					TimeSpan ts = System.DateTime.Now - dtmTimerStart;
					// Milliseconds elapsed since TimerStart, truncated to a whole number.
					int tick = (int)ts.TotalMilliseconds;
					this.LockTimerCount = tick;
					
					//残り秒数
					if (this.LockTimerCount > this.LockTimerSetting)
					{
						//終了
						this.LockTimerCount = this.LockTimerSetting;
						// Because bolEnableTimer stays on, this branch sets Timeout again on every
						// later draw.
						this.Timeout = true;
					}
					
					//Progress率に応じて 画像の幅で描画する
					double remnant = (double)(this.LockTimerSetting - this.LockTimerCount) / (double)this.LockTimerSetting;
					// Example: with a 30000 ms setting and 12000 ms elapsed, remnant is 0.6, so
					// the bar is 60% of the white label's width. At timeout the count is clamped
					// to the setting and the width becomes 0.
					imgWidth = (int)(imgWidth * remnant);
				}
				
				// Without an active timer, imgWidth is still the full texture width, so the bar
				// shows full.
				LangManager.DrawLabel(LangMsg.WhiteLabel, new Rect(this.intLeft + 4 + slideX, this.intTop + 338, imgWidth, imgHeight));
			}
		}
		else
		{
			//番号未入力時
			if (this.Number.Length == this.intDigit)
			{
				// Enter appears only once Number has exactly intDigit digits, and Enter stays true
				// until Initialize clears it.
				if (LangManager.DrawButton(LangMsg.BattleSetNumber_Enter, this.intLeft + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET))
				{
					this.Enter = true;
				}
			}
			else
			{
				LangManager.DrawLabel(LangMsg.BattleSetNumber_Disable, this.intLeft + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET);
			}
		}

		//Resetボタン
		if (LangManager.DrawButton(LangMsg.BattleSetNumber_Reset, this.intLeft + 210 + slideX, this.intTop + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET) && this.isResetButtonEnable && !string.IsNullOrEmpty(this.Number))
		{
			// DrawButton is evaluated first, so the Reset button is always drawn. A press removes
			// only the last digit, and only when reset is enabled and Number is not empty.
			this.Number = this.Number.Substring(0, this.Number.Length - 1);
		}

		if(this.isArrowAnimEnable)
		{
			this.DrawAnimatedArrow();
		}

		if(this.isCallButtonProgressStopEnable)
		{
			this.DrawCallButtonProgressStopped();
		}
		
		if(this.isActivaveBGGrey)
		{
			// Drawn last so the grey texture covers the pad; its fixed 315×420 rectangle ignores
			// slideX.
			GUI.DrawTexture(new Rect(intLeft, intTop, 315, 420), this.texBg);
		}
	}
	
	
	/// <summary>
	/// Vertical bob of the tutorial arrow, moved between 0 and 10 by ArrowAnimCoroutine.
	/// </summary>
	float arrowDeltaY = 10;
	bool isArrowUp = false;
	bool isArrowAnimEnable = false;
	/// <summary>
	/// When false, the Reset button is still drawn but does nothing.
	/// </summary>
	bool isResetButtonEnable = true;
	bool isCallButtonProgressStopEnable = false;
	bool isActivaveBGGrey = false;
	Texture2D texBg;
	
	IEnumerator ArrowAnimCoroutine()
	{
		while(true)
		{
			// Steps of 2 every 0.1 s between 0 and 10 give a full up-and-down cycle of about one
			// second.
			yield return new WaitForSeconds(0.1f);
			if(this.isArrowUp)
			{
				this.arrowDeltaY-=2;
			}
			else
			{
				this.arrowDeltaY+=2;
			}
			
			if(arrowDeltaY>=10)
			{
				this.isArrowUp = true;
				arrowDeltaY = 10;
			}
			
			if(arrowDeltaY<=0)
			{
				this.isArrowUp = false;
				arrowDeltaY = 0;
			}
		}
	}
	
	void DrawAnimatedArrow()
	{
		// The arrow's position comes from the client height, not from intLeft or slideX, and its
		// texture is loaded from Resources on every draw.
		GUI.DrawTexture(new Rect(20, CommonFunc.ClientHeight - 510 - 80 + arrowDeltaY + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET + NUMBER_BUTTON_OFFSET, 64, 64), (Texture2D)Resources.Load("tutorial/UserJoinTutorial/itemArrow"));	
	}

	void DrawCallButtonProgressStopped()
	{
		//画像の幅を取得
		//バーのドット数分だけ画像の幅を作る
		int imgWidth = LangManager.GetTextureWidth(LangMsg.WhiteLabel);
		int imgHeight = LangManager.GetTextureHeight(LangMsg.WhiteLabel);
				
		LangManager.DrawLabel(LangMsg.BattleSetNumber_UnderBar, this.intLeft , this.intTop + 330);
		// Fixed half-width bar over the underbar, in the same spot as the lock timer bar but
		// without slideX.
		LangManager.DrawLabel(LangMsg.WhiteLabel, new Rect(this.intLeft + 4, this.intTop + 338, imgWidth * 0.5f, imgHeight));
	}

	public void ArrowAnimEnable(bool enable)
	{
		this.isArrowAnimEnable = enable;
	}
	
	public void ResetButtonEnable(bool enable)
	{
		this.isResetButtonEnable = enable;
	}
	
	public void CallProgressStopEnable(bool enable)
	{
		this.isCallButtonProgressStopEnable = enable;
	}
	
	/// <summary>
	/// Stores the texture that OnGUI lays over the pad while enable is true.
	/// </summary>
	public void ActivateBGGrey(bool enable, Texture2D bg)
	{
		this.isActivaveBGGrey = enable;
		this.texBg = bg;
	}
}
