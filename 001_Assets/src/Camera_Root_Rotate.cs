/*
 * Turns this object around its Y axis in repeating laps driven by a timer started with
 * rotateSpeed, and keeps the main camera aimed at cameraLookAtPoint. StartRotate and StopRotate
 * only decide whether a frame applies the rotation, and the timer keeps going while stopped.
 */
using UnityEngine;
using System.Collections;

public class Camera_Root_Rotate : MonoBehaviour {
	public float rotateSpeed;
	public float defaultAngle;
	public GameObject cameraLookAtPoint;

	private bool isRunning { get; set; }

	public void StartRotate() {
		isRunning = true;
	}

	public void StopRotate() {
		isRunning = false;
	}

	void Awake() {
		transform.localEulerAngles = new Vector3 (0,defaultAngle,0);
	}

	IEnumerator Start() {
		Progress2Value<float> cameraRotation = new Progress2Value<float>(defaultAngle,360);
		Time2Progress rotateTimer = new Time2Progress(rotateSpeed);

		while(true) {
			rotateTimer.StartTime(rotateSpeed);
			while(rotateTimer.isRunning) {
				if(isRunning) {
					transform.localEulerAngles = new Vector3 (0,cameraRotation.GetNowValue(rotateTimer.progress),0);
					Effects.CameraEffects.mainCamera.transform.LookAt(cameraLookAtPoint.transform);
				}
				yield return 0;
			}
			// The first lap starts at defaultAngle, and every later lap runs from 0 to 360.
			cameraRotation.SetStartValue(0f);
		}
	}

}
