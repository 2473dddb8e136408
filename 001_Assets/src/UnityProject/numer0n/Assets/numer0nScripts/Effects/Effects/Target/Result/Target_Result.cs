/*
 * String-based access to the target result, for callers that pass numbers as text.
 */
using UnityEngine;

public class Target_Result : MonoBehaviour {
	public string GetTargetNumber() {
		return Target_InternalResult.GetTargetNumber().ToString();
	}
	
	public void SetTargetNumber(string targetNumber) {
		Target_InternalResult.SetTargetNumber(targetNumber);
	}
	
	public string GetHitDigit() {
		// Returns the five-character one-hot form: index 1 with three digits gives "00010", and -1
		// or -2 gives "00000".
		return Effects.IntDigitToString( Target_InternalResult.GetTargetDigit() );
	}
}
