/*
 * Holds the time item's common logo effect, reached through Effect.Time.Common.
 */
using UnityEngine;

public class Time_Common : MonoBehaviour {
	public Time_Common_DispLogo DispLogo;
}
