/*
 * Walks the Change effect through its four test variants as coroutines that poll effect stages
 * frame by frame and then print the chosen digit and new number. Every variant first waits for the
 * common logo to finish. The attack variants start the wait-for-selection stage, write a result
 * after a delay, end the stage and then wait for the reveal. The defence variants wait through the
 * present, select and display stages; the time-over one ends the selection itself after two
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_Change : EffectTestInvoker
{
	public override string GetEffectName()
	{
		return "Change";
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		while (Effect.Change.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Change.Attack.WaitSelectChangeCard.StartEffect();
		yield return new WaitForSeconds(1f);
		// Random.Range with ints excludes its upper bound, so with digitCount 3 the index is 0, 1
		// or 2 before IntDigitToString converts it. The new number is 0 to 9.
		Effect.Change.Result.SetChangeDigit(Effects.IntDigitToString(Random.Range(0, Effects.CardEffects.digitCount)));
		Effect.Change.Result.SetNewNumber(Random.Range(0, 10).ToString());
		// Both results are written before EndEffect, so they are already in place when
		// DispChangeCard is polled.
		Effect.Change.Attack.WaitSelectChangeCard.EndEffect();
		while (Effect.Change.Attack.WaitSelectChangeCard.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Attack.DispChangeCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("ChangeDigit = " + Effect.Change.Result.GetChangeDigit());
		print("ChangeNumber = " + Effect.Change.Result.GetNewNumber());
	}

	public override IEnumerator<WaitForSeconds> Attack_TimeOver()
	{
		while (Effect.Change.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Change.Attack.WaitSelectChangeCard.StartEffect();
		yield return new WaitForSeconds(2f);
		// On time-over, fixed values replace the random ones, and the wait is two seconds instead
		// of one.
		Effect.Change.Result.SetChangeDigit("00000");
		Effect.Change.Result.SetNewNumber("-1");
		Effect.Change.Attack.WaitSelectChangeCard.EndEffect();
		while (Effect.Change.Attack.WaitSelectChangeCard.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Attack.DispChangeCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("ChangeDigit = " + Effect.Change.Result.GetChangeDigit());
		print("ChangeNumber = " + Effect.Change.Result.GetNewNumber());
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		while (Effect.Change.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Defence.PresentChangeCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Defence.SelectChangeCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Defence.DispChangeCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("ChangeDigit = " + Effect.Change.Result.GetChangeDigit());
		print("ChangeNumber = " + Effect.Change.Result.GetNewNumber());
	}

	public override IEnumerator<WaitForSeconds> Defence_TimeOver()
	{
		while (Effect.Change.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Defence.PresentChangeCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		// Selection is started here and ended after two seconds rather than waited through, and
		// this method writes no result.
		Effect.Change.Defence.SelectChangeCard.StartEffect();
		yield return new WaitForSeconds(2f);
		Effect.Change.Defence.SelectChangeCard.EndEffect();
		while (Effect.Change.Defence.SelectChangeCard.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Change.Defence.DispChangeCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("ChangeDigit = " + Effect.Change.Result.GetChangeDigit());
		print("ChangeNumber = " + Effect.Change.Result.GetNewNumber());
	}
}
