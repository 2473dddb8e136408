/*
 * Holds the object's world rotation at its Awake value by resetting it after each Update.
 */
using UnityEngine;

public class Card_Object_BillBord : MonoBehaviour {
	private Vector3 defaultAngle;
	// Use this for initialization
	void Awake() {
		defaultAngle = transform.eulerAngles;
	}
	
	void LateUpdate () {
		transform.eulerAngles = defaultAngle;
	}
}
