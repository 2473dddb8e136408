/*
 * Defines the EatBite effect group and its move step. The move step carries the enemy's cards one
 * at a time to the view positions and tilts each to match, over 0.3 s per card.
 */
using UnityEngine;

public class EatBite_Type :MonoBehaviour {

	public EatBite_MoveCards MoveCards;
	public EatBite_ViewCards ViewCards;

}

/// <summary>
/// 敵のカードのみ回転
/// </summary>
public class EatBite_MoveCards : EffectBehavior {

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
		// Each card must finish both its move and its turn before the next one starts, so n cards
		// take about 0.3 × n s.
		float nowTime = 0.3f;
		for(int i=0;i<Effects.CardEffects.digitCount;i++) {
			Effects.CardEffects.enemyCards[i].move.MoveTo(Effects.CardEffects.viewCardPositions[i].position,nowTime);
			Effects.CardEffects.enemyCards[i].angle.ToAngle(Effects.CardEffects.viewCardPositions[i].eulerAngles.x, nowTime);
			while (Effects.CardEffects.enemyCards[i].move.isRunning) { yield return new WaitForSeconds(0.0f); }				
			while (Effects.CardEffects.enemyCards[i].angle.isRunning) { yield return new WaitForSeconds(0.0f); }	
		}
	}
}
