/*
 * Inspector slots for the two battle-start camera effects, which stop each other.
 */
using UnityEngine;

/// <summary>
/// 銃を構える場面でのエフェクトです。
/// </summary>
public class BattleStart_Effects : MonoBehaviour
{
	public BattleStart_CameraRotate CameraRotate;
	public BattleStart_LightingAndCamerawork LightingAndCamerawork;
}
