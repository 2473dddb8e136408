/*
 * Shows a dial of ten cards, numbered 0 to 9, for picking a target number. Start builds the cards
 * once and spaces them evenly on a circle, and StartEffect hides and repositions them. The main
 * coroutine spins the dial in while fading the cards in, then tracks the touched card in
 * touchNumber. The ending coroutine spins the dial again and fades out every card except the
 * touched one. ShowTargetCard and FadeOut then act on that card, and GetTouchNumberRunning offers
 * a separate polling way to wait for a touch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Target_Common_TargetNumbers : EffectBehavior {
	// インスペクタから設定するパラメータ. 基本デフォルトでOK ----------
	public float dist;
	public Card_Object targetCardPrefab;
	public Transform targetCardPoint;
	
	/// <summary>
	/// A tween from 0 to 360 degrees that drives both the dial rotation and each card's fade.
	/// </summary>
	ValueInTime angleInTime;
	
	//----------
	/// <summary>カードが置かれている角度</summary>
	float startAngle = 108.0f;
	
	/// <summary>１０分割の角度</summary>
	float singleAngle = 360.0f / cardCount;
	
	//----------
	static int cardCount = 10;
	
	//----------
	List<Card_Object> cards;
	/// <summary>
	/// Index of the touched card, or -1. Since card i is given number i, the index is also the
	/// number.
	/// </summary>
	public int touchNumber { get; set; }
	
	
	//----------
	public bool isPresent { get; set; }
	/// <summary>
	/// Together these two flags drive the GetTouchNumberRunning cycle: idle, then running, then
	/// completed for exactly one call.
	/// </summary>
	bool isGetTouchNumberRunning;
	bool isGetTouchNumberCompleted;
	
	
	//================================================================================
	// ゲームスタート直後に実行されるメソッド
	//--------------------------------------------------------------------------------
	void Start() {
		angleInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		angleInTime.startValue = 0.0f;
		angleInTime.endValue = 360.0f;
		
		// インスペクタで設定した値を元に、ターゲットカードのリストを作る
		cards = new List<Card_Object>();
		for (int i = 0; i < cardCount ; i++) {
			Card_Object card = (Card_Object)Instantiate( targetCardPrefab, transform.position, transform.rotation );
			card.transform.parent = transform;
			card.SetNumber(i);
			card.SetVisible(false);
			
			cards.Add(card);
		}
		
		// カードを、１０角形の配置で設置する
		ResetCardPositions();
		
		
		// スケールを半分にする
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		
		isPresent = false;
	}
	
	/// <summary>
	/// Places card i at startAngle + 36 * i degrees on a circle of radius dist, converted to
	/// radians: card 0 sits at 108 degrees and card 3 at 216. singleAngle is 36 even though it is
	/// declared before cardCount, because the static field is set before any instance exists.
	/// </summary>
	void ResetCardPositions() {
		for (int i = 0; i < cardCount ; i++) {
			Card_Object card = cards[i];
			
			// ダイヤルの角度
			float angle = startAngle + singleAngle*i;
			
			// ターゲットカードの位置を決める
			card.transform.localPosition = new Vector3() {
				x = Mathf.Cos( angle/180.0f*Mathf.PI ) * dist,
				y = Mathf.Sin( angle/180.0f*Mathf.PI ) * dist,
				z = 0,
			};
			
			// A zero duration makes the card fully transparent at once.
			card.alpha.ToAlpha( 0.0f, 0.0f );
		}
	}
	
	
	//================================================================================
	// エフェクト開始時に実行されるメソッド
	//--------------------------------------------------------------------------------
	public override void StartEffect() {
		for (int i = 0; i < cardCount ; i++) {
			cards[i].alpha.ToAlpha( 0.0f, 0.0f );
		}
		transform.localEulerAngles = Vector3.zero;
		ResetCardPositions();
		
		isPresent = false;
		
		BaseStartEffect();
	}
	
	//================================================================================
	// タッチされた数字を取り出す
	//--------------------------------------------------------------------------------
	public bool GetTouchNumberRunning() {
		// The first call starts the search. StartCoroutine runs it up to its first yield, so the
		// running flag is already true when this call returns.
		if ( ! isGetTouchNumberRunning && ! isGetTouchNumberCompleted ) {
			StartCoroutine( GetTouchNumber() );
		}
		// After a search finishes, one call clears the flag and returns false; the call after that
		// starts a new search.
		if (isGetTouchNumberCompleted) {
			isGetTouchNumberCompleted = false;
		}
		
		return isGetTouchNumberRunning;
	}
	
	IEnumerator<WaitForSeconds> GetTouchNumber() {
		isGetTouchNumberRunning = true;
		isGetTouchNumberCompleted = false;
		touchNumber = -1;
		
		while(true) {
			// Only a single-finger touch counts. A touch on anything other than a dial card leaves
			// touchNumber at -1, and the search goes on.
			if (Effects.TouchEffects.GetTouchCount() == 1) {
				Card_Object touchCard = Effects.TouchEffects.GetTouchCard();
				for (int i = 0; i < cardCount ; i++) {
					if (cards[i] == touchCard) {
						touchNumber = i;
					}
				}
				
			}
			
			yield return new WaitForSeconds(0);
			
			// Checked after the yield, so the coroutine finishes one frame after the touch is
			// found.
			if (touchNumber >= 0) {
				break;
			}
		}
		
		isGetTouchNumberRunning = false;
		isGetTouchNumberCompleted = true;
	}
	
	
	//================================================================================
	// メインの演出. StartEffectが終わった後に実行される
	//--------------------------------------------------------------------------------
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		Effects.SoundEffects.CardRotation.Play();
		
		SetCardVisibles( true );
		angleInTime.StartProgress(0.3f);
		while ( angleInTime.isRunning) {
			float nowAngle = angleInTime.nowValue;
			for (int i = 0; i < cardCount ; i++) {
				
				// Card i fades in as the dial passes its slot. At 90 degrees, card 2 gets (90 -
				// 72) / 36 = 0.5, card 3 gets a negative value and card 0 a value above 1.
				float nowAlpha = (nowAngle - i*singleAngle) / singleAngle;
				cards[i].alpha.ToAlpha(nowAlpha, 0.0f);
				
			}
			
			transform.localEulerAngles = new Vector3(0, 0, -nowAngle);
			
			yield return new WaitForSeconds(0);
		}
		
		isPresent = true;
		Touch_Effects touch = Effects.TouchEffects;
		while (true) {
			
			// Reset every frame, so touchNumber holds a card only during frames in which that card
			// is touched. The loop has no exit of its own.
			touchNumber = -1;
			
			if ( touch.GetTouchCount() == 1 ) {
				Card_Object touchCard = touch.GetTouchCard();
				for (int i = 0; i < cardCount ; i++) {
					Card_Object nowCard = cards[i];
					
					if (touchCard == nowCard) {
						touchNumber = i;
						break;
					}
				}
			}
			
			yield return new WaitForSeconds(0);
		}
	}
	
	
	//================================================================================
	// 終了直前の演出. EndEffectが呼ばれた後に実行される
	//--------------------------------------------------------------------------------
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
		isGetTouchNumberRunning = false;
		isGetTouchNumberCompleted = false;
		
		isPresent = false;
		
		Effects.SoundEffects.CardRotation.Play();
		angleInTime.StartProgress(0.3f);
		
		// The touched card is unparented so the ending spin does not turn it, and it is moved a
		// little along its own z axis.
		if (touchNumber >= 0) {
			cards[touchNumber].transform.parent = null;
			cards[touchNumber].transform.Translate(new Vector3(0, 0, -0.001f));
		}
		
		while ( angleInTime.isRunning)  {
			
			float nowAngle = angleInTime.nowValue;
			for (int i = 0; i < cardCount ; i++ ) {
				if (i != touchNumber) {
					
					// The reverse of the fade-in. At 90 degrees, card 2 gets (108 - 90) / 36 = 0.5
					// and card 1 a negative value; the touched card is left as it is.
					float nowAlpha = ((i + 1)*singleAngle - nowAngle) / singleAngle;
					cards[i].alpha.ToAlpha(nowAlpha, 0.0f );
				}
			}
			
			transform.localEulerAngles = new Vector3(0, 0, -nowAngle);
			
			yield return new WaitForSeconds(0);
			
		}
	}
	
	public void ShowTargetCard(float time) {
		
		if (touchNumber == -1) return;
		
		Effects.SoundEffects.CardRotation.Play();
		
		cards[touchNumber].transform.parent = transform;
		cards[touchNumber].move.MoveTo( targetCardPoint.position, time );
	}
	
	
	//================================================================================
	// ターゲットカードがフェードアウトして消える
	//--------------------------------------------------------------------------------
	public void FadeOut() {
		if (touchNumber != -1) {
			StartCoroutine( FadeOutCoroutine() );
		}
		else {
			SetCardVisibles( false );
		}
	}
		
	IEnumerator<WaitForSeconds> FadeOutCoroutine() {
		float time = 0.1f;
		
		// フェードアウト
		cards[touchNumber].alpha.ToAlpha( 0.5f, 0.0f );
		// The card starts from half alpha and fades to zero over 0.1 seconds while sliding 0.01
		// down. Every card face is hidden once both tweens finish.
		cards[touchNumber].alpha.ToAlpha( 0.0f, time );
		
		// 少し下へ移動する
		cards[touchNumber].move.MoveAs( new Vector3(0, -0.01f, 0), time );
		
		while ( cards[touchNumber].alpha.isRunning || cards[touchNumber].move.isRunning ) {
			yield return new WaitForSeconds(0);
		}
		SetCardVisibles( false );
	}
	
	
	//----------
	void SetCardVisibles(bool visible) {
		foreach(Card_Object card in cards) {
			card.SetFaceVisible(visible);
		}
	}
}
