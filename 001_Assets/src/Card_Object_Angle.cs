/*
 * Tilts a target around its world X axis by tweening the angle and writing it in Update. ToAngle
 * always takes the shorter way round. defaultAngle is captured from the target in Awake and is
 * where ToDefault returns to.
 */
using UnityEngine;

public class Card_Object_Angle : MonoBehaviour {
	public GameObject target;
	private ValueInTime AngleInTime;

	private float defaultAngle;


	public bool isRunning { get { return AngleInTime.isRunning; } }
	public bool isCompleted { get { return AngleInTime.isCompleted; } }
	
	void Awake() {
		AngleInTime = ProgressOfTime.Instantiate<ValueInTime> (transform);
		SetDefaultAngle (target.transform.eulerAngles.x);
	}

	public void SetDefaultAngle(float dAngle) {
		defaultAngle = dAngle;
	}

	void Update() {
		if (AngleInTime.isRunning) {
			Vector3 newAngle = target.transform.eulerAngles;
			newAngle.x = AngleInTime.nowValue;
			target.transform.eulerAngles = newAngle;
		}
	}

	public void Stop() {
		AngleInTime.Stop ();
	}

	public void ToAngle(float newAngle, float time) {
		AngleInTime.startValue = target.transform.eulerAngles.x;
		AngleInTime.endValue = newAngle;

		// Keeps the sweep within 180 degrees. Going from 350 to 10 gives a raw difference of -340,
		// so endValue becomes 370 and the card turns 20 degrees forward instead of 340 back.
		if(AngleInTime.endValue-AngleInTime.startValue > 180) {
			AngleInTime.endValue -= 360;
		}
		if(AngleInTime.endValue-AngleInTime.startValue < -180) {
			AngleInTime.endValue += 360;
		}

		AngleInTime.totalTime = time;
		AngleInTime.StartProgress ();
	}

	public void ToDefault(float time) {
		ToAngle (defaultAngle, time);
	}
}
