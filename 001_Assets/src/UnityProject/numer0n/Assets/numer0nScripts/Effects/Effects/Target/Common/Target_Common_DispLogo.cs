/*
 * Plays the Target item logo. After a sound, the back panel fades up to half gray while the title
 * grows from a third of its size to full size. The title then flashes white and holds for 0.3 s,
 * and finally grows to triple size while both fade out. The coroutine relies on Start having built
 * both textures.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Targetのロゴを表示するクラスです。
/// </summary>
public class Target_Common_DispLogo : ItemLogo_Behavior {
	BaseGUITexture backGUITexture;
	BaseGUITexture baseTitleGUITexture;
	
	void Start() {
		backGUITexture = CreateNewBackTexture();
		baseTitleGUITexture = CreateNewTitleTexture();
	}
	
	public override void StartEffect() {
		Effects.SoundEffects.Target.Play();
		BaseStartEffect();
	}
	
	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine() {
		TextureEnable( true );
		
		float time = 0.2f;
		backGUITexture.colorInTime.StartProgress( new Color(0f, 0f, 0f, 0f), new Color(0.5f, 0.5f, 0.5f, 0.5f), time );
		baseTitleGUITexture.StartScaling( 0.33f, 1.0f, time );
		baseTitleGUITexture.colorInTime.StartProgress( new Color(0f, 0f, 0f, 0f), new Color(0.5f, 0.5f, 0.5f, 0.5f), time );
		
		// Only the two color tweens are polled to decide when the intro ends.
		while ( backGUITexture.colorInTime.isRunning || baseTitleGUITexture.colorInTime.isRunning ) {
			yield return new WaitForSeconds(0);
		}
		
		// 点滅させる
		time = 0.05f;
		baseTitleGUITexture.StartFlash(new Color(1f, 1f, 1f, 1f), time);
		while ( baseTitleGUITexture.flashInTime.isRunning) {
			yield return new WaitForSeconds(0);
		}
		
		// waitInTime comes from ItemLogo_Behavior; polling it gives a 0.3 s hold between the flash
		// and the fade-out.
		time = 0.3f;
		waitInTime.StartProgress( time );
		while ( waitInTime.isRunning) {
			yield return new WaitForSeconds(0);
		}
		
		time = 0.5f;
		backGUITexture.StartColorTo(new Color(0f, 0f, 0f, 0f), time );
		baseTitleGUITexture.StartScaling( 1f, 3f, time );
		baseTitleGUITexture.StartColorTo(new Color(0f, 0f, 0f, 0f), time );
		
		while ( backGUITexture.colorInTime.isRunning || baseTitleGUITexture.colorInTime.isRunning ) {
			yield return new WaitForSeconds(0);
		}
	}
}
