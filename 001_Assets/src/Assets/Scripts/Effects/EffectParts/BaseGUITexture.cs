/*
 * Animates this object's GUITexture by copying values from tween components it creates on Awake: a
 * RectInTime for position and size, a ColorInTime for color, and ValueInTime timers that sequence
 * the flash and time the shock. SetTexture must run first, since it sets the base rect and
 * vertical anchor used for scaling.
 */
using UnityEngine;

public class BaseGUITexture : MonoBehaviour
{
	GUITexture myGUITexture;
	public RectInTime rectInTime;
	public ColorInTime colorInTime;
	public ValueInTime flashInTime;
	public ValueInTime flashHalfInTime;
	public ValueInTime shockInTime;

	public Rect baseRect;
	private float defaultY; 

	void Awake()
	{
		myGUITexture = guiTexture;
		rectInTime = ProgressOfTime.Instantiate<RectInTime>(transform);
		colorInTime = ProgressOfTime.Instantiate<ColorInTime>(transform);
		flashInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		flashHalfInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		shockInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
	}
	void Update()
	{
		// Tweens update in LateUpdate, so each Update copies the previous frame's value; they
		// report running for two frames after reaching the end, so the final value is still
		// copied.
		if (rectInTime.isRunning)
			myGUITexture.pixelInset = rectInTime.nowRect;

		if (colorInTime.isRunning)
			myGUITexture.color = colorInTime.nowColor;

		if (flashInTime.isRunning)
			FlashUpdate();
	}
	

	public void SetTexture(Texture2D texture, Rect pixelInset, float defaultY)
	{
		myGUITexture.texture = texture;
		myGUITexture.pixelInset = pixelInset;

		rectInTime.startRect = pixelInset;
		rectInTime.endRect = pixelInset;
		baseRect = pixelInset;

		colorInTime.startColor = myGUITexture.color;
		colorInTime.endColor = myGUITexture.color;

		this.defaultY = defaultY;
	}

	public Rect GetScale(float scale)
	{
		Rect r = baseRect;
			r.width *= scale;
			r.height *= scale;
			// Centers horizontally and puts the center at defaultY percent of the screen height:
			// base 100x50 at scale 2 on 800x600 with defaultY 50 gives 200x100 at (300, 250).
			r.x = Screen.width/2 - r.width/2;
			r.y = Screen.height/100f*defaultY - r.height/2;

		return r;
	}
	public void StartScaling(float startScale, float endScale, float time)
	{
		rectInTime.startRect = GetScale(startScale);
		rectInTime.endRect = GetScale(endScale);

		rectInTime.StartProgress(time);
	}
	public void StartMoveAs(float moveX, float moveY, float time)
	{
		Rect r = myGUITexture.pixelInset;
			// Offsets are in percent of the screen; on an 800-wide screen moveX 10 moves 80
			// pixels.
			r.x += Screen.width/100f*moveX;
			r.y += Screen.height/100f*moveY;

		rectInTime.startRect = myGUITexture.pixelInset;
		rectInTime.endRect = r;

		rectInTime.StartProgress(time);
	}
	public void StartMoveTo(float moveX, float moveY, float time)
	{

		Rect r = myGUITexture.pixelInset;
			// moveX and moveY give where the center ends up, in percent of the screen.
			r.x = Screen.width/100f*moveX - myGUITexture.pixelInset.width/2;
			r.y = Screen.height/100f*moveY - myGUITexture.pixelInset.height/2;

		rectInTime.startRect = myGUITexture.pixelInset;
		rectInTime.endRect = r;

		rectInTime.StartProgress(time);
	}
	public void StartColorTo(Color endColor, float time)
	{
		colorInTime.startColor = myGUITexture.color;
		colorInTime.endColor = endColor;

		colorInTime.StartProgress(time);
	}

	public void StartFlash(Color flashColor, float flashTime)
	{
		colorInTime.startColor = myGUITexture.color;
		colorInTime.endColor = new Color(1,1,1,1);
		colorInTime.StartProgress(flashTime/2);
		flashInTime.StartProgress(flashTime);
		flashHalfInTime.StartProgress(flashTime/2);
	}
	void FlashUpdate()
	{
		// Halfway through the flash, fades from the current color toward (0.5, 0.5, 0.5, 0.5) over
		// the remaining half, reusing totalTime from StartFlash; stopping the half timer clears
		// isCompleted, so this runs once.
		if(flashHalfInTime.isCompleted)
		{
			colorInTime.startColor = myGUITexture.color;
			colorInTime.endColor = new Color(0.5f,0.5f,0.5f,0.5f);
			colorInTime.StartProgress();
			flashHalfInTime.Stop();
		}
	}

	public void StartShock(float shockSize, float shockStartAlpha, float shockTime)
	{
		colorInTime.startColor = new Color(0.5f,0.5f,0.5f,shockStartAlpha);
		colorInTime.endColor = new Color(0.5f,0.5f,0.5f,0f);

		colorInTime.StartProgress(shockTime);
		StartScaling(1,shockSize,shockTime);
		shockInTime.StartProgress(shockTime);
	}
}
