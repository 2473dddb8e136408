/*
 * Drives the single-mode Numer0n scene through the test Engine. StartScene adds the game
 * components to the SingleMode prefab, fills in their inspector values, instantiates it and runs
 * one frame. The tests then tap drawn controls at their centre and step frames. Call enters a
 * number on the pad, presses decide, reads EAT and BITE from the info component and waits out the
 * feedback. SetHidden must run after StartScene, because it replaces the number the started scene
 * holds. Each test destroys everything in finally, so the next one starts empty.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
	/// <summary>
	/// シングルモード（SingleModeGUI の判定と SingleModeInput の入力パッド）のテスト。
	/// シーンはプレハブ（インスペクタ値を入れたテンプレート）から Instantiate して組み立てる。
	/// </summary>
	[Collection("Engine")]
	public class SingleModeTests
	{
		[Fact]
		public void SolvedGame_EachCallIsJudgedAgainstTheHiddenNumber_AndTheClearScreenGoesBackToLevelChoice()
		{
			SingleModeGUI gui = StartScene(1);
			SetHidden(gui, 1, 2, 8, 9);
			List<string> levels = new List<string>();
			// The handler is kept in a variable so the same delegate can be removed in finally;
			// otherwise it would go on recording level loads during later tests.
			System.Action<string> onLoad = levels.Add;
			Engine.LoadLevelRequested += onLoad;
			try
			{
				// Against 1289: 5670 shares no digit; 1234 has 1 and 2 in place (2 EAT); 1823 has
				// 1 in place and 8 and 2 elsewhere (1 EAT, 2 BITE); 9821 has all four digits with
				// none in place (4 BITE).
				Assert.Equal((0, 0), Call(gui, 5, 6, 7, 0));
				Assert.Equal((2, 0), Call(gui, 1, 2, 3, 4));
				Assert.Equal((1, 2), Call(gui, 1, 8, 2, 3));
				Assert.Equal((0, 4), Call(gui, 9, 8, 2, 1));
				// History rows count calls from zero, so row 3 holds the fourth call, 9821.
				Assert.Equal(new[] { 9, 8, 2, 1 }, HistoryRow(gui, 3));

				Assert.Equal((4, 0), Call(gui, 1, 2, 8, 9));
				// Five calls have been judged, counting the winning one, so turn is 5.
				Assert.Equal(5, gui.turn);
				// Four EAT shows the clear image instead of the EAT/BITE result, and Call skips
				// its feedback wait in that case, so this screen is still up.
				Assert.Contains(Engine.Drawn, d => Shows(d, "Lang/refusal_kekka_numer0n"));
				Assert.DoesNotContain(Engine.Drawn, d => Shows(d, "Lang/refusal_kekka_eatbite"));

				// 正解表示中のタップでフェードアウトし、LevelChoice に戻る
				Tap(Engine.Drawn.First(d => Shows(d, "Lang/refusal_kekka_numer0n")));
				// The fade takes several frames, so stepping stops as soon as a level load is
				// requested and gives up after 90.
				for (int i = 0; i < 90 && levels.Count == 0; i++) Engine.Step();
				Assert.Equal("LevelChoice", levels.FirstOrDefault());
			}
			finally
			{
				Engine.LoadLevelRequested -= onLoad;
				Engine.DestroyAll();
			}
		}

		[Fact]
		public void RepeatedDigitIsNotEntered_AndTooFewDigitsAreNotCalled()
		{
			SingleModeGUI gui = StartScene(1);
			try
			{
				// The second 1 repeats a digit and is ignored, so only three digits go in and the
				// fourth slot keeps 10, the value of a slot with no digit.
				TapDigit(1);
				TapDigit(1);
				TapDigit(2);
				TapDigit(3);
				Assert.Equal(new[] { 1, 2, 3, 10 }, gui.jsSingleModeInput.input_num.Take(4));

				// Deciding with only three digits must neither count a turn nor show feedback,
				// even after 70 frames, and must leave the entry as it was.
				TapButton("Lang/refusal_dec");
				Step(70);
				Assert.Equal(0, gui.turn);
				Assert.DoesNotContain(Engine.Drawn, d => Shows(d, "Lang/refusal_kekka_eatbite"));
				Assert.Equal(new[] { 1, 2, 3, 10 }, gui.jsSingleModeInput.input_num.Take(4));
			}
			finally
			{
				Engine.DestroyAll();
			}
		}

		/// <summary>
		/// SingleMode シーンのオブジェクトを、インスペクタ値を入れたプレハブから作り、1 フレーム進める。
		/// </summary>
		private static SingleModeGUI StartScene(int gameMode)
		{
			// Set before the prefab is instantiated, so it is already in place when the scene's
			// components start.
			GlobalValue.gameMode = gameMode;
			GameObject prefab = (GameObject)Resources.Load("Prefabs/SingleMode", typeof(GameObject));
			// Components are added to the loaded prefab itself so that the instance made below
			// carries them; one AudioSource serves as both gAudio and gAudioSE.
			AudioSource audio = prefab.AddComponent<AudioSource>();
			prefab.AddComponent<Numer0nSetting>();
			prefab.AddComponent<CameraFade>();

			SingleModeInput input = prefab.AddComponent<SingleModeInput>();
			input.gSkin = new GUISkin();
			// Twelve styles: indexes 0-9 become btn_0 to btn_9, index 10 becomes btn_del and index
			// 11 becomes btn_dec.
			input.gSkin.customStyles = Enumerable.Range(0, 12).Select(i => new GUIStyle { name = i < 10 ? "btn_" + i : "btn_" + (i == 10 ? "del" : "dec") }).ToArray();
			input.inputPosInfo = new SingleModeInputStruct { origin = new Vector2(13.0f, 300.0f), bg = (Texture2D)Resources.Load("SingleModeInputBg", typeof(Texture2D)) };
			// テンキーの配置（1-9 を 3 列、0 はその下）、削除と決定はその右
			Vector2[] pad = new Vector2[10];
			// For n = 5: x = (4 % 3) * 200 = 200 and y = (4 / 3) * 85 = 85, the middle of the
			// second row; 0 goes at (200, 255), under 8 at (200, 170).
			for (int n = 1; n <= 9; n++) pad[n] = new Vector2(((n - 1) % 3) * 200.0f, ((n - 1) / 3) * 85.0f);
			pad[0] = new Vector2(200.0f, 255.0f);
			input.inputPosInfo.btn_0_pos = pad[0];
			input.inputPosInfo.btn_1_pos = pad[1];
			input.inputPosInfo.btn_2_pos = pad[2];
			input.inputPosInfo.btn_3_pos = pad[3];
			input.inputPosInfo.btn_4_pos = pad[4];
			input.inputPosInfo.btn_5_pos = pad[5];
			input.inputPosInfo.btn_6_pos = pad[6];
			input.inputPosInfo.btn_7_pos = pad[7];
			input.inputPosInfo.btn_8_pos = pad[8];
			input.inputPosInfo.btn_9_pos = pad[9];
			input.inputPosInfo.btn_del_pos = new Vector2(0.0f, 255.0f);
			// Delete sits left of the 0 key and decide sits right of it, on the same row.
			input.inputPosInfo.btn_dec_pos = new Vector2(400.0f, 255.0f);

			SingleModeInfo info = prefab.AddComponent<SingleModeInfo>();
			info.tex_num_array = new Texture2D[10];
			prefab.AddComponent<SingleModeInfoScroll>();

			SingleModeGUI gui = prefab.AddComponent<SingleModeGUI>();
			gui.gAudio = audio;
			gui.gAudioSE = audio;
			gui.gSkin = new GUISkin();
			gui.text_giveup_style = new GUIStyle();
			gui.tex_giveup_pos = new Vector2(370.0f, 10.0f);
			gui.tex_result_box_pos = new Vector2(0.0f, 200.0f);

			GameObject scene = (GameObject)Object.Instantiate(prefab);
			// One frame lets the instance's components start before the test touches them; the GUI
			// returned belongs to the instance, not the prefab.
			Engine.Step();
			return scene.GetComponent<SingleModeGUI>();
		}

		/// <summary>
		/// 正解番号を、SingleModeGUI.Start が持つのと同じ形（target_numer0n の各桁）で置き換える。
		/// </summary>
		private static void SetHidden(SingleModeGUI gui, params int[] digits)
		{
			// Five slots, with any unused ones left at 0; a four-digit number fills indexes 0-3.
			gui.target_numer0n = new int[5];
			for (int i = 0; i < digits.Length; i++) gui.target_numer0n[i] = digits[i];
		}

		/// <summary>
		/// パッドで数字を入れて決定し、フィードバックの EAT/BITE を読んで、次の入力ができるまで進める。
		/// </summary>
		private static (int eat, int bite) Call(SingleModeGUI gui, params int[] digits)
		{
			foreach (int d in digits) TapDigit(d);
			TapButton("Lang/refusal_dec");
			// One frame after deciding is enough for the judgement to land in current_eat and
			// current_bite.
			Step(1);
			(int, int) result = (gui.jsSingleModeInfo.current_eat, gui.jsSingleModeInfo.current_bite);
			// When every digit is an EAT the game is won and no EAT/BITE feedback is drawn, so
			// neither the check nor the wait applies.
			if (result.Item1 != digits.Length)
			{
				// フィードバックは EAT と BITE の数字画像
				List<string> shown = Engine.Drawn.Where(d => d.Kind == "DrawTexture" && d.Texture != null && d.Texture.Contains("Lang/Single_Game_Result")).Select(d => d.Texture.Substring(d.Texture.IndexOf("Lang/"))).ToList();
				// Paths are cut to start at Lang/ so the folder before it doesn't matter; the EAT
				// image must come before the BITE image, and 65 frames then let the feedback clear
				// so the pad takes input again.
				Assert.Equal(new[] { "Lang/Single_Game_Result" + result.Item1, "Lang/Single_Game_Result" + result.Item2 }, shown);
				Step(65);
			}
			return result;
		}

		private static int[] HistoryRow(SingleModeGUI gui, int turn)
		{
			// Reads one call's digits from the info component's history, card_num columns wide.
			return Enumerable.Range(0, gui.card_num).Select(j => gui.jsSingleModeInfo.info_num[turn, j]).ToArray();
		}

		private static void TapDigit(int digit)
		{
			TapButton("Lang/Single_Game_CallNumber" + digit);
		}

		private static void TapButton(string texture)
		{
			// Last picks the latest matching button drawn and throws if none is shown.
			Tap(Engine.Drawn.Last(d => d.Kind == "Button" && Shows(d, texture)));
		}

		/// <summary>
		/// 描画されたものが、言語フォルダを除いてこのリソースの画像か。
		/// </summary>
		private static bool Shows(DrawnControl control, string resource)
		{
			return control.Texture != null && control.Texture.EndsWith("/" + resource);
		}

		private static void Tap(DrawnControl control)
		{
			// Taps the centre of the control's rect, then gives two frames for the GUI to see the
			// touch and react.
			Engine.Tap(control.Rect.x + control.Rect.width / 2, control.Rect.y + control.Rect.height / 2);
			Step(2);
		}

		private static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Engine.Step();
		}
	}
}
