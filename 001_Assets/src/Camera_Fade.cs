/*
 * Fades a plane by driving its material's _Alpha from a ValueInTime tween, and subclasses choose
 * the direction in InternalInitialize. StartEffect sets the duration, then hands off to
 * BaseStartEffect. When the loop ends, the plane is disabled only if alpha finished at exactly 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Camera_Fade : EffectBehavior {

	public Renderer fadePlane;
	public float fadeTime;

	protected ValueInTime fadeValueInTime;

	void Awake() {
		// The inspector fadeTime is only a default, because StartEffect(float) replaces totalTime
		// on each call.
		fadeValueInTime = ProgressOfTime.Instantiate<ValueInTime>(transform);
		fadeValueInTime.totalTime = fadeTime;
	}

	public virtual void StartEffect(float fadeTime) {
		fadeValueInTime.totalTime = fadeTime;
		BaseStartEffect ();
	}

	protected override void InternalStopEffect ()
	{
		fadeValueInTime.Stop ();
	}

	protected override IEnumerator<WaitForSeconds> InternalMainCoroutine ()
	{
		fadePlane.enabled = true;
		fadeValueInTime.StartProgress();
		while(fadeValueInTime.isRunning) {
			fadePlane.material.SetFloat("_Alpha",fadeValueInTime.nowValue);
			yield return new WaitForSeconds(0);
		}
		// This is an exact comparison, so a fade that ends at 1 leaves the plane drawn.
		if(fadePlane.material.GetFloat("_Alpha")==0){
			fadePlane.enabled = false;
		}
	}
}
