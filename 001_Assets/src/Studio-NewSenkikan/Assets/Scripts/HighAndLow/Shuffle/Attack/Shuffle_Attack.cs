/*
 * Holds the two attacking-side shuffle effects: waiting and revealing.
 */
using UnityEngine;

public class Shuffle_Attack : MonoBehaviour {

	public Shuffle_Attack_WaitShuffleCards WaitShuffleCards;		//敵のカードがシャッフルされるのを待つ演出
	public Shuffle_Attack_DispShuffleCards DispShuffleCards;		//敵のカードがシャッフルされた時の演出

}
