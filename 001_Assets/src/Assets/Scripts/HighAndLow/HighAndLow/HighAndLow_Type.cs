/*
 * Holds references to the common, attack, defence and result High and Low components.
 */
using UnityEngine;

public class HighAndLow_Type : MonoBehaviour {

	public HighAndLow_Common Common;		//共通演出
	public HighAndLow_Attack Attack;		//攻撃演出
	public HighAndLow_Defence Defence;	//防御演出
	public HighAndLow_Result Result;		//結果

}
