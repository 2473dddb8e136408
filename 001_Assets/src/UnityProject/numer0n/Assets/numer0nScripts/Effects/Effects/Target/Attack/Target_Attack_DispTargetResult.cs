/*
 * Finds where the chosen target number sits among the enemy's cards, records that position in
 * Target_InternalResult, and then plays the matching reveal. When nothing was chosen, it only
 * fades out the number cards and stops, without calling EffectStart or EffectEnd. When the number
 * is found, that card flips open, hops up and back, stays shown for a second, and then flips
 * closed. Otherwise a gray "not found" texture fades in to half alpha and back out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ターゲットの結果を見せる
/// 相手の数字にターゲットの数字があればそのカードを開いて見せ、なければ「なし」を表示する
/// </summary>
public class Target_Attack_DispTargetResult : EffectBehavior {
	// インスペクタから設定するパラメータ----------
	public Target_Common_TargetNumbers targetNumbers;
	public GUITexture notFoundTexture;
	public float notFoundPosY;
	
	AlphaInTime notFoundFadeInAlphaInTime;
	AlphaInTime notFoundFadeOutAlphaInTime;
	
	void Awake() {
		// Both tweens are built once here, under this transform, and each not-found reveal
		// restarts them.
		notFoundFadeInAlphaInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		notFoundFadeInAlphaInTime.startColor = Color.gray;
		notFoundFadeInAlphaInTime.startAlpha = 0;
		notFoundFadeInAlphaInTime.endAlpha = 0.5f;
		
		notFoundFadeOutAlphaInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		notFoundFadeOutAlphaInTime.startColor = Color.gray;
		notFoundFadeOutAlphaInTime.startAlpha = 0.5f;
		notFoundFadeOutAlphaInTime.endAlpha = 0;
	}
	
	public override void StartEffect() {
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		int targetNumber = Target_InternalResult.GetTargetNumber();
		
		// 相手の数字の中からターゲットの位置を探す
		List<Card_Object> enemyCards = Effects.CardEffects.enemyCards;
		// Stays -1 when no enemy card holds the number; for example, target 7 against cards 1, 2
		// and 3 leaves -1.
		int targetDigit = -1;
		for (int i = 0; i < Effects.CardEffects.digitCount; i++) {
			// A timed-out -1 is never matched, so the position stays -1 in that case.
			if (targetNumber >= 0 && enemyCards[i].number == targetNumber) {
				targetDigit = i;
				break;
			}
		}
		// Stored before the timeout check, so later stages also see -1 for the position when time
		// ran out.
		Target_InternalResult.SetTargetDigit( targetDigit );
		
		if (targetNumber < 0) {
			// 時間切れ. 何も選ばれていない
			targetNumbers.FadeOut();
			yield break;
		}
		
		// 0.2 s paces the flip, and half of it (0.1 s) paces each leg of the hop.
		float nowTime = 0.2f;
		targetNumbers.ShowTargetCard( nowTime );
		yield return new WaitForSeconds(nowTime);
		
		// Paired with EffectEnd at the end of the coroutine; the timeout branch leaves before
		// either is called.
		Effects.CardEffects.EffectStart();
		
		if (targetDigit >= 0) {
			Card_Object targetCard = enemyCards[targetDigit];
			
			Effects.SoundEffects.CardRotation.Play();
			// The flip runs alongside the hop; the loops below wait first for both move legs and
			// then for the flip.
			targetCard.reverse.Open( nowTime );
			targetCard.move.MoveAs( new Vector3(0, 0.1f, 0), nowTime/2f );
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			targetCard.move.ToDefault( nowTime/2f );
			while (targetCard.move.isRunning) yield return new WaitForSeconds(0);
			while (targetCard.reverse.isRunning) yield return new WaitForSeconds(0);
			
			yield return new WaitForSeconds(1.0f);
			
			targetNumbers.FadeOut();
			
			Effects.SoundEffects.CardRotation.Play();
			targetCard.reverse.Close( nowTime );
			while (targetCard.reverse.isRunning) yield return new WaitForSeconds(0);
		}
		else {
			targetNumbers.FadeOut();
			
			notFoundTexture.enabled = true;
			
			Rect nowRect = notFoundTexture.pixelInset;
			// notFoundPosY is a percentage of screen height; for example, 40 on a 1000-pixel
			// screen gives y = 400.
			nowRect.y = Screen.height/100f * notFoundPosY;
			notFoundTexture.pixelInset = nowRect;
			
			notFoundFadeInAlphaInTime.StartProgress( nowTime );
			while (notFoundFadeInAlphaInTime.isRunning) {
				// The texture takes the tween's color only through this copy, made once per frame.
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
	}
}
