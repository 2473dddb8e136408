/*
 * Tests the Time effect, whose two variants only wait for the common logo to finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_Time : EffectTestInvoker
{
	public override string GetEffectName()
	{
		return "Time";
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		while (Effect.Time.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		while (Effect.Time.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
	}

	/// <summary>
	/// The two buttons share one label but select different effect types.
	/// </summary>
	public override void DispOnGUI()
	{
		if (GUI.Button(buttonsize_Attack_Nomal, "通常"))
		{
			effectTest.SetEffectType(EffectType.Attack_Nomal, "通常");
		}
		if (GUI.Button(buttonsize_Defence_Nomal, "通常"))
		{
			effectTest.SetEffectType(EffectType.Defence_Nomal, "通常");
		}
	}
}
