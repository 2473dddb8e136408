/*
 * Sets up the shared fade so that alpha runs from 1 down to 0.
 */
using UnityEngine;

public class Camera_FadeIn : Camera_Fade {

	protected override void InternalInitialize ()
	{
		base.InternalInitialize();

		fadeValueInTime.startValue = 1;
		fadeValueInTime.endValue = 0;


	}
	
}
