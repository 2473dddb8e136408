/*
 * Returns the enemy's cards from the shuffle stack to their home spots one after another, 0.2 s
 * apart, each along an arc driven frame by frame. It then loads the shuffled numbers into the
 * enemy cards.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// カードが元の位置に戻って、正しい数値を表示する
/// </summary>
public class Shuffle_Attack_DispShuffleCards : EffectBehavior {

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
		Effects.discriptionLogoEffects.EndEffect();

		foreach (Card_Object nowCard in Effects.CardEffects.enemyCards) {
			Effects.SoundEffects.CardRotation.Play();
			StartCoroutine(MoveToOriginalPosition(nowCard));
			yield return new WaitForSeconds(0.2f);
		}

		// Waits on each card's move tween in turn before the numbers are set.
		foreach (Card_Object nowCard in Effects.CardEffects.enemyCards) {
			while (nowCard.move.isRunning) {
				yield return new WaitForSeconds(0.0f);
			}
		}

		//結果が入った配列を敵の数値にする
		Effect.Card.SetEnemyNumbers(Shuffle_InternalResult.GetNewNumbers());
		yield return new WaitForSeconds(0.0f);
	}

	//カードを移動させて正しい位置にする
	private IEnumerator<WaitForSeconds> MoveToOriginalPosition(Card_Object moveCard) {
		Vector3 startPosition = moveCard.transform.position;
		Vector3 defaultPosition = moveCard.move.GetDefaultPosition();
		
		float differentX = defaultPosition.x - startPosition.x;
		float differentZ = defaultPosition.z - startPosition.z;

		float startTime = Time.time;
		float endTime = 0.5f;
		float nowTime = 0.0f;
		float nowProgress = 0.0f;
		float nowX = startPosition.x;
		float nowY = startPosition.y;
		float nowZ = startPosition.z;

		while (nowTime <= endTime) {
			nowTime = Time.time - startTime;
			nowProgress = nowTime/endTime;
			if (nowProgress > 1.0f) {
				nowProgress = 1.0f;
			}
			// Height follows 0.05 × sin(π(−0.5 + 1.5p)). At p = 0 it is −0.05 × 2.5 = −0.125, and
			// by p = 0.33 it is about 0. After that, x and z slide linearly over the rest of the
			// time, reaching halfway at p = 0.665, while the height arcs up to 0.05 near p = 0.67
			// and back down to 0.
			nowY = Shuffle_Attach_PresentShuffleCards.cardMaxYPosition * Mathf.Sin(Mathf.PI * ( -0.5f + 1.5f * nowProgress));
			if (nowProgress > 0.33f) {
				nowX = startPosition.x + differentX * ((nowProgress -0.33f) / 0.67f);
				nowZ = startPosition.z + differentZ * ((nowProgress -0.33f) / 0.67f);
			}else {
				nowY *= 2.5f;
			}
			nowY += Effects.CardEffects.enemyCardPosition.transform.position.y;

			Vector3 nowPosition = startPosition;
			nowPosition.x = nowX;
			nowPosition.y = nowY;
			nowPosition.z = nowZ;

			moveCard.transform.position = nowPosition;

			yield return new WaitForSeconds(0.0f);
		}

		// The loop stops only after a frame past 0.5 s, with progress clamped to 1; snapping to
		// the default position then removes any leftover difference.
		moveCard.move.ToDefault(0.0f);
	}
}
