/*
 * Reveals the player's own cards for High and Low. Each card gets its own coroutine, started 0.05
 * s after the previous one. That coroutine flips the card to its High or Low face, holds it at its
 * show position for 1 s, then returns it and restores its number face. The main coroutine waits
 * until every card coroutine has finished, then ends the caption and the card effects and stores
 * the collected results in Result.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class HighAndLow_Defence : MonoBehaviour {

	public HighAndLow_Defence_DispHighOrLow DispHighOrLow;	//ハイ＆ローのカードをめくる

}

/// <summary>
/// カードをめくる
/// </summary>
public class HighAndLow_Defence_DispHighOrLow : EffectBehavior {

	/// <summary>
	/// Counts the finished card coroutines. It is reset to 0 on each run and compared with
	/// digitCount to tell when all cards are done.
	/// </summary>
	private int flippedCardCount = 0;

	/// <summary>
	/// 開始
	/// </summary>
	public override void StartEffect() {
		BaseStartEffect();
	}

	/// <summary>
	/// Halts the reverse, move and turn tweens of every own card when the effect is stopped.
	/// </summary>
	protected override void InternalStopEffect() {
		for (int i=0; i<Effects.CardEffects.digitCount; i++) {
			Effects.CardEffects.myCards[i].reverse.Stop();
			Effects.CardEffects.myCards[i].move.Stop();
			Effects.CardEffects.myCards[i].angle.Stop();
		}
	}

	/// <summary>
	/// ここに書く処理
	/// </summary>
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {

		HighOrLow[] newHighOrLow = new HighOrLow[Effects.CardEffects.digitCount];
		Effects.CardEffects.EffectStart();
		Effects.discriptionLogoEffects.StartEffect("item/production/high&low/text001", 46.0f);

		float nowTime = 0.05f;
		flippedCardCount = 0;

		for(int i=0;i<Effects.CardEffects.digitCount;i++) {
			// All card coroutines write into the same array, each one only at its own index.
			StartCoroutine(DispHighOrLowCard(newHighOrLow,i));
			yield return new WaitForSeconds(nowTime);
		}

		while (flippedCardCount < Effects.CardEffects.digitCount) { yield return new WaitForSeconds(0.0f); }
		Effects.discriptionLogoEffects.EndEffect();
		Effects.CardEffects.EffectEnd();
		Effect.HighAndLow.Result.SetHighOrLow(newHighOrLow);

	}

	//カードをたたませて、めくらせて、らびあげる
	private IEnumerator<WaitForSeconds> DispHighOrLowCard(HighOrLow[] newHighOrLow, int cardNo) {

		Card_Object nowCard = Effects.CardEffects.myCards[cardNo];
		float nowTime = 0.05f;

		Effects.SoundEffects.CardRotation.Play();
		nowCard.move.MoveAs(new Vector3(0,0.01f,0), nowTime);
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }			
		// The face is swapped while the card is raised 0.01 for 0.05 s, and the High or Low it
		// returns is kept for the result.
		newHighOrLow[cardNo] = nowCard.SetHighOrLowTexture();
		nowCard.move.ToDefault(nowTime);
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }

		yield return new WaitForSeconds(0.2f);

		nowTime = 0.3f;
		Effects.SoundEffects.CardRotation.Play();
		nowCard.reverse.Open(nowTime);
		nowCard.move.MoveTo(Effects.CardEffects.showCardPositions[cardNo].position, nowTime);
		nowCard.angle.ToAngle(Effects.CardEffects.showCardPositions[cardNo].eulerAngles.x, nowTime);
		while (nowCard.reverse.isRunning) { yield return new WaitForSeconds(0.0f); }
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }				
		while (nowCard.angle.isRunning) { yield return new WaitForSeconds(0.0f); }				

		yield return new WaitForSeconds(1.0f);

		nowTime = 0.2f;
		Effects.SoundEffects.CardRotation.Play();
		nowCard.reverse.Close(nowTime);
		// Here nowTime/4*1 is 0.05 s for the lift. The return then takes 0.2 s and the turn 0.1 s,
		// while the 0.2 s close runs alongside them.
		nowCard.move.MoveAs(new Vector3(0,0.01f,0), nowTime/4*1);
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }
		nowCard.move.ToDefault(nowTime);
		nowCard.angle.ToDefault(nowTime/2);
		while (nowCard.reverse.isRunning) { yield return new WaitForSeconds(0.0f); }
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }				
		while (nowCard.angle.isRunning) { yield return new WaitForSeconds(0.0f); }			

		yield return new WaitForSeconds(0.2f);

		nowTime = 0.05f;
		Effects.SoundEffects.CardRotation.Play();
		nowCard.move.MoveAs(new Vector3(0,0.01f,0), nowTime);
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }	
		nowCard.SetNumberTexture();
		nowCard.move.ToDefault(nowTime);
		while (nowCard.move.isRunning) { yield return new WaitForSeconds(0.0f); }

		flippedCardCount ++;

	}

}
