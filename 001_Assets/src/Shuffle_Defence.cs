/*
 * Holds references to the three defence shuffle steps in one place.
 */
using UnityEngine;

public class Shuffle_Defence : MonoBehaviour
{
    public Shuffle_Defence_PresentShuffleCards PresentShuffleCards;
    public Shuffle_Defence_ShuffleCards ShuffleCards;
    public Shuffle_Defence_DispShuffleCards DispShuffleCards;
}
