/*
 * Forwards number and frame calls to the shared Effects.CardEffects instance and picks my list or
 * the enemy list, so callers never touch the lists directly. Numbers go to myCards and enemyCards.
 * Frame colours go to frameMyCards and frameEnemyCards, so those frame rows must be created before
 * the frame setters are called. The getters return digits in card order, either joined into one
 * string or as an array.
 */
using UnityEngine;

public class Card_Settings : MonoBehaviour {

	public void SetDigitCount(int newDigit) {
		Effects.CardEffects.SetDigitCount(newDigit);
	}

	public void SetMyNumbers(string[] newNumbers) {
		Effects.CardEffects.SetNumbers (Effects.CardEffects.myCards, newNumbers);
	}

	/// <summary>
	/// The string form needs at least digitCount characters, one digit for each card.
	/// </summary>
	public void SetMyNumbers(string newNumbers) {
		Effects.CardEffects.SetNumbers (Effects.CardEffects.myCards, newNumbers);
	}

	public void SetEnemyNumbers(string[] newNumbers) {
		Effects.CardEffects.SetNumbers (Effects.CardEffects.enemyCards, newNumbers);
	}

	public void SetEnemyNumbers(string newNumbers) {
		Effects.CardEffects.SetNumbers (Effects.CardEffects.enemyCards, newNumbers);
	}

	public string GetMyNumbers() {
		return Effects.CardEffects.GetNumbers (Effects.CardEffects.myCards);
	}

	public string[] GetMyNumbersArray() {
		return Effects.CardEffects.GetNumbersArray (Effects.CardEffects.myCards);
	}

	public string GetEnemyNumbers() {
		return Effects.CardEffects.GetNumbers (Effects.CardEffects.enemyCards);
	}

	public string[] GetEnemyNumbersArray() {
		return Effects.CardEffects.GetNumbersArray (Effects.CardEffects.enemyCards);
	}

	public void SetMyNumberFrames(int[] frameColors) {
		Effects.CardEffects.SetFrames (Effects.CardEffects.frameMyCards, frameColors);
	}

	/// <summary>
	/// With no colours given, every frame card gets colour 1.
	/// </summary>
	public void SetMyNumberFrames() {
		Effects.CardEffects.SetFrames (Effects.CardEffects.frameMyCards);
	}

	public void SetEnemyNumberFrames(int[] frameColors) {
		Effects.CardEffects.SetFrames (Effects.CardEffects.frameEnemyCards, frameColors);
	}
	
	public void SetEnemyNumberFrames() {
		Effects.CardEffects.SetFrames (Effects.CardEffects.frameEnemyCards);
	}
}
