/*
 * Plays the Shuffle effect's four test variants as coroutines and prints the resulting numbers.
 * Each variant waits for the common logo first. The attack variants start the waiting-for-shuffle
 * stage, write new numbers after a delay, end that stage and wait for the shuffled cards to be
 * shown. The defence variants wait through the present, shuffle and display stages; on time-over
 * they start the shuffle stage and end it themselves after two seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectTest_Shuffle : EffectTestInvoker
{
	public override string GetEffectName()
	{
		return "Shuffle";
	}

	public override IEnumerator<WaitForSeconds> Attack_Nomal()
	{
		while (Effect.Shuffle.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Shuffle.Attack.WaitShuffleCards.StartEffect();
		yield return new WaitForSeconds(1f);
		string newNumbers = string.Empty;
		// One random digit from 0 to 9 is appended per card, so with digitCount 3 a result such as
		// "507" is built. A digitCount of 0 leaves the string empty.
		for (int i = 0; i < Effects.CardEffects.digitCount; i++)
		{
			newNumbers += Random.Range(0, 10).ToString();
		}
		Effect.Shuffle.Result.SetNewNumbers(newNumbers);
		Effect.Shuffle.Attack.WaitShuffleCards.EndEffect();
		while (Effect.Shuffle.Attack.WaitShuffleCards.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Attack.DispShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("NewNumbers = " + Effect.Shuffle.Result.GetNewNumbers());
	}

	public override IEnumerator<WaitForSeconds> Attack_TimeOver()
	{
		while (Effect.Shuffle.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		Effect.Shuffle.Attack.WaitShuffleCards.StartEffect();
		yield return new WaitForSeconds(2f);
		// On time-over, the enemy's current numbers are passed back unchanged as the new numbers.
		Effect.Shuffle.Result.SetNewNumbers(Effect.Card.GetEnemyNumbers());
		Effect.Shuffle.Attack.WaitShuffleCards.EndEffect();
		while (Effect.Shuffle.Attack.WaitShuffleCards.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Attack.DispShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("NewNumbers = " + Effect.Shuffle.Result.GetNewNumbers());
	}

	public override IEnumerator<WaitForSeconds> Defence_Nomal()
	{
		while (Effect.Shuffle.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Defence.PresentShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Defence.ShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Defence.DispShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("NewNumbers = " + Effect.Shuffle.Result.GetNewNumbers());
	}

	public override IEnumerator<WaitForSeconds> Defence_TimeOver()
	{
		while (Effect.Shuffle.Common.DispLogo.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Defence.PresentShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		// The shuffle stage is started and ended after two seconds instead of being waited
		// through.
		Effect.Shuffle.Defence.ShuffleCards.StartEffect();
		yield return new WaitForSeconds(2f);
		Effect.Shuffle.Defence.ShuffleCards.EndEffect();
		while (Effect.Shuffle.Defence.ShuffleCards.isRunning)
		{
			yield return new WaitForSeconds(0f);
		}
		while (Effect.Shuffle.Defence.DispShuffleCards.Running())
		{
			yield return new WaitForSeconds(0f);
		}
		print("NewNumbers = " + Effect.Shuffle.Result.GetNewNumbers());
	}
}
