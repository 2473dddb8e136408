/*
 * Inspector slots for the defence-side change effects: presenting the cards, selecting one and
 * showing the changed card.
 */
using UnityEngine;

/// <summary>
/// 累積時のチェンジのエフェクトです
/// </summary>
public class Change_Defence : MonoBehaviour
{
	public Change_Defence_PresentChangeCards PresentChangeCards;
	public Change_Defence_SelectChangeCard SelectChangeCard;
	public Change_Defence_DispChangeCard DispChangeCard;
}
