/*
 * The main coroutine shows a prompt and polls touchNumber until it turns non-negative, then stores
 * it. The ending coroutine clears the unchosen cards and the prompt, and waits until both stop
 * running.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 並べたカードからターゲットにする数字を選ばせる
/// 選ばれた数字（時間切れなら-1）を Target_InternalResult に入れる
/// </summary>
public class Target_Attack_SelectTargetNumber : EffectBehavior {
	// インスペクタから設定するパラメータ----------
	public Target_Common_TargetNumbers targetNumbers;
	
	public override void StartEffect() {
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		// Reset first, so a run that ends before any touch leaves -1 stored.
		Target_InternalResult.SetTargetNumber( -1 );
		
		Effects.discriptionLogoEffects.StartEffect("item/production/target/text003", 61);
		
		// カードがタッチされるまで待つ
		while (targetNumbers.touchNumber < 0) {
			yield return new WaitForSeconds(0);
		}
		
		Target_InternalResult.SetTargetNumber( targetNumbers.touchNumber );
	}
	
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
		// 選ばれたカード以外を片付ける
		targetNumbers.EndEffect();
		
		Effects.discriptionLogoEffects.EndEffect();
		
		while (targetNumbers.isRunning || Effects.discriptionLogoEffects.isRunning) {
			yield return new WaitForSeconds(0);
		}
	}
}
