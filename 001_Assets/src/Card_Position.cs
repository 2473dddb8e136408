/*
 * Holds a Card_Object_Angle reference so code that has a card position can reach its angle tween.
 */
using UnityEngine;

public class Card_Position : MonoBehaviour {
	public Card_Object_Angle angle;
}
