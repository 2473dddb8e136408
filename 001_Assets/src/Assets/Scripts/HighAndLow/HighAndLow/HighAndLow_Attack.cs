/*
 * Runs the attacking side's High and Low reveal. It hands the enemy's cards and their view
 * positions to the shared card-flip effect, then waits until that effect stops running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HighAndLow_Attack : MonoBehaviour {

	public HighAndLow_Attack_DispHighOrLow DispHighOrLow;	//カードをめくる？

}

/// <summary>
/// あがったらめくる
/// </summary>
public class HighAndLow_Attack_DispHighOrLow : EffectBehavior {

	public HighAndLow_Common_DispHighOrLow implements;		//共通の演出

	/// <summary>
	/// 開始
	/// </summary>
	public override void StartEffect() {
		BaseStartEffect();
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		implements.StartEffect(Effects.CardEffects.enemyCards,Effects.CardEffects.viewCardPositions);
		// Polls every frame, so this effect ends only after the shared one has finished.
		while (implements.isRunning) { yield return new WaitForSeconds(0.0f); }
	}

}
