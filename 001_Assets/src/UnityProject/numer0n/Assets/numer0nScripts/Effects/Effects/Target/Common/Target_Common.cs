/*
 * Holds the Target effect's shared logo stage for inspector wiring.
 */
using UnityEngine;

public class Target_Common : MonoBehaviour {
	public Target_Common_DispLogo DispLogo;
}
