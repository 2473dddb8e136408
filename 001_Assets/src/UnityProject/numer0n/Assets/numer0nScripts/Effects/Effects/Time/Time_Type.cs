/*
 * Groups the time item's effects, reached through Effect.Time, which StaticEffectsSetting.Awake
 * sets.
 */
using UnityEngine;

public class Time_Type : MonoBehaviour {
	public Time_Common Common;
}
