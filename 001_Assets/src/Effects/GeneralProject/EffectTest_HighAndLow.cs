/*
 * Tests the HighAndLow effect with two coroutines, attack and defence. Each waits for the common
 * logo and then for its own side's high-or-low display.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_HighAndLow : EffectTestInvoker
{
	public override string GetEffectName()
	{
		return "HighAndLow";
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		while (Effect.HighAndLow.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.HighAndLow.Attack.DispHighOrLow.Running())
		{
			yield return new WaitForSeconds(0f);
		}
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		while (Effect.HighAndLow.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.HighAndLow.Defence.DispHighOrLow.Running())
		{
			yield return new WaitForSeconds(0f);
		}
	}

	/// <summary>
	/// Overrides the button set so only the two implemented variants can be picked.
	/// </summary>
	public override void DispOnGUI()
	{
		if (GUI.Button(buttonsize_Attack_Nomal, "攻撃"))
		{
			effectTest.SetEffectType(EffectType.Attack_Nomal, "攻撃");
		}
		if (GUI.Button(buttonsize_Defence_Nomal, "守備"))
		{
			effectTest.SetEffectType(EffectType.Defence_Nomal, "守備");
		}
	}
}
