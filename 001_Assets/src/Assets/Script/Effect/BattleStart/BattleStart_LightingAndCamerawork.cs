/*
 * Runs the intro camera sequence. StartEffect stops the camera rotation and narrows the field of
 * view. When the skip flag is set, the coroutine jumps straight to the final camera spot.
 * Otherwise it plays the sound and flashing lights during a first camera move, fades out near the
 * end of that move, and retints the floor lights. It then moves again while fading back in, and
 * finally switches to the trimmed studio with the non-battle objects hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 銃を構えた後に、引き金を引く前にまでの照明とカメラワークです。
/// </summary>
public class BattleStart_LightingAndCamerawork : EffectBehavior
{
	public Renderer FullStudio;
	public Renderer TrimStudio;
	public List<Renderer> notBattleObjects;
	
	public float moveTime1;
	public float fadeOutTime;
	public float fadeInTime;
	public float moveTime2;
	
	public Transform moveStartPosition1;
	public Transform moveEndPosition1;

	public Transform moveStartPosition2;
	public Transform moveEndPosition2;

	public Light_Fake floorLight1;
	public Light_Fake floorLight2;
	public BattleStart_FlashLight flashLight;
	
	
	
	
	public override void StartEffect(){
		Effect.BattleStart.CameraRotate.StopEffect();
		Effects.CameraEffects.mainCamera.fieldOfView = 60;
		Effects.CameraEffects.mainCamera.near = 0.01f;
		BaseStartEffect();
	}
	
	protected override void InternalStopEffect()
	{
		// Stops the move and both fades, then starts the fade-in with a duration of 0.
		Effects.CameraEffects.move.StopTranslate();
		Effects.CameraEffects.fadeIn.StopEffect();
		Effects.CameraEffects.fadeOut.StopEffect();
		Effects.CameraEffects.fadeIn.StartEffect(0);
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		if(Effect.SkipBattleStartEffect){
			Effects.CameraEffects.move.StartTranslate(moveEndPosition2, moveEndPosition2, 0);
		}
		else{
			Effects.CardEffects.EffectStart();
			
			FullStudio.enabled = true;
			TrimStudio.enabled = false;
			
			// The fade-out starts this far into the first move so that both end together: with
			// moveTime1 3 and fadeOutTime 1, it starts at 2.
			float fadeOutStartTime = moveTime1-fadeOutTime;
			
			Effects.SoundEffects.BattleStart.Play();
			Effects.CameraEffects.move.StartTranslate(moveStartPosition1, moveEndPosition1, moveTime1);
			flashLight.StartEffect(0.4f);
			foreach(var nowRenderer in notBattleObjects){
				nowRenderer.enabled = true;
			}
			
			while(Effects.CameraEffects.move.isRunning){
				// The isRunning check keeps the fade-out from being restarted on every frame once
				// the threshold is passed.
				if(!Effects.CameraEffects.fadeOut.isRunning && Effects.CameraEffects.move.nowTime >= fadeOutStartTime)
				{
					Effects.CameraEffects.fadeOut.StartEffect(fadeOutTime);
				}
				
				yield return new WaitForSeconds(0);
			}
			
			while(Effects.CameraEffects.fadeOut.isRunning)
			{
				yield return new WaitForSeconds(0);
			}
			
			flashLight.EndEffect();
			// The floor lights snap to blue at alpha 0.5, then tween to white at alpha 0.01 over
			// the second move.
			floorLight1.SetColor(Color.blue, 0);
			floorLight1.SetAlpha(0.5f, 0);
			floorLight2.SetColor(Color.blue, 0);
			floorLight2.SetAlpha(0.5f, 0);
			
			floorLight1.SetColor(Color.white, moveTime2);
			floorLight1.SetAlpha(0.01f, moveTime2);
			floorLight2.SetColor(Color.white, moveTime2);
			floorLight2.SetAlpha(0.01f, moveTime2);
			
			Effects.CameraEffects.move.StartTranslate(moveStartPosition2, moveEndPosition2, moveTime2);
			yield return new WaitForSeconds(0);
			Effects.CameraEffects.fadeIn.StartEffect(fadeInTime);
			
			while(Effects.CameraEffects.move.isRunning){
				yield return new WaitForSeconds(0);
			}
			
			while(Effects.CameraEffects.fadeIn.isRunning){
				yield return new WaitForSeconds(0);
			}
			
			TrimStudio.enabled = true;
			FullStudio.enabled = false;
			foreach(var nowRenderer in notBattleObjects){
				nowRenderer.enabled = false;
			}
			Effects.CardEffects.EffectEnd();
		}
	}
}
