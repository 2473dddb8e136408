/*
 * Holds the logo display effect used when the cards are shuffled.
 */
using UnityEngine;

public class Shuffle_Common : MonoBehaviour {

	public Shuffle_Common_DispLogo DispLogo;		//ロゴ表示

}
