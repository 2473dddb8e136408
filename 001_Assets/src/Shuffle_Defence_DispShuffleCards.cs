/*
 * Defence display step. StartEffect calls BaseStartEffect, and the coroutine only waits zero
 * seconds. The implements field is not used here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuffle_Defence_DispShuffleCards : EffectBehavior
{
	public Shuffle_Common_DispShuffleCards implements;

	public override void StartEffect()
	{
		BaseStartEffect();
	}

	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		yield return new WaitForSeconds(0);
	}
}
