/*
 * Starts the shared number-card row and finishes only once targetNumbers reports isPresent, so the
 * next stage begins with every card laid out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ターゲットにする数字（0～9のカード）を並べて見せる
/// </summary>
public class Target_Attack_PresentTargetNumber : EffectBehavior {
	// インスペクタから設定するパラメータ----------
	public Target_Common_TargetNumbers targetNumbers;
	
	public override void StartEffect() {
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		targetNumbers.StartEffect();
		
		// カードが並び終わるまで待つ
		while ( ! targetNumbers.isPresent) {
			yield return new WaitForSeconds(0);
		}
	}
}
