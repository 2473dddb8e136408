/*
 * Animates the enemy's cards gathering into one stack. After a 0.35 s pause, three timed values
 * drive every card's x, y and z each frame until all three have stopped. A shuffle caption is then
 * shown for 0.5 s.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カードを混ぜる
/// </summary>
public class Shuffle_Attach_PresentShuffleCards : EffectBehavior {

	public const float cardMaxYPosition = 0.05f; //最大で移動するミリ数

	private ValueInTime cardXInTime = null;			//カードのX座標
	private ValueInTime cardZInTime = null;			//カードのZ座標
	private ValueInTime cardHeighAngleInTime = null;//カードが上昇するまでの角度

	private void Awake() {
		float totalTime = 0.5f;
		//カードのX座標
		cardXInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		cardXInTime.startValue = 1f;
		cardXInTime.endValue = 0f;
		cardXInTime.totalTime = totalTime;

		//カードのZ座標
		cardZInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		cardZInTime.startValue = 0.0f;
		cardZInTime.endValue = -0.130f;
		cardZInTime.totalTime = totalTime;

		//カードが上昇するまでの角度
		cardHeighAngleInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		cardHeighAngleInTime.startValue = 0.0f;
		cardHeighAngleInTime.endValue = Mathf.PI * 1.5f;
		// The angle runs for 0.6 s, while x and z run for 0.5 s.
		cardHeighAngleInTime.totalTime = totalTime * 1.2f;
	}

	//メインのコルーチン
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		yield return new WaitForSeconds(0.35f);

		cardXInTime.StartProgress();
		cardZInTime.StartProgress();
		cardHeighAngleInTime.StartProgress();
		Effects.SoundEffects.CardRotation.Play();

		float nowCardY = 0.0f;
		while ((cardXInTime.isRunning || cardZInTime.isRunning) || cardHeighAngleInTime.isRunning) {
			nowCardY = cardMaxYPosition * Mathf.Sin(cardHeighAngleInTime.nowValue);
			// The height is 0.05 × sin(angle). Past 66% progress it is scaled by 2.5, so at angle
			// 1.5π the card sits at 0.05 × −1 × 2.5 = −0.125.
			if (cardHeighAngleInTime.nowProgress > 0.66f) {
				nowCardY *= 2.5f;
			}
			foreach (Card_Object nowCard in Effects.CardEffects.enemyCards) {
				Vector3 nowCardPosition = nowCard.transform.localPosition;
				// The x value is the default position's z multiplied by a value falling from 1 to
				// 0, and z goes to −0.130 for all cards, so every card ends at the same x and z.
				nowCardPosition.x = nowCard.move.GetDefaultPosition().z * cardXInTime.nowValue;
				nowCardPosition.y = nowCardY;
				nowCardPosition.z = cardZInTime.nowValue;
				nowCard.transform.localPosition = nowCardPosition;
			}
			yield return new WaitForSeconds(0.0f);
		}

		Effects.discriptionLogoEffects.StartEffect("item/production/shuffle/text002" ,46.0f);
		yield return new WaitForSeconds(0.5f);
	}


}
