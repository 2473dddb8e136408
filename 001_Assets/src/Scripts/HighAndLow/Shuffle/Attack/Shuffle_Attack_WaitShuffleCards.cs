/*
 * Starts the shuffle animation and keeps running until it is ended from outside. Once ended, its
 * ending coroutine holds on until the shuffle animation has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// カードをシャッフルした時(先行)
/// </summary>
public class Shuffle_Attack_WaitShuffleCards : EffectBehavior {

	private Shuffle_Attach_PresentShuffleCards presentShuffleCards; //カードを混ぜる

	private void Awake() {
		// Obtains the shuffle animation once here, passing the parent transform, so it exists
		// before StartEffect uses it.
		presentShuffleCards = Instantiate<Shuffle_Attach_PresentShuffleCards>(transform.parent);
	}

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
		presentShuffleCards.StartEffect();
		while (true) { yield return new WaitForSeconds(0.0f); }
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
		while (presentShuffleCards.isRunning) { yield return new WaitForSeconds(0.0f); }
	}
}
