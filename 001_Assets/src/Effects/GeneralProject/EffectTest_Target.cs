/*
 * Runs the Target effect's four test variants as coroutines and prints the target number and hit
 * digit. After the common logo, the attack variants start PresentTargetNumber explicitly and wait
 * for it. They then either wait through the selection or, on time-over, start it and end it after
 * two seconds, before waiting for the result display. The defence variants start the
 * wait-for-selection stage, write a target number after a delay, end the stage and wait for the
 * result display.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_Target : EffectTestInvoker
{
	public override string GetEffectName()
	{
		return "Target";
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		while (Effect.Target.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		// Unlike most stages polled in these tests, this one is started explicitly before its
		// Running() loop.
		Effect.Target.Attack.PresentTargetNumber.StartEffect();
		while (Effect.Target.Attack.PresentTargetNumber.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Target.Attack.SelectTargetNumber.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Target.Attack.DispTargetResult.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("TargetNumber = " + Effect.Target.Result.GetTargetNumber());
		print("HitDigit = " + Effect.Target.Result.GetHitDigit());
	}

	public override IEnumerator<WaitForSeconds> Attack_TimeOver()
	{
		while (Effect.Target.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Target.Attack.PresentTargetNumber.StartEffect();
		while (Effect.Target.Attack.PresentTargetNumber.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Target.Attack.SelectTargetNumber.StartEffect();
		yield return new WaitForSeconds(2f);
		Effect.Target.Attack.SelectTargetNumber.EndEffect();
		while (Effect.Target.Attack.SelectTargetNumber.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Target.Attack.DispTargetResult.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("TargetNumber = " + Effect.Target.Result.GetTargetNumber());
		print("HitDigit = " + Effect.Target.Result.GetHitDigit());
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		while (Effect.Target.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Target.Defence.WaitSelectTargetNumber.StartEffect();
		yield return new WaitForSeconds(1f);
		// Random.Range excludes its upper bound, so the target is one of the strings "0" to "9".
		Effect.Target.Result.SetTargetNumber(Random.Range(0, 10).ToString());
		Effect.Target.Defence.WaitSelectTargetNumber.EndEffect();
		while (Effect.Target.Defence.WaitSelectTargetNumber.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Target.Defence.DispTargetResult.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("TargetNumber = " + Effect.Target.Result.GetTargetNumber());
		print("HitDigit = " + Effect.Target.Result.GetHitDigit());
	}

	public override IEnumerator<WaitForSeconds> Defence_TimeOver()
	{
		while (Effect.Target.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Target.Defence.WaitSelectTargetNumber.StartEffect();
		yield return new WaitForSeconds(2f);
		// On time-over, a fixed value is written after two seconds instead of a random one after
		// one second.
		Effect.Target.Result.SetTargetNumber("-1");
		Effect.Target.Defence.WaitSelectTargetNumber.EndEffect();
		while (Effect.Target.Defence.WaitSelectTargetNumber.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Target.Defence.DispTargetResult.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("TargetNumber = " + Effect.Target.Result.GetTargetNumber());
		print("HitDigit = " + Effect.Target.Result.GetHitDigit());
	}
}
