/*
 * Shows the changed enemy card only when neither the change digit nor the new number is -1. It
 * hands the work to the shared card effect and waits for it inside an EffectStart/EffectEnd pair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// チェンジの際変更されたカードのHigh or Lowを表示するクラスです。
/// </summary>
public class Change_Attack_DispChangeCard : EffectBehavior
{
	public Change_Common_DispChangeCard implements;
	
	public override void StartEffect(){
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		if(Change_InternalResult.GetChangeDigit() != -1
			&& Effect.Change.Result.GetNewNumber() != "-1"){
			Effects.CardEffects.EffectStart();
			
			implements.StartEffect(Effects.CardEffects.enemyCards);
			while(implements.isRunning){
				yield return new WaitForSeconds(0);
			}
			
			Effects.CardEffects.EffectEnd();
		}
	}
}
