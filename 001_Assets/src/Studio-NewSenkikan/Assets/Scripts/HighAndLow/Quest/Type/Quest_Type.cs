/*
 * Groups the EatBite and Common quest effect sets for access.
 */
using UnityEngine;

public class Quest_Type :MonoBehaviour {

	public EatBite_Type EatBite;
	public Common_Type Common;

}
