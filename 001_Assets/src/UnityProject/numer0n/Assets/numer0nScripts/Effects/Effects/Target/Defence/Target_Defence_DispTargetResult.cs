/*
 * Plays the defender's target result from the values in Target_InternalResult. If a target number
 * is set, its card flips open and rises. If targetDigit indexes an entry of CardEffects.myCards,
 * that card flips open, hops, then flips closed while the number fades out. If targetDigit is -1,
 * the number fades out and a not-found texture fades in and out. Any other digit, such as -2,
 * skips both branches, and CardEffects.EffectStart and EffectEnd bracket the whole sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Target_Defence_DispTargetResult : EffectBehavior {
	// インスペクタから設定するパラメータ----------
	public Card_Object targetNumberCard;
	public Target_Common_TargetNumberIs targetNumberIs;
	public GUITexture notFoundTexture;
	public float notFoundPosY;
	
	/// <summary>
	/// Gray tweens for the not-found texture, built once in Awake: one goes from 0 to 0.5 alpha and
	/// the other back to 0.
	/// </summary>
	AlphaInTime notFoundFadeInAlphaInTime;
	AlphaInTime notFoundFadeOutAlphaInTime;
	
	void Awake() {
		notFoundFadeInAlphaInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		notFoundFadeInAlphaInTime.startColor = Color.gray;
		notFoundFadeInAlphaInTime.startAlpha = 0;
		notFoundFadeInAlphaInTime.endAlpha = 0.5f;
		
		notFoundFadeOutAlphaInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		notFoundFadeOutAlphaInTime.startColor = Color.gray;
		notFoundFadeOutAlphaInTime.startAlpha = 0.5f;
		notFoundFadeOutAlphaInTime.endAlpha = 0;
	}
	
	//================================================================================
	// エフェクト開始時に呼ばれるメソッド
	//--------------------------------------------------------------------------------
	public override void StartEffect() {
		BaseStartEffect();
	}
	
	//================================================================================
	// メインの演出. StartEffectが終わった後に実行される
	//--------------------------------------------------------------------------------
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		int targetDigit = Target_InternalResult.GetTargetDigit();
		int targetNumber = Target_InternalResult.GetTargetNumber();
		
		List<Card_Object> myCards = Effects.CardEffects.myCards;
		
		Effects.CardEffects.EffectStart();
		
		targetNumberCard.SetVisible(true);
		
		float nowTime;
		// A negative targetNumber skips the number card's flip, its fade-in and the one-second
		// pause.
		if (targetNumber >= 0) {
			targetNumberIs.StartEffect();
			targetNumberCard.SetNumber(targetNumber);
			
			nowTime = 0.2f;
			Effects.SoundEffects.CardRotation.Play();
			targetNumberCard.move.ToDefault( 0 );
			// Closing with zero duration first makes the card start face down before the 0.2
			// second open.
			targetNumberCard.reverse.Close( 0 );
			targetNumberCard.reverse.Open( nowTime );
			targetNumberCard.alpha.ToAlpha( 1.0f, nowTime );
			targetNumberCard.move.MoveAs( new Vector3(0, 0.01f, 0), nowTime );
			while (targetNumberCard.reverse.isRunning) yield return new WaitForSeconds(0);
			while (targetNumberCard.alpha.isRunning) yield return new WaitForSeconds(0);
			
			yield return new WaitForSeconds(1.0f);
		}
		
		// targetDigit is used as an index into myCards, so it must be below the number of cards in
		// that list.
		if (targetDigit >= 0) {
			Card_Object targetCard = myCards[targetDigit];
			
			// 相手から選ばれたターゲットの位置が高くて表示される事があるので、少しだけ下げる
			nowTime = 0.01f;
			targetCard.move.MoveAs( new Vector3(0, -0.001f, 0), nowTime);
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			
			nowTime = 0.2f;
			Effects.SoundEffects.CardRotation.Play();
			targetCard.reverse.Open( nowTime );
			// The card hops 0.1 up for half the flip time and returns to its default position for
			// the other half while it opens.
			targetCard.move.MoveAs( new Vector3(0, 0.1f, 0), nowTime/2f );
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			targetCard.move.ToDefault( nowTime/2f );
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			while (targetCard.reverse.isRunning) yield return new WaitForSeconds(0);
			
			yield return new WaitForSeconds(0.5f);
			
			if (targetNumber >= 0) {
				// Starts the fade without waiting for it, so the fade overlaps the card closing
				// below.
				fadeOutTargetNumber();
			}
			
			// フェードアウトしたら、カードを閉じる
			nowTime = 0.01f;
			targetCard.move.MoveAs( new Vector3(0, -0.001f, 0), nowTime);
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			
			nowTime = 0.2f;
			Effects.SoundEffects.CardRotation.Play();
			targetCard.reverse.Close( nowTime );
			targetCard.move.MoveAs( new Vector3(0, 0.05f, 0), nowTime/2f );
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			targetCard.move.ToDefault( nowTime/2f );
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			while (targetCard.reverse.isRunning) yield return new WaitForSeconds(0);
		}
		else if (targetDigit == -1) {
			if (targetNumber >= 0) {
				fadeOutTargetNumber();
				
				while (targetNumberIs.isRunning) {
					yield return new WaitForSeconds(0);
				}
				while (targetNumberCard.alpha.isRunning) {
					yield return new WaitForSeconds(0);
				}
			}
			
			notFoundTexture.enabled = true;
			
			Rect nowRect = notFoundTexture.pixelInset;
			// notFoundPosY is a percentage of screen height: 40 on a 1080-pixel screen puts the
			// texture at 432 pixels.
			nowRect.y = Screen.height/100f * notFoundPosY;
			notFoundTexture.pixelInset = nowRect;
			
			nowTime = 0.2f;
			notFoundFadeInAlphaInTime.StartProgress( nowTime );
			while (notFoundFadeInAlphaInTime.isRunning) {
				// The texture changes only because this loop copies the tween's color to it each
				// frame.
				notFoundTexture.color = notFoundFadeInAlphaInTime.nowColor;
				yield return new WaitForSeconds(0);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			notFoundFadeOutAlphaInTime.StartProgress( nowTime );
			while (notFoundFadeOutAlphaInTime.isRunning) {
				notFoundTexture.color = notFoundFadeOutAlphaInTime.nowColor;
				yield return new WaitForSeconds(0);
			}
			notFoundTexture.enabled = false;
		}
		
		
		// エフェクト終了
		Effects.CardEffects.EffectEnd();
		// The number card is hidden here whichever branch ran.
		targetNumberCard.SetVisible(false);
	}
	
	//----------
	void fadeOutTargetNumber() {
		// Starts a 0.1 second fade and 0.01 drop of the number card and ends targetNumberIs
		// without waiting; callers wait themselves where needed.
		float time = 0.1f;
		targetNumberCard.move.MoveAs( new Vector3(0, -0.01f, 0), time );
		targetNumberCard.alpha.ToAlpha( 0, time );
		
		targetNumberIs.EndEffect();
	}
}
