/*
 * Stores the last High or Low array handed in and returns that same reference.
 */
using UnityEngine;

public class HighAndLow_Result : MonoBehaviour {

	private HighOrLow[] highOrLow;				//結果のハイロー

	public HighOrLow[] GetHighOrLows() {
		return highOrLow;
	}

	public void SetHighOrLow(HighOrLow[] newHighOrLow) {
		highOrLow = newHighOrLow;
	}

}
