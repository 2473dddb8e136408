/*
 * Shows the "target number is" prompt through the shared description logo. The main coroutine
 * never finishes on its own; the ending coroutine closes the logo and waits until it stops
 * running.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 「ターゲットナンバーは」の説明を表示する. EndEffectが呼ばれるまで表示し続ける
/// </summary>
public class Target_Common_TargetNumberIs : EffectBehavior {
	// インスペクタから設定するパラメータ----------
	public string texturePath = "item/production/target/text002";
	public float logoPosY = 61;
	
	public override void StartEffect() {
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		Effects.discriptionLogoEffects.StartEffect(texturePath, logoPosY);
		
		while (true) yield return new WaitForSeconds(0);
	}
	
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
		Effects.discriptionLogoEffects.EndEffect();
		
		while (Effects.discriptionLogoEffects.isRunning) {
			yield return new WaitForSeconds(0);
		}
	}
}
