/*
 * Flips the changed card to reveal its high-or-low face, lifts it, writes the new number and
 * lowers it again. StartEffect must supply the card list, which is indexed by the change digit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// チェンジの際変更されたカードのHigh or Lowを表示するクラスです。
/// </summary>
public class Change_Common_DispChangeCard : EffectBehavior
{
	private List<Card_Object> cards;
	
	public void StartEffect(List<Card_Object> changeCards){
		cards = changeCards;
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		// The digit must be a valid index into cards; -1 would throw, which the attack caller
		// filters out beforehand.
		Card_Object changeCard = cards[Change_InternalResult.GetChangeDigit()];
		
		changeCard.SetHighOrLowTexture();
		
		Effects.SoundEffects.CardRotation.Play();
		changeCard.reverse.Open(0.2f);
		while(changeCard.reverse.isRunning)yield return new WaitForSeconds(0);
		
		yield return new WaitForSeconds(1);
		
		Effects.SoundEffects.CardRotation.Play();
		Vector3 movePoint = changeCard.transform.position;
		movePoint.y += 0.3f;
		changeCard.move.MoveTo(movePoint, 0.2f);
		while(changeCard.move.isRunning)yield return new WaitForSeconds(0);
		
		changeCard.SetNumber(int.Parse(Effect.Change.Result.GetNewNumber()));
		
		Effects.SoundEffects.CardRotation.Play();
		changeCard.reverse.Close(0);
		// Undoing the earlier +0.3 returns the card to its original position.
		movePoint.y -= 0.3f;
		changeCard.move.MoveTo(movePoint, 0.2f);
		while(changeCard.move.isRunning)yield return new WaitForSeconds(0);
	}
}
