/*
 * Shows the change notice text and then loops forever, so the effect lasts until it is ended; the
 * ending coroutine ends the description logo and waits for it to finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// チェンジ予告文面を表示するエフェクトです
/// </summary>
public class Change_Attack_WaitSelectChangeCard : EffectBehavior
{	
	public override void StartEffect(){
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		Effects.discriptionLogoEffects.StartEffect("item/production/CHANGE/text004", 46f);
		while(true){
			yield return new WaitForSeconds(0);
		}
	}
	
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine()
	{
		Effects.discriptionLogoEffects.EndEffect();
		while(Effects.discriptionLogoEffects.isRunning){
			yield return new WaitForSeconds(0);
		}
	}
}
