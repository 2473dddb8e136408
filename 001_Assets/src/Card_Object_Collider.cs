/*
 * Holds a Card_Object reference so code that reaches this component can find the card.
 */
using UnityEngine;

public class Card_Object_Collider : MonoBehaviour {

	public Card_Object card;
}
