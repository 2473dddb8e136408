/*
 * Moves each frame card, from the player's set or the enemy's set as chosen by the flag passed to
 * StartEffect, to its view position and tilt, one card after another.
 */
using UnityEngine;

/// <summary>
/// カードのmove(Item/Quest/Counterに使用する)
/// </summary>
public class Common_MoveFrames : EffectBehavior {

	private bool enemyFlag;		//相手のターンかどうか

	/// <summary>
	/// 開始
	/// </summary>
	/// <param name="eF">相手のターン？</param>
	public void StartEffect(bool eF) {
		enemyFlag = eF;
		BaseStartEffect();
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override System.Collections.Generic.IEnumerator< UnityEngine.WaitForSeconds > InternalMainCoroutine() {
		// A duration of 0 is passed to every move and turn, yet the loop still waits on each
		// card's isRunning before moving on to the next card.
		float nowTime = 0.0f;
		for(int i=0;i<Effects.CardEffects.digitCount;i++) {
			Card_Object viewCard;
			if (enemyFlag) {
				viewCard = Effects.CardEffects.frameEnemyCards[i];
			}else {
				viewCard = Effects.CardEffects.frameMyCards[i];
			}
			viewCard.move.MoveTo(Effects.CardEffects.viewCardPositions[i].position,nowTime);
			viewCard.angle.ToAngle(Effects.CardEffects.viewCardPositions[i].eulerAngles.x, nowTime);
			while (viewCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }				
			while (viewCard.angle.isRunning) { yield return new WaitForSeconds(0.0f); }	
		}
	}

}
