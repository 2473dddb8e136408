/*
 * Groups the attack-side Target effect's three stages for inspector wiring.
 */
using UnityEngine;

public class Target_Attack : MonoBehaviour {
	public Target_Attack_PresentTargetNumber PresentTargetNumber;
	public Target_Attack_SelectTargetNumber SelectTargetNumber;
	public Target_Attack_DispTargetResult DispTargetResult;
}
