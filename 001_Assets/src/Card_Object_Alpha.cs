/*
 * Tweens the _Alpha property shared by two renderers. ToAlpha starts a ValueInTime from target1's
 * current alpha toward the new value, and Update copies the tween's value into both materials on
 * each frame while it runs.
 */
using UnityEngine;

public class Card_Object_Alpha : MonoBehaviour {
	public Renderer target1;
	public Renderer target2;

	private ValueInTime alphaInTime;

	public bool isRunning { get { return alphaInTime.isRunning; } }
	public bool isCompleted { get { return alphaInTime.isCompleted; } }

	void Awake() {
		alphaInTime = ProgressOfTime.Instantiate<ValueInTime> (transform);
	}

	void Update() {
		if (alphaInTime.isRunning) {
			target1.material.SetFloat("_Alpha",alphaInTime.nowValue);
			target2.material.SetFloat("_Alpha",alphaInTime.nowValue);
		}
	}

	public void Stop() {
		alphaInTime.Stop ();
	}

	/// <summary>
	/// Values above 1 are clamped to 1, but values below 0 pass through.
	/// </summary>
	public void ToAlpha(float newAlpha, float time) {
		if(newAlpha>1) {
			newAlpha = 1;
		}
		alphaInTime.startValue = target1.material.GetFloat("_Alpha");
		alphaInTime.endValue = newAlpha;
		alphaInTime.totalTime = time;
		alphaInTime.StartProgress ();
		// A time of 0 writes the final alpha directly, so the change shows at once.
		if(time == 0) {
			target1.material.SetFloat("_Alpha",newAlpha);
			target2.material.SetFloat("_Alpha",newAlpha);
		}
	}
}
