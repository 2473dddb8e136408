/*
 * Shows the defeat image. On Awake it loads the texture, sizes it to the screen and builds two
 * gray alpha trackers. When the effect runs, the lose sound plays and the image fades in and then
 * out, with each tracker's current color copied into the GUITexture every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 負けのエフェクト表示を行うクラスです
/// </summary>
public class BattleEnd_DispLose : EffectBehavior
{
	public string texturePath;
	public GUITexture loseTexture;
	
	private AlphaInTime fadeInInTime;
	private AlphaInTime fadeOutInTime;
	
	void Awake()
	{
		loseTexture.texture = (Texture2D)Resources.Load(texturePath);
		Rect newRect = new Rect();
		// The width fills the screen and the height keeps the texture's aspect ratio: a 512x256
		// texture on a 1024-wide screen gets a height of 256 * (1024 / 512) = 512.
		newRect.width = Screen.width; newRect.height = loseTexture.texture.height * ((float)Screen.width / loseTexture.texture.width);
		newRect.x = Screen.width / 2 - newRect.width / 2; newRect.y = Screen.height / 2 - newRect.height / 2;
		loseTexture.pixelInset = newRect;
		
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
		Effects.SoundEffects.Lose.Play();
		
		fadeInInTime.StartProgress(1);
		while(fadeInInTime.isRunning){
			loseTexture.color = fadeInInTime.nowColor;
			yield return new WaitForSeconds(0);
		}
		
		fadeOutInTime.StartProgress(1);
		while(fadeOutInTime.isRunning){
			loseTexture.color = fadeOutInTime.nowColor;
			yield return new WaitForSeconds(0);
		}
		
	}
}
