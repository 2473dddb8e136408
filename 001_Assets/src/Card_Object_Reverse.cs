/*
 * Flips a target around its local Y axis by tweening the angle and writing it in Update. Open
 * turns from 0 to 180 and Close continues from 180 to 360, so the card keeps turning in one
 * direction. Rotate adds whole turns from the current angle.
 */
using UnityEngine;

public class Card_Object_Reverse : MonoBehaviour {
	public GameObject target;
	private ValueInTime reverseInTime;

	private float closeAngle;
	private float openAngle;

	public bool isRunning { get { return reverseInTime.isRunning; } }
	public bool isCompleted { get { return reverseInTime.isCompleted; } }

	void Awake() {
		reverseInTime = ProgressOfTime.Instantiate<ValueInTime> (transform);
		reverseInTime.transform.parent = transform;
		closeAngle = 0;
		openAngle = 180;
	}

	void Update() {
		if (reverseInTime.isRunning) {
			Vector3 newAngle = target.transform.localEulerAngles;
			newAngle.y = reverseInTime.nowValue;
			target.transform.localEulerAngles = newAngle;
		}
	}

	public void Stop() {
		reverseInTime.Stop ();
	}

	public void Open(float time) {
		reverseInTime.totalTime = time;
		reverseInTime.startValue = closeAngle;
		reverseInTime.endValue = openAngle;
		reverseInTime.StartProgress ();
	}

	public void Close(float time) {
		reverseInTime.totalTime = time;
		reverseInTime.startValue = openAngle;
		reverseInTime.endValue = openAngle + 180;
		reverseInTime.StartProgress ();
	}

	public void Rotate(int count, float time) {
		float nowAngle = target.transform.localEulerAngles.y;
		// The duration scales with count, so count 2 with time 0.5 spins 720 degrees over 1
		// second.
		reverseInTime.totalTime = time * count;
		reverseInTime.startValue = nowAngle;
		reverseInTime.endValue = nowAngle + 360*count;
		reverseInTime.StartProgress ();
	}
}
