/*
 * Groups the two defence-side target effects: waiting for the selection and showing the result.
 */
using UnityEngine;

public class Target_Defence : MonoBehaviour {
	public Target_Defence_WaitSelectTargetNumber WaitSelectTargetNumber;
	public Target_Defence_DispTargetResult DispTargetResult;
}
