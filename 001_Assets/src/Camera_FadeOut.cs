/*
 * Sets up the shared fade so that alpha runs from 0 up to 1.
 */
using UnityEngine;

public class Camera_FadeOut : Camera_Fade {

	protected override void InternalInitialize ()
	{
		base.InternalInitialize();

		fadeValueInTime.startValue = 0;
		fadeValueInTime.endValue = 1;
	}
}
