/*
 * Turns each enemy card face up in order, 0.5 s per card, with a flip sound.
 */
using UnityEngine;

/// <summary>
/// 敵のカードのみめくる
/// </summary>
public class EatBite_ViewCards : EffectBehavior {

	/// <summary>
	/// 開始
	/// </summary>
	public override void StartEffect() {
		BaseStartEffect();
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override System.Collections.Generic.IEnumerator< UnityEngine.WaitForSeconds > InternalMainCoroutine() {
		for(int i=0;i<Effects.CardEffects.digitCount;i++) {
			float nowTime = 0.5f;
			Effects.CardEffects.EffectStart();
			var viewCard = Effects.CardEffects.enemyCards[i];
			viewCard.reverse.Open(nowTime);
			Effects.SoundEffects.CardRotation.Play();
			// Waiting here keeps the flips strictly one after another.
			while (viewCard.reverse.isRunning) { yield return new WaitForSeconds(0); }
		}
	}
}
