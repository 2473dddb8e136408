/*
 * Records each scored guess with its eat and bite counts, and draws the records as a list of rows
 * 32 units apart inside the history panel. SingleModeGUI hands itself over through
 * SetSingleModeGUIComponent, calls Init once card_num is known, calls SetInfo after scoring and
 * calls guiUpdate on every OnGUI pass. The scroll offset comes from SingleModeInfoScroll, which
 * Update advances every frame.
 */
using UnityEngine;

public class SingleModeInfo : MonoBehaviour {
	private float scale_h  = (float)Screen.width / 640.0f;
	private float scale_v  = (float)Screen.height / 960.0f;

	private Rect myRect(float left, float top, float width, float height) {
		Rect tmp = new Rect(left * this.scale_h, top * this.scale_v, width * this.scale_h, height * this.scale_v);
		return tmp;
	}

	private SingleModeGUI main;

	// 情報表記用背景
	private Texture2D tex_info_bg;
	private Vector2 tex_info_bg_pos;

	// 成績用数字テクスチャ
	public Texture2D[] tex_num_array = new Texture2D[8];
	public Vector2 info_num_origin;
	public Vector2 info_eat_origin;
	public Vector2 info_bite_origin;

	public SingleModeInfoScroll csSingleModeInfoScroll;

	/**
	 * 成績記録
	 */
	public int current_eat, current_bite;
	/// <summary>
	/// One row per turn, indexed by the turn number before it is incremented, with up to five
	/// digits per row.
	/// </summary>
	public int[,] info_num = new int[99, 5];
	public int[] info_eat = new int[99];
	public int[] info_bite = new int[99];
	
	public void SetInfo(int turn, int[] input_num) {
		for (int i = 0; i < main.card_num; i++) {
			info_num[turn, i] = input_num[i];
		}
		info_eat[turn] = current_eat;
		info_bite[turn] = current_bite;

		// Each new record resets the list origin to 798, the top of the panel.
		info_num_origin.y = 798.0f;
		info_eat_origin.y = 798.0f;
		info_bite_origin.y = 798.0f;
	}

	public void SetSingleModeGUIComponent(SingleModeGUI singleModeGUI) {
		main = singleModeGUI;
	}

	void Awake() {
		// テクスチャロード
		for ( int i = 0; i < tex_num_array.Length; i++ ) {
			tex_num_array[i] = LangManager.GetTexture(string.Format("Single_Game_Info{0}", i.ToString()), LangManager.TextureKind.Normal);
		}

		// 表示座標セット
		tex_info_bg_pos.x = 13.0f;
		tex_info_bg_pos.y = 739.0f;
	}
	
	public void guiUpdate () {
		//---------------------------------------------------------------
		// 情報表記（イート/バイトの記録）
		//---------------------------------------------------------------
		if (main.turn >= 4) {
			// From four rows on, the scroll offset moves the list, clamped between 798 and 926 -
			// turn*32; at turn 6 that range is 734 to 798.
			info_num_origin.y += csSingleModeInfoScroll.scrollVec.y * -1.0f;
			info_eat_origin.y = info_num_origin.y;
			info_bite_origin.y = info_num_origin.y;

			if (info_num_origin.y >= 798.0f) {
				info_num_origin.y = 798.0f;
				info_eat_origin.y = 798.0f;
				info_bite_origin.y = 798.0f;
			}

			if (info_num_origin.y + main.turn * 32 <= 926.0f) {
				info_num_origin.y = 926 -  main.turn * 32;
				info_eat_origin.y = 926 -  main.turn * 32;
				info_bite_origin.y = 926 -  main.turn * 32;
			}
		}

		for (int i = 0; i < main.turn; i++) {
			// スクロールビュー範囲外で描画抑制
			if (info_num_origin.y + i * 32 < 766.0f) {
				continue;
			}
			if (info_num_origin.y + i * 32 > 918.0f) {
				continue;
			}

			for (int j = 0; j < main.card_num; j++) {
				// Digits are 28 units apart but 32 wide, so they overlap slightly.
				GUI.DrawTexture(myRect(info_num_origin.x + j * 28, info_num_origin.y + i * 32, 32.0f, 36.0f), tex_num_array[info_num[i, j]]);
			}

			GUI.DrawTexture(myRect(info_eat_origin.x, info_eat_origin.y + i * 32, 32.0f, 36.0f), tex_num_array[info_eat[i]]);
			GUI.DrawTexture(myRect(info_bite_origin.x, info_bite_origin.y + i * 32, 32.0f, 36.0f), tex_num_array[info_bite[i]]);
		}

		// The panel label is drawn after the rows.
		LangManager.DrawLabel(LangMsg.refusal_info_history, myRect(tex_info_bg_pos.x, tex_info_bg_pos.y, 613.0f, 212.0f));
	}

	public void Init() {
		csSingleModeInfoScroll = GetComponent("SingleModeInfoScroll") as SingleModeInfoScroll;

		// Sets the left edge for 3, 4 or 5 digits; any other card_num leaves the inspector value.
		if ( main.card_num == 3 ) {
			info_num_origin.x = 120.0f;
		}
		if ( main.card_num == 4 ) {
			info_num_origin.x = 106.0f;
		}
		if ( main.card_num == 5 ) {
			info_num_origin.x = 90.0f;
		}
	}

	void Update() {
		// Init must have run before the first Update, because it fetches csSingleModeInfoScroll.
		csSingleModeInfoScroll.calc();
	}
}
