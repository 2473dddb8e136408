/*
 * Shows a texture as a horizontally centred on-screen logo. The logo fades in while sliding into
 * place, stays until the effect ends, then fades out while sliding back. StartEffect loads the
 * texture, sizes it from the client width and computes the start and end rects. Two alpha tweens
 * and two rect tweens created in Awake drive the in and out phases. isStarting is true only while
 * the fade-in runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiscriptionLogo_Effects : EffectBehavior {
	
	public GUITexture discriptionTexture;
	public float fadeInTime;
	public float fadeOutTime;
	private AlphaInTime fadeInAlphaInTime;
	private AlphaInTime fadeOutAlphaInTime;
	private RectInTime fadeInRectInTime;
	private RectInTime fadeOutRectInTime;

	public bool isStarting { get; set; }

	void Awake() {
		fadeInAlphaInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		fadeInAlphaInTime.startColor = Color.gray;
		fadeInAlphaInTime.startAlpha = 0;
		fadeInAlphaInTime.endAlpha = 1;
		// fadeInTime and fadeOutTime are read once here, so later changes to them don't reach the
		// tweens.
		fadeInAlphaInTime.totalTime = fadeInTime;
		fadeOutAlphaInTime = ProgressOfTime.Instantiate<AlphaInTime>(transform);
		fadeOutAlphaInTime.startColor = Color.gray;
		fadeOutAlphaInTime.startAlpha = 1;
		fadeOutAlphaInTime.endAlpha = 0;
		fadeOutAlphaInTime.totalTime = fadeOutTime;

		fadeInRectInTime = ProgressOfTime.Instantiate<RectInTime>(transform);
		fadeInRectInTime.totalTime = fadeInTime;
		fadeOutRectInTime = ProgressOfTime.Instantiate<RectInTime>(transform);
		fadeOutRectInTime.totalTime = fadeOutTime;
	}
	
	public void StartEffect(string texturePath, float logoPosY) {
		Texture2D texture = GetTexture(texturePath);
		discriptionTexture.texture = texture;
		Rect inPos = discriptionTexture.pixelInset;
		// The width scales the texture against a 640-wide layout, so a 320 px texture on a
		// 1280-wide client rect becomes 640 px. The height keeps the aspect ratio.
		inPos.width = texture.width/640.0f*CommonFunc.GetClientRect().width;
		inPos.height = inPos.width/texture.width*texture.height;
		inPos.x = (Screen.width/2.0f)-inPos.width/2.0f;
		// logoPosY is a percentage of screen height. The logo starts at logoPosY minus 5 percent
		// and moves to logoPosY during the fade-in, and the fade-out reverses this.
		inPos.y = Screen.height/100.0f*(logoPosY-5);
		Rect outPos = inPos;
		outPos.y = Screen.height/100.0f*logoPosY;
		discriptionTexture.pixelInset = inPos;
		fadeInRectInTime.startRect = inPos;
		fadeInRectInTime.endRect = outPos;
		fadeOutRectInTime.startRect = outPos;
		fadeOutRectInTime.endRect = inPos;

		BaseStartEffect ();
	}

	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine ()
	{
		isStarting = true;
		discriptionTexture.enabled = true;
		fadeInAlphaInTime.StartProgress();
		fadeInRectInTime.StartProgress ();
		while(fadeInAlphaInTime.isRunning || fadeInRectInTime.isRunning) {
			discriptionTexture.color = fadeInAlphaInTime.nowColor;
			discriptionTexture.pixelInset = fadeInRectInTime.nowRect;
			yield return new WaitForSeconds(0);
		}
		isStarting = false;
		// After fading in, the coroutine idles with no end, so the logo stays shown.
		while(true) {
			yield return new WaitForSeconds(0);
		}
	}

	protected override IEnumerator<WaitForSeconds> InternalEndingCoroutine ()
	{
		fadeOutAlphaInTime.StartProgress();
		fadeOutRectInTime.StartProgress();
		while (fadeOutAlphaInTime.isRunning || fadeOutRectInTime.isRunning)
		{
			discriptionTexture.color = fadeOutAlphaInTime.nowColor;
			discriptionTexture.pixelInset = fadeOutRectInTime.nowRect;
			yield return new WaitForSeconds (0);
		}
		// The logo is hidden only after both fade-out tweens have finished.
		discriptionTexture.enabled=false;
		
	}
}
