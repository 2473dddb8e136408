/*
 * Groups the target item's common, attack, defence and result components, reached through
 * Effect.Target.
 */
using UnityEngine;

public class Target_Type : MonoBehaviour {
	public Target_Common Common;
	public Target_Attack Attack;
	public Target_Defence Defence;
	public Target_Result Result;
}
