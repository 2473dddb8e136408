/*
 * Switches to the rotating camera shot. StartEffect stops the lighting-and-camerawork effect and
 * resets the camera's local position, angles, field of view and near plane before starting. The
 * coroutine shows the full studio and the non-battle objects and starts the camera root rotating,
 * which InternalStopEffect halts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 銃を構える場面でのカメラの演出です。
/// カメラが中央に向かって回転します。
/// </summary>
public class BattleStart_CameraRotate : EffectBehavior
{
	public Renderer FullStudio;
	public Renderer TrimStudio;
	public List<Renderer> notBattleObjects;
	
	public override void StartEffect(){
		// The two battle-start effects stop each other before starting, since both drive the same
		// main camera.
		Effect.BattleStart.LightingAndCamerawork.StopEffect();
		Effects.CameraEffects.mainCamera.transform.localPosition = Vector3.zero;
		Effects.CameraEffects.mainCamera.transform.localEulerAngles = Vector3.zero;
		Effects.CameraEffects.mainCamera.fieldOfView = 85;
		Effects.CameraEffects.mainCamera.near = 0.3f;
		BaseStartEffect();
	}
	
	protected override void InternalStopEffect()
	{
		Effects.CameraEffects.cameraRoot.StopRotate();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		Effects.CardEffects.EffectStart();
		
		FullStudio.enabled = true;
		TrimStudio.enabled = false;
		foreach(var nowRenderer in notBattleObjects){
			nowRenderer.enabled = true;
		}
		
		Effects.CameraEffects.cameraRoot.StartRotate();
		
		yield return new WaitForSeconds(0);
	}
}
