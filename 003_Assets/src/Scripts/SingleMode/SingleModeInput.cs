/*
 * Draws the number keypad and builds the current guess in input_num, where 10 marks an empty slot
 * and input_index is the cursor. Digit buttons fill slots left to right and refuse a digit already
 * in the guess. Delete clears backwards, and decide sets is_input_decision for one pass only, and
 * only when the last slot is filled. SingleModeGUI reads input_num and is_input_decision after
 * guiUpdate and calls ResetInputNumber when a new turn starts.
 */
using UnityEngine;

public class SingleModeInput : MonoBehaviour {
	private float scale_h  = (float)Screen.width / 640.0f;
	private float scale_v  = (float)Screen.height / 960.0f;

	private Rect myRect(float left, float top, float width, float height) {
		// Positions are relative to inputPosInfo.origin, so the whole keypad moves with that one
		// point.
		Rect tmp = new Rect((inputPosInfo.origin.x + left) * this.scale_h, (inputPosInfo.origin.y + top) * this.scale_v, width * this.scale_h, height * this.scale_v);
		return tmp;
	}

	private SingleModeGUI main;

	public GUISkin gSkin;

	// ナンバーコール入力用ボタン
	public SingleModeInputStruct inputPosInfo;
	public int input_index;
	public int[] input_num = new int[5];
	public bool is_input_decision;

	public void SetSingleModeGUIComponent(SingleModeGUI singleModeGUI) {
		main = singleModeGUI;
	}

	void Awake() {
		// Gives textures to every custom style except the last two; the buttons find their styles
		// by name ("btn_0" and so on) through the skin that guiUpdate sets.
		for ( int i = 0; i < gSkin.customStyles.Length - 2; i++ ) {
			gSkin.customStyles[i].normal.background = LangManager.GetTexture(string.Format("Single_Game_CallNumber{0}", i.ToString()), LangManager.TextureKind.Normal);
			gSkin.customStyles[i].active.background = LangManager.GetTexture(string.Format("Single_Game_CallNumber{0}", i.ToString()), LangManager.TextureKind.Active);
		}

		input_index = 0;
	}

	public void Init() {
		ResetInputNumber();
	}

	/// <summary>
	/// Returns the digit pressed on this pass or -1; when several report a click, the later test
	/// wins.
	/// </summary>
	public int getInputButton() {
		int rtn_val = -1;

		if (GUI.Button( myRect(inputPosInfo.btn_1_pos.x, inputPosInfo.btn_1_pos.y, 180.0f, 81.0f), string.Empty, "btn_1")) {
			rtn_val = 1;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_2_pos.x, inputPosInfo.btn_2_pos.y, 180.0f, 81.0f), string.Empty, "btn_2")) {
			rtn_val = 2;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_3_pos.x, inputPosInfo.btn_3_pos.y, 180.0f, 81.0f), string.Empty, "btn_3")) {
			rtn_val = 3;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_4_pos.x, inputPosInfo.btn_4_pos.y, 180.0f, 81.0f), string.Empty, "btn_4")) {
			rtn_val = 4;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_5_pos.x, inputPosInfo.btn_5_pos.y, 180.0f, 81.0f), string.Empty, "btn_5")) {
			rtn_val = 5;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_6_pos.x, inputPosInfo.btn_6_pos.y, 180.0f, 81.0f), string.Empty, "btn_6")) {
			rtn_val = 6;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_7_pos.x, inputPosInfo.btn_7_pos.y, 180.0f, 81.0f), string.Empty, "btn_7")) {
			rtn_val = 7;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_8_pos.x, inputPosInfo.btn_8_pos.y, 180.0f, 81.0f), string.Empty, "btn_8")) {
			rtn_val = 8;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_9_pos.x, inputPosInfo.btn_9_pos.y, 180.0f, 81.0f), string.Empty, "btn_9")) {
			rtn_val = 9;
		}
		if (GUI.Button( myRect(inputPosInfo.btn_0_pos.x, inputPosInfo.btn_0_pos.y, 180.0f, 81.0f), string.Empty, "btn_0")) {
			rtn_val = 0;
		}
		// A digit already in the guess is ignored. With card_num 3: 4 gives [4,10,10] at index 1,
		// 7 gives [4,7,10] at index 2, and 2 fills the last slot, where the cursor stays clamped
		// at 2.
		if (rtn_val != -1) {
			bool is_set = true;
			for (int i = 0; i < main.card_num; i++) {
				if (rtn_val == input_num[i]) {
					is_set = false;
				}
			}
			if (is_set) {
				// On the last slot, a digit is written only if that slot is empty, so a full guess
				// must be deleted before it can change.
				if (input_index != main.card_num -1 || input_num[input_index] == 10) {
					input_num[input_index] = rtn_val;
					input_index++;
				}
				if (input_index >= main.card_num -1) {
					input_index = (main.card_num -1);
				}
			}
		}
		return rtn_val;
	}

	// 入力パネルの描画と入力処理
	public void guiUpdate()
	{
		// GUI SKIN
		if (gSkin) {
			GUI.skin = gSkin;
		} else {
			Debug.Log("SingleModeInput: GUI Skin object missing!");
		}

		GUI.DrawTexture(myRect(0.0f, 0.0f, 613.0f, 345.0f), inputPosInfo.bg);


		int num = getInputButton();
		if (LangManager.DrawButton(LangMsg.refusal_del , myRect(inputPosInfo.btn_del_pos.x, inputPosInfo.btn_del_pos.y, 180.0f, 81.0f))) {
			// From [4,7,2] at index 2, delete clears the last slot in place to give [4,7,10]; the
			// next delete moves back to index 1 and gives [4,10,10].
			if (input_index == main.card_num - 1 && input_num[input_index] != 10) {
				input_num[input_index] = 10;
			} else {
				input_index--;
				if (input_index < 0) {
					input_index = 0;
				}
				input_num[input_index] = 10;
			}
		}

		// Cleared on every pass, so the flag is true only on the pass where decide was pressed.
		is_input_decision = false;
		if (LangManager.DrawButton(LangMsg.refusal_dec, myRect(inputPosInfo.btn_dec_pos.x, inputPosInfo.btn_dec_pos.y, 180.0f, 81.0f))) {
			if (input_index == main.card_num - 1 && input_num[input_index] != 10) {
				is_input_decision = true;
			}
		}
	}

	// ターンの始めに実行
	public void ResetInputNumber() {
		// Only the first card_num slots are cleared; it needs main, so it must run after
		// SetSingleModeGUIComponent.
		input_index = 0;
		for (int i = 0; i < main.card_num; i++) {
			input_num[i] = 10;
		}
	}
}
