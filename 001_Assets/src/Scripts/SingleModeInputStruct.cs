/*
 * Serializable layout data made of public fields: a background texture, an origin, and the
 * positions btn_0_pos to btn_9_pos plus btn_del_pos and btn_dec_pos.
 */
using UnityEngine;

[System.Serializable]
public class SingleModeInputStruct {
	public Texture2D bg;
	public Vector2 origin;

	public Vector2 btn_0_pos;
	public Vector2 btn_1_pos;
	public Vector2 btn_2_pos;
	public Vector2 btn_3_pos;
	public Vector2 btn_4_pos;
	public Vector2 btn_5_pos;
	public Vector2 btn_6_pos;
	public Vector2 btn_7_pos;
	public Vector2 btn_8_pos;
	public Vector2 btn_9_pos;
	public Vector2 btn_del_pos;
	public Vector2 btn_dec_pos;
}
