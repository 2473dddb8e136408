/*
 * Shows the victory image. On Awake it loads the texture, sizes it to the screen and builds two
 * gray alpha trackers. When the effect runs, the win sound plays and the image fades from 0 to 0.5
 * alpha and back, with each tracker's current color copied into the GUITexture every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 勝ちのエフェクト表示を行うクラスです
/// </summary>
public class BattleEnd_DispWin : EffectBehavior
{
	public string texturePath;
	public GUITexture winTexture;
	
	private AlphaInTime fadeInInTime;
	private AlphaInTime fadeOutInTime;
	
	void Awake()
	{
		winTexture.texture = (Texture2D)Resources.Load(texturePath);
		Rect newRect = new Rect();
		newRect.width = Screen.width; newRect.height = winTexture.texture.height * ((float)Screen.width / winTexture.texture.width);
		// Centers the image. Screen.width / 2 is integer division, so an odd width such as 1025
		// gives x = 512 - 512.5 = -0.5.
		newRect.x = Screen.width / 2 - newRect.width / 2; newRect.y = Screen.height / 2 - newRect.height / 2;
		winTexture.pixelInset = newRect;
		
		fadeInInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		fadeInInTime.startColor = Color.gray;
		fadeInInTime.startAlpha = 0f;
		fadeInInTime.endAlpha = 0.5f;
		
		fadeOutInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		fadeOutInTime.startColor = Color.gray;
		fadeOutInTime.startAlpha = 0.5f;
		fadeOutInTime.endAlpha = 0f;
	}
	
	public override void StartEffect()
	{
		BaseStartEffect();
	}
	
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine()
	{
		Effects.SoundEffects.Win.Play();
		
		fadeInInTime.StartProgress(1);
		while(fadeInInTime.isRunning){
			winTexture.color = fadeInInTime.nowColor;
			yield return new WaitForSeconds(0);
		}
		
		fadeOutInTime.StartProgress(1);
		while(fadeOutInTime.isRunning){
			winTexture.color = fadeOutInTime.nowColor;
			yield return new WaitForSeconds(0);
		}
		
	}
}
