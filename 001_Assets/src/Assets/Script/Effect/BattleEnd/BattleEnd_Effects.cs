/*
 * Inspector slots for the three battle-end effects: the Numer0n logo, win and lose.
 */
using UnityEngine;

/// <summary>
/// 戦闘終了時のエフェクトです。
/// </summary>
public class BattleEnd_Effects : MonoBehaviour
{
	public BattleEnd_DispNumeron DispNumeronLogo;
	public BattleEnd_DispWin DispWinLogo;
	public BattleEnd_DispLose DispLoseLogo;
}
