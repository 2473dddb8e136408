/*
 * Inspector slots for the attack-side change effects: the waiting text and the changed-card
 * display.
 */
using UnityEngine;

/// <summary>
/// 攻撃時のチェンジのエフェクトです
/// </summary>
public class Change_Attack : MonoBehaviour
{
	public Change_Attack_WaitSelectChangeCard WaitSelectChangeCard;
	public Change_Attack_DispChangeCard DispChangeCard;
}
