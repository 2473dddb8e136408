/*
 * Runs one single-player round of the digit-guessing game. Start picks a secret of 3, 4 or 5
 * distinct digits according to GlobalValue.gameMode and sets the card layout. OnGUI then draws the
 * clock and turn digits, lets the child SingleModeInput build a guess and the child SingleModeInfo
 * draw the history, and scores each committed guess into eat (right digit in the right place) and
 * bite (right digit in another place). The state moves from kGame to kResultWait, which shows the
 * feedback for two seconds and then clears the input, or to kNumer0n once every digit matches,
 * where a tap leaves the round. Update runs the clock only in kGame, and both giving up and
 * tapping fade out to "LevelChoice".
 */
using UnityEngine;

public class SingleModeGUI : MonoBehaviour {
	/// <summary>
	/// kResultWait returns to kGame by itself; kNumer0n has no way back and only ends the scene.
	/// </summary>
	private enum GameState {
		kGame,		// ゲーム中
		kResultWait,	// フィードバック表示中
		kNumer0n		// 正解表示
	};

	private float scale_h  = (float)Screen.width / 640.0f;
	private float scale_v  = (float)Screen.height / 960.0f;

	private Rect myRect(float left, float top, float width, float height) {
		Rect tmp = new Rect(left * this.scale_h, top * this.scale_v, width * this.scale_h, height * this.scale_v);
		return tmp;
	}

	public SingleModeInput jsSingleModeInput;
	public SingleModeInfo jsSingleModeInfo;

	Numer0nSetting comNmSetting;

	private CameraFade fader;
	private GlobalValue gval;

	public AudioClip se_Answer;
	public AudioClip se_Numer0n;
	public AudioSource gAudio;
	public AudioSource gAudioSE;

	// バックドロップ
	public Texture2D backdrop;

	// 下線
	public int card_num;
	/// <summary>
	/// Slots 0 to 9 hold the digit cards and slot 10 the blank card, which matches the value 10
	/// that SingleModeInput uses for an empty position.
	/// </summary>
	public Texture2D[] card_array = new Texture2D[11];
	public Vector2 card_origin;

	// ギブアップボタン
	public GUIStyle text_giveup_style;
	private Texture2D tex_giveup;
	public Vector2 tex_giveup_pos;

	// 説明ラベル
	public Texture2D tex_description;
	public Vector2 tex_description_pos;

	public GUISkin gSkin;	

	// 経過ターン/時間表記
	public Vector2 tex_turn_time_pos;
	/// <summary>
	/// Two turn digits; only the first five time slots are drawn, as minutes tens, minutes units,
	/// separator, seconds tens and seconds units.
	/// </summary>
	private Texture2D[] tex_turn_degi = new Texture2D[2];
	private Texture2D[] tex_time_degi = new Texture2D[8];
	/// <summary>
	/// Slots 0 to 9 hold digits and slot 10 the separator; the turn counter uses the same digits.
	/// </summary>
	public Texture2D[] tex_time_array = new Texture2D[11];
	public Vector2 tex_turn_pos;
	public Vector2 tex_time_pos;

	// フードバック用
	public Texture2D tex_result_box;
	public Vector2 tex_result_box_pos;
	public Texture2D tex_result_numer0n;
	public Vector2 tex_result_numer0n_pos;
	public Texture2D tex_result_eatbite;
	public Vector2 tex_result_eatbite_pos;
	/// <summary>
	/// Awake fills slots 0 to 6 by name, and slot 7 keeps whatever the inspector assigned; the eat
	/// and bite counts index into this array.
	/// </summary>
	public Texture2D[] tex_result_array = new Texture2D[8];
	public Vector2 tex_result_eat_pos;
	public Vector2 tex_result_bit_pos;

	/**
	 * ゲーム時間/ターン回数
	 */
	public float time;
	/// <summary>
	/// Each pair splits a value into a units digit (…0) and a tens digit (…1).
	/// </summary>
	private int min0, min1, sec0, sec1, msec0, msec1;
	public int turn, turn0, turn1;

	// 正解番号
	public int[] target_numer0n = new int[5];

	// シーン終了フラグ
	private bool scene_end;

	// フィードバックカウント
	private float display_cnt;

	/// <summary>
	/// Starts as kGame in Start and is changed only inside OnGUI.
	/// </summary>
	private GameState state;

	/// <summary>
	/// 起動時処理
	/// </summary>
	void Awake()
	{
		// Numer0nSetting must be on this GameObject, because Start reads its BGM and SE flags.
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;

		// テクスチャロード
		tex_description = LangManager.GetNormalTexture(LangMsg.refusal_description);
		tex_result_box = LangManager.GetNormalTexture(LangMsg.refusal_kekka);
		tex_result_eatbite = LangManager.GetNormalTexture(LangMsg.refusal_kekka_eatbite);
		tex_result_numer0n = LangManager.GetNormalTexture(LangMsg.refusal_kekka_numer0n);
		text_giveup_style.normal.background = LangManager.GetNormalTexture(LangMsg.refusal_give_up);
		text_giveup_style.active.background = LangManager.GetPushTexture(LangMsg.refusal_give_up);
		// The loop stops one short of the end, so slots 0 to 9 are named by index and slot 10 is
		// filled on the next line.
		for ( int i = 0; i < card_array.Length - 1; i++ ) {
			card_array[i] = LangManager.GetTexture(string.Format("Single_Game_Card{0}", i.ToString()), LangManager.TextureKind.Normal);
		}
		card_array[10] = LangManager.GetNormalTexture(LangMsg.refusal_card10);
		for ( int i = 0; i < tex_time_array.Length - 1; i++ ) {
			tex_time_array[i] = LangManager.GetTexture(string.Format("Single_Game_Time{0}", i.ToString()), LangManager.TextureKind.Normal);
		}
		tex_time_array[10] = LangManager.GetNormalTexture(LangMsg.refusal_game_time10);
		for ( int i = 0; i < tex_result_array.Length - 1; i++ ) {
			tex_result_array[i] = LangManager.GetTexture(string.Format("Single_Game_Result{0}", i.ToString()), LangManager.TextureKind.Normal);
		}

		// Both children are handed this component so they can read card_num and turn; it has to
		// happen before Start calls their Init.
		jsSingleModeInput = (SingleModeInput)GetComponentInChildren(typeof(SingleModeInput));
		jsSingleModeInput.SetSingleModeGUIComponent(this);
		jsSingleModeInfo = (SingleModeInfo)GetComponentInChildren(typeof(SingleModeInfo));
		jsSingleModeInfo.SetSingleModeGUIComponent(this);
	}

	/// <summary>
	/// 開始時処理
	/// </summary>
	void Start() {
		gAudio.audio.mute = !comNmSetting.EnableBGM;
		gAudioSE.audio.mute = !comNmSetting.EnableSE;

		fader = GetComponent("CameraFade") as CameraFade;
		fader.init();
		fader.fadeEnd = false;

		////////////////////////////////////
		/// 正解番号をランダムで決定する
		////////////////////////////////////
		// カードの先頭位置を計算
		card_origin.x = 190.0f;
		// Stays -1 when gameMode is not 0, 1 or 2; in that case no secret is chosen and card_num
		// keeps its inspector value.
		int keep = -1;
		int[] D = new int[5];
		// Three-digit mode: keep = 472 splits into 4, 7, 2 and is accepted, keep = 455 repeats a
		// digit and is drawn again, and keep = 57 gives 0, 5, 7, so a leading zero is allowed.
		if (GlobalValue.gameMode == 0) {
			card_origin.x = 130.0f;
			card_num = 3;
			while (true) {
				keep = Random.Range(0, 999);
				D[0] = keep / 100;
				D[1] = (keep / 10) % 10;
				D[2] = keep % 10;
				if (D[0] != D[1] && D[0] != D[2] && D[1] != D[2]) {
					target_numer0n[0] = D[0];
					target_numer0n[1] = D[1];
					target_numer0n[2] = D[2];
					break;
				}
			}
		} else if (GlobalValue.gameMode == 1) {
			card_origin.x = 67.0f;
			card_num = 4;
			while (true) {
				// Same approach with four digits: keep = 3081 gives 3, 0, 8, 1, while 3031 is
				// rejected.
				keep = Random.Range(0, 9999);
				D[0] = keep / 1000;
				D[1] = (keep / 100) % 10;
				D[2] = (keep / 10) % 10;
				D[3] = keep % 10;
				if ((D[0] != D[1]) && (D[0] != D[2]) && (D[0] != D[3] && D[1] != D[2]) && (D[1] != D[3]) && D[2] != D[3]) {
					target_numer0n[0] = D[0];
					target_numer0n[1] = D[1];
					target_numer0n[2] = D[2];
					target_numer0n[3] = D[3];
					break;
				}
			}
		} else if (GlobalValue.gameMode == 2) {
			card_origin.x = 2.0f;
			card_num = 5;
			while (true) {
				// Five digits: keep = 90412 gives 9, 0, 4, 1, 2; all ten pairs must differ before
				// the loop ends.
				keep = Random.Range(0, 99999);
				D[0] = keep / 10000;
				D[1] = (keep / 1000) % 10;
				D[2] = (keep / 100) % 10;
				D[3] = (keep / 10) % 10;
				D[4] = keep % 10;
				if ((D[0] != D[1]) && (D[0] != D[2]) && (D[0] != D[3] && D[0] != D[4]) && (D[1] != D[2]) && (D[1] != D[3]) && D[1] != D[4]
				    && (D[2] != D[3]) && (D[2] != D[4]) && D[4] != D[3]) {
					target_numer0n[0] = D[0];
					target_numer0n[1] = D[1];
					target_numer0n[2] = D[2];
					target_numer0n[3] = D[3];
					target_numer0n[4] = D[4];
					break;
				}
			}
		}
		Debug.Log(string.Format("target_numer0n = {0}",keep.ToString()));

		// 経過時間
		time = 0.0f;
		turn = 0;

		state = GameState.kGame;

		// Shows zero digits and separators until the first Update overwrites the slots.
		for ( int i = 0; i < tex_time_degi.Length; i++ ) {
			tex_time_degi[i] = tex_time_array[0];
			if (i == 2 || i == 4) {
				tex_time_degi[i] = tex_time_array[10];
			}
		}

		// Init runs after card_num is set, because both children size and position their state
		// from it.
		jsSingleModeInput.Init();
		jsSingleModeInfo.Init();
	}

	/// <summary>
	/// OnGUIイベント処理
	/// </summary>
	void OnGUI() {
		int i = 0;

		// GUI SKIN
		if (gSkin) {
			GUI.skin = gSkin;
		} else {
			Debug.Log("SingleModeInput: GUI Skin object missing!");
		}

		//  BG
		LangManager.DrawLabel(LangMsg.refusal_bg, new Rect(0.0f, 0.0f, Screen.width, Screen.height));

		//-------------------------------------------------------
		// 経過ターン/経過時間ラベル
		//-------------------------------------------------------
		LangManager.DrawLabel(LangMsg.refusal_degi_label, myRect(tex_turn_time_pos.x, tex_turn_time_pos.y, 328.0f, 40.0f));
		for ( i = 0; i < 2; i++ ) {
			// The digits are 39 units apart but 45 wide, so neighbours overlap slightly.
			GUI.DrawTexture(myRect(tex_turn_pos.x + i * 39, tex_turn_pos.y, 45.0f, 35.0f), tex_turn_degi[i]);
		}

		for ( i = 0; i < 5; i++ ) {
			GUI.DrawTexture(myRect(tex_time_pos.x + i * 39, tex_time_pos.y, 45.0f, 35.0f), tex_time_degi[i]);
		}

		//-------------------------------------------------------
		// ナンバーコール入力
		//-------------------------------------------------------
		jsSingleModeInput.guiUpdate();

		for ( i = 0; i < card_num; i++ ) {
			// An empty input slot holds 10, so it shows the blank card.
			GUI.DrawTexture(myRect(card_origin.x + i * 126, card_origin.y, 128.0f, 182.0f), card_array[jsSingleModeInput.input_num[i]]);
		}

		//-------------------------------------------------------
		// コールボタン
		//-------------------------------------------------------
		if (state == GameState.kGame && jsSingleModeInput.is_input_decision == true) {
			// 効果音
			gAudioSE.audio.clip = se_Answer;
			gAudioSE.audio.Play();

			// is_input_decision was set by guiUpdate just above and is true only on the pass where
			// a full guess was committed, so each guess is scored once.
			jsSingleModeInfo.current_eat = 0;
			jsSingleModeInfo.current_bite = 0;
			// 入力値判定
			for ( i = 0; i < card_num; i++ ) {
				// Secret 4,7,2 against guess 7,4,2: i=0 finds 7 at j=1 (bite 1), i=1 finds 4 at
				// j=0 (bite 2), i=2 matches in place (eat 1), giving eat 1, bite 2.
				if ( jsSingleModeInput.input_num[i] == target_numer0n[i] ) {
					jsSingleModeInfo.current_eat++;
				}
				// The bite scan is skipped only once eat reaches card_num, which can happen only
				// at the last digit of a full match, so a winning guess reports bite 0.
				if ( jsSingleModeInfo.current_eat != card_num) {
					for ( int j = 0; j < card_num; j++ ) {
						if (i == j) {
							continue;
						}
						if ( jsSingleModeInput.input_num[i] == target_numer0n[j] ) {
							jsSingleModeInfo.current_bite++;
						}
					}
				}
			}

			string tmp = "target_numer0n = ";
			for ( i = 0; i < card_num; i++ ) {
				tmp += target_numer0n[i];
			}
			Debug.Log(tmp + " eat:" + jsSingleModeInfo.current_eat + " bite:" + jsSingleModeInfo.current_bite);

			// ターンと入力値を保存する
			if (turn < 99) {
				// The 99-row limit matches the history arrays in SingleModeInfo and keeps turn/10
				// a single digit; past it, guesses are still scored but not recorded.
				jsSingleModeInfo.SetInfo(turn, jsSingleModeInput.input_num);
				turn++;
			}

			// A full match ends the round and skips the two-second feedback.
			if (jsSingleModeInfo.current_eat == card_num) {
				// ゲーム終了
				state = GameState.kNumer0n;

				// 効果音
				gAudioSE.audio.clip = se_Numer0n;
				gAudioSE.audio.Play();
			} else {
				state = GameState.kResultWait;
			}

			// Jumps the history view to the newest row after every scored guess.
			jsSingleModeInfo.csSingleModeInfoScroll.SetScrollPositionToNewestHistory();
		}

		//-------------------------------------------------------
		// 履歴表記
		//-------------------------------------------------------
		jsSingleModeInfo.guiUpdate();

		//-------------------------------------------------------
		// フィードバック表示
		//-------------------------------------------------------
		if (state == GameState.kResultWait) {
			// Time is added only on Repaint events, so the two seconds count once per frame and
			// not once per GUI event.
			if (Event.current.type == EventType.Repaint) display_cnt += Time.deltaTime;

			GUI.DrawTexture(myRect(tex_result_box_pos.x, tex_result_box_pos.y, 640.0f, 300.0f), tex_result_box);
			GUI.DrawTexture(myRect(tex_result_eatbite_pos.x, tex_result_eatbite_pos.y, 395.0f, 57.0f), tex_result_eatbite);
			GUI.DrawTexture(myRect(tex_result_eat_pos.x, tex_result_eat_pos.y, 108.0f, 119.0f), tex_result_array[jsSingleModeInfo.current_eat]);
			GUI.DrawTexture(myRect(tex_result_bit_pos.x, tex_result_bit_pos.y, 108.0f, 119.0f), tex_result_array[jsSingleModeInfo.current_bite]);
			
			// Returning to kGame clears the guess, so the next turn starts from blank cards.
			if (display_cnt >= 2.0f) {
				state = GameState.kGame;
				display_cnt = 0.0f;
				jsSingleModeInput.ResetInputNumber();
			}
		}

		//-------------------------------------------------------
		// ヌメロン
		//-------------------------------------------------------
		else if (state == GameState.kNumer0n) {
			GUI.DrawTexture(myRect(tex_result_box_pos.x, tex_result_box_pos.y, 640.0f, 300.0f), tex_result_box);
			GUI.DrawTexture(myRect(tex_result_numer0n_pos.x, tex_result_numer0n_pos.y, 558.0f, 92.0f), tex_result_numer0n);

			// The mouse state is polled directly, so holding the button calls FadeOut on every
			// pass until the scene changes.
			if(Input.GetMouseButton(0)) {
				fader.FadeOut();
				scene_end = true;

			}
		}

		//-------------------------------------------------------
		// 説明ラベル
		//-------------------------------------------------------
		GUI.DrawTexture(myRect(tex_description_pos.x, tex_description_pos.y, 256.0f, 64.0f), tex_description);

		//-------------------------------------------------------
		// ギブアップボタン
		//-------------------------------------------------------
		if (GUI.Button( myRect(tex_giveup_pos.x, tex_giveup_pos.y, 260.0f, 98.0f), tex_giveup, text_giveup_style)) {
			// Giving up is offered in every state, including during feedback.
			fader.FadeOut();
			scene_end = true;
		}


		//-------------------------------------------------------
		// フェードアウト
		//-------------------------------------------------------
		if (scene_end && fader.fadeEnd) {
			// Loads only after a fade has been started here and the fader reports it has finished.
			Application.LoadLevel("LevelChoice");
		}

		// Advances the fade once per OnGUI pass, after this pass has checked fadeEnd.
		fader.calc();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update() {
		//経過時間計算
		if (state == GameState.kGame) {
			// The clock runs only in kGame, so it pauses during feedback and stops for good after
			// a win.
			time += Time.deltaTime;
			if (time >= 3600.0f) {
				// Capped at one hour, which shows as 59:59.
				time = 3600.0f;
				min0 = 9; min1 = 5; sec0 = 9; sec1 = 5;
			} else {
				// time = 125.37 gives min0 = 2 (min1 0, min0 2) and sec0 = 5 (sec1 0, sec0 5),
				// which shows as 02:05.
				min0 = (int)(time / 60.0f % 60);
				min1 = min0 / 10;
				min0 %= 10;
				sec0 = (int)(time % 60);
				sec1 = sec0 / 10;
				sec0 %= 10;
				msec0 = (int)(time * 100.0f % 100);
				msec1 = msec0 / 10;
				msec0 %= 10;
			}
			tex_time_degi[0] = tex_time_array[min1];
			tex_time_degi[1] = tex_time_array[min0];
			tex_time_degi[2] = tex_time_array[10];
			tex_time_degi[3] = tex_time_array[sec1];
			tex_time_degi[4] = tex_time_array[sec0];
		}

		//経過ターン数計算
		tex_turn_degi[0] = tex_time_array[turn / 10];
		tex_turn_degi[1] = tex_time_array[turn % 10];
	}
	
	void OnApplicationQuit()
	{
		// Same disconnect on quit as on the level-select screen.
		Numer0n.Core.App.INumer0nApp app = Numer0n.Core.Numer0nSystem.Numer0nApp;
		app.Disconnect();
	}
}
