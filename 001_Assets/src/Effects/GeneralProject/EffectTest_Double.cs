/*
 * Exercises the Double effect's four variants as coroutines that wait on each stage in turn and
 * then print the shown digit and number. All of them start by waiting for the common logo. The
 * attack variants start the view-card selection, pick a digit after a delay, end the selection and
 * wait for ShowCard. The defence variants wait through the present, select and view stages, and
 * the time-over variant ends the selection itself after two seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_Double : EffectTestInvoker
{
	public override string GetEffectName()
	{
		return "Double";
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		while (Effect.Double.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Double.Attack.WaitSelectViewCard.StartEffect();
		yield return new WaitForSeconds(1f);
		// The digit goes to Double_InternalResult as an int from 0 to digitCount minus 1. The
		// time-over variant instead writes a string through Effect.Double.Result.
		Double_InternalResult.SetDigit(Random.Range(0, Effects.CardEffects.digitCount));
		Effect.Double.Attack.WaitSelectViewCard.EndEffect();
		while (Effect.Double.Attack.WaitSelectViewCard.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Double.Attack.ShowCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("shownDigit = " + Effect.Double.Result.GetShownDigit());
		print("shownNumber = " + Effect.Double.Result.GetShownNumber());
	}

	public override IEnumerator<WaitForSeconds> Attack_TimeOver()
	{
		while (Effect.Double.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Double.Attack.WaitSelectViewCard.StartEffect();
		yield return new WaitForSeconds(2f);
		// Held in a local so the same value is both stored and printed.
		string shownDigit = "00000";
		Effect.Double.Result.SetShownDigit(shownDigit);
		Effect.Double.Attack.WaitSelectViewCard.EndEffect();
		while (Effect.Double.Attack.WaitSelectViewCard.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Double.Attack.ShowCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("shownDigit = " + shownDigit);
		print("shownNumber = " + Effect.Double.Result.GetShownNumber());
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		while (Effect.Double.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Double.Defence.PresentViewCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Double.Defence.SelectViewCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Double.Defence.ViewCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("ShowDigit = " + Effect.Double.Result.GetShownDigit());
		print("ShowNumber = " + Effect.Double.Result.GetShownNumber());
	}

	public override IEnumerator<WaitForSeconds> Defence_TimeOver()
	{
		while (Effect.Double.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Double.Defence.PresentViewCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		// Selection is started here and ended after two seconds instead of being waited through.
		Effect.Double.Defence.SelectViewCard.StartEffect();
		yield return new WaitForSeconds(2f);
		Effect.Double.Defence.SelectViewCard.EndEffect();
		while (Effect.Double.Defence.ViewCard.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("ShowDigit = " + Effect.Double.Result.GetShownDigit());
		print("ShowNumber = " + Effect.Double.Result.GetShownNumber());
	}
}
