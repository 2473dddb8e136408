/*
 * Plays a stamp the player sent by moving an LTRect with LeanTween and drawing the stamp's texture
 * in that rect from OnGUI. Show checks that no tween is running, stores the stamp and sets the
 * start rect; the tweens start on the first OnGUI call after the texture is loaded. Type "1" grows
 * from a 1×1 point into a centred stamp, then fades out; type "2" slides in from the right edge,
 * pauses, then scrolls off to the left. OnTweenCompleteSelf, which LeanTween calls by name on this
 * GameObject, either starts the fade or hides the popup through Reset.
 */
using UnityEngine;
using System;
using System.Collections;
using Numer0n.Core.App;

/// <summary>
/// バトル画面でユーザ自身が送信したスタンプを表示するポップアップ
/// </summary>
public class BattleShowSelfStampPopup : MonoBehaviour
{
	/// <summary>
	/// Becomes false as soon as the fade-out starts, even though the stamp is still drawn.
	/// </summary>
	public bool IsShow
	{
		get {return this.bolVisible && !this.bolClosing;}
	}
	
	/// <summary>
	/// UIのEnable設定
	/// </summary>
	public bool Enable{get; set;}
	
	/// <summary>
	/// 表示しているか
	/// </summary>
	private bool bolVisible = false;
	
	/// <summary>
	/// 閉じているか
	/// </summary>
	private bool bolClosing = false;
	
	/// <summary>
	/// フェードアウトの時刻
	/// </summary>
	private DateTime dtmClose;

	private float fAlpha;

	private StampItem stampItem;
	
	private int numberPadHeight;
	private int numberPadWidth;
	private int numberPadTop;
	private int logPadTop;
	
	private int scaleTweenCenterY;
	private int scrollTweenCenterY;
	private int scaleTweenCenterX;
	
	private float tweenDuration;
	private float tweenHorizontalDelay;
	
	private StampCacheManager stampCacheManager;
	
	/// <summary>
	/// One rect shared by the scale and move tweens; LeanTween.isTweening on it is the busy test
	/// used by both Show and OnGUI.
	/// </summary>
	private LTRect stampRect;
	
	void Awake()
	{
		this.stampCacheManager = GetComponent("StampCacheManager") as StampCacheManager;
	}

	// Use this for initialization
	void Start()
	{
		this.Enable = true;
		this.numberPadWidth = 315;
		
		this.numberPadTop = 515;
		this.logPadTop = 437;
		
		this.tweenDuration = 45f;
		this.tweenHorizontalDelay = 60f;

		this.stampRect = new LTRect(0,0,1,1);
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	public void Show(float FPS, StampItem stampItem)
	{
		if(stampItem == null)
		{
			return;
		}
		
		// A new stamp is dropped, not queued, while the previous one is still animating.
		if(this.stampRect != null && LeanTween.isTweening(this.stampRect))
		{
			//重複防止
			return;
		}
		
		this.stampItem = stampItem;

		// With useFrames set, these durations count frames: the entry takes FPS frames, the
		// scroll-out waits 3×FPS frames and then runs for FPS/2.
		this.tweenDuration = FPS;
		this.tweenHorizontalDelay = 3f * FPS;
		
		this.scaleTweenCenterY = 0;
		this.scrollTweenCenterY = 0;
		this.scaleTweenCenterX = numberPadWidth;

		if(this.stampItem.StampType.Equals("1")) //fix
		{
			// Centre of the area to the right of the 315 px number pad; with a client width of
			// 1080 this is 315 + 382 = 697. Here the vertical centre is half the stamp height, so
			// the finished stamp touches the top edge.
			this.scaleTweenCenterX += (CommonFunc.ClientWidth - this.numberPadWidth)/2;
			this.scaleTweenCenterY += this.stampItem.StampHeight / 2;
			
			this.stampRect = new LTRect(this.scaleTweenCenterX, this.scaleTweenCenterY,1, 1);
		}
		else
		{
			this.stampRect = new LTRect(CommonFunc.ClientWidth, this.scrollTweenCenterY, this.stampItem.StampWidth, this.stampItem.StampHeight);
		}
		
		this.bolVisible = true;
		this.bolClosing = false;
		this.fAlpha = 1f;
	}

	public void Reset()
	{
		this.bolVisible = false;
		this.bolClosing = false;
		this.fAlpha = 1f;
		this.stampItem = null;
	}

	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	private void OnGUI()
	{
		if (this.bolVisible == false)
		{
			return;
		}
		
		GUI.enabled = this.Enable;
		GUI.matrix = CommonFunc.GetClientMatrix();
		
		GUI.depth = -10;
		
		if (this.bolClosing == true)
		{
			//徐々に消す（フェードアウト）
			TimeSpan ts = System.DateTime.Now - this.dtmClose;
			// Alpha drops by 1.5 per second, so the fade lasts about 0.67 s before Reset hides the
			// popup.
			this.fAlpha = 1f - (float)ts.TotalSeconds * 1.5f;
	
			if (this.fAlpha <= 0)
			{
				//フェードアウト完了
				this.Reset();
				return;
			}
		}

		//透過
		GUI.color = new Color(1f, 1f, 1f, this.fAlpha);
		
		if(this.stampItem == null)
		{
			Debug.Log("nulll");
		}

		// Until the texture is ready, nothing is drawn and no tween starts; the next OnGUI call
		// tries again.
		this.stampCacheManager.validateTexture(this.stampItem);

		if(this.stampItem.TxtrLnk.Txtr != null)
		{
			GUI.DrawTexture(this.stampRect.rect, this.stampItem.TxtrLnk.Txtr);

			if(!this.bolClosing)
			{
				Hashtable options = new Hashtable();

				// After a type "1" tween finishes, bolClosing blocks a restart, and type "2" is
				// reset, so each stamp animates once.
				if(!LeanTween.isTweening(this.stampRect))
				{
					if(this.stampItem.StampType.Equals("1")) //fix
					{
						options["ease"] = LeanTweenType.easeOutElastic;
						options["useFrames"] = true;
						LeanTween.scale(this.stampRect, new Vector2(this.stampItem.StampWidth, this.stampItem.StampHeight), this.tweenDuration, options);
						
						// The callback is added after the scale call, so only the move reports
						// completion; both tweens share one duration.
						options["onComplete"] = "OnTweenCompleteSelf";
						options["onCompleteTarget"] = this.gameObject;
						LeanTween.move(this.stampRect, new Vector2((float)(this.scaleTweenCenterX - (this.stampItem.StampWidth / 2)), this.scaleTweenCenterY - (this.stampItem.StampHeight / 2)), this.tweenDuration, options);
					}
					else if(this.stampItem.StampType.Equals("2"))
					{
						//横スクロール
						options["useFrames"] = true;
						Vector2 target = new Vector2(0 - this.stampItem.StampWidth, this.scrollTweenCenterY);
						
						//Right -> center
						options["ease"] = LeanTweenType.easeInOutQuad;
						LeanTween.move(this.stampRect, new Vector2(CommonFunc.ClientWidth/2 - this.stampItem.StampWidth/2, this.scrollTweenCenterY), this.tweenDuration, options);
						
						//add wait delay -> left scroll
						options["ease"] = LeanTweenType.easeOutQuad;
						// The delay keeps the stamp centred for 3×FPS frames, and only this last
						// move carries the completion callback.
						options["delay"] = this.tweenHorizontalDelay;
						options["onComplete"] = "OnTweenCompleteSelf";
						options["onCompleteTarget"] = this.gameObject;
						LeanTween.move(this.stampRect, target, this.tweenDuration * 0.5f, options);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Any type other than "1" is hidden at once, with no fade.
	/// </summary>
	private void OnTweenCompleteSelf()
	{
		if(this.stampItem == null)
		{
			this.Reset();
			return;
		}
		
		if(this.stampItem.StampType.Equals("1"))
		{
			//タイムラグ
			this.bolClosing = true;
			this.dtmClose = System.DateTime.Now;
		}
		else
		{
			this.Reset();
		}
	}
}
