/*
 * Shows a description logo while the defender's target number is chosen. It then turns that number
 * into the index of the matching own card and stores it in Target_InternalResult.
 */
using System.Collections.Generic;
using UnityEngine;

public class Target_Defence_WaitSelectTargetNumber : EffectBehavior {
	
	public override void StartEffect () {
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		// -2 marks the selection as pending. It stays if the target number ends negative, which
		// makes Target_Defence_DispTargetResult skip both result branches.
		Target_InternalResult.SetTargetDigit( -2 );
		
		Effects.discriptionLogoEffects.StartEffect("item/production/target/text001", 61);
		
		while (true) yield return new WaitForSeconds(0);
	}
	
	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine() {
		int targetNumber = Target_InternalResult.GetTargetNumber();
		if (targetNumber >= 0) {
			Target_InternalResult.SetTargetDigit( -1 );
		}
		// The digit becomes the first own card holding the number, or stays -1 if none does: with
		// cards 3, 7, 1, target 7 gives 1 and target 5 gives -1.
		for (int i = 0; i < Effects.CardEffects.digitCount; i++ ) {
			if ( Effects.CardEffects.myCards[i].number == targetNumber ) {
				Target_InternalResult.SetTargetDigit( i );
				break;
			}
		}
		
		Effects.discriptionLogoEffects.EndEffect();
		
		while ( Effects.discriptionLogoEffects.isRunning) {
			yield return new WaitForSeconds(0);
		}
	}
}
