/*
 * Draws the options screen, where the player cycles the language and toggles BGM, sound effects
 * and the tutorial. Each choice is written to the Numer0nSetting component. Each toggle button
 * shows the current state and flips it when pressed, and the back button returns to OtherMenu.
 */
using UnityEngine;
using SystemIO = System.IO;

public class OptionMenu : MonoBehaviour {
	private SceneChanger comSceneChanger;
	private Numer0nSetting comNmSetting;

	public AudioSource gAudio;

	/// <summary>
	/// Components are fetched in Awake so the setting is ready when Start reads it.
	/// </summary>
	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
	}

	void Start () {
		gAudio.audio.mute = !(comNmSetting.EnableBGM);
	}

	void Update () {}

	void OnGUI () {
		GUI.matrix = CommonFunc.GetClientMatrix();

		// BG
		Rect winArea = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight + 5);
		// The background is stretched over the whole client area, 5 units taller than its height.
		LangManager.DrawLabel(LangMsg.BG_COMMON_MODE, winArea);

		////////////////////////////////////
		//     タイトル:メニューバナー
		////////////////////////////////////
		Rect sizeLabel = LangManager.GetCenter(LangMsg.BANNER_MENU);
		sizeLabel.y = 30;
		LangManager.DrawLabel(LangMsg.BANNER_MENU, (int)sizeLabel.x, (int)sizeLabel.y);

		//-------------------
		// 言語切替ボタン
		//-------------------
		Rect sizeLang = LangManager.GetCenter(LangMsg.BTN_LANG);
		// The buttons stack at 20, 30, 40 and 50 percent of the height, in the order language,
		// BGM, sound effects, tutorial.
		sizeLang.y = CommonFunc.GetYFromPercent(20);
		if (LangManager.DrawButton(LangMsg.BTN_LANG, sizeLang)) {
			NmLang runLang = LangManager.GetCurrentLanguage();
			// Cycles JA to EN to ES and back to JA. Any other language is passed on unchanged.
			switch (runLang) {
			case NmLang.JA:
				runLang = NmLang.EN;
				break;

			case NmLang.EN:
				runLang = NmLang.ES;
				break;

			case NmLang.ES:
				runLang = NmLang.JA;
				break;
			}
			// The language is stored in the setting and applied to LangManager at once, so the
			// next frame draws in the new language.
			comNmSetting.Language = runLang;
			LangManager.SetCurrentLanguage(runLang);
		}

		//-------------------
		// BGMボタン
		//-------------------
		if (comNmSetting.EnableBGM) {
			Rect sizeBgm = LangManager.GetCenter(LangMsg.BGM_ON);
			sizeBgm.y = CommonFunc.GetYFromPercent(30);
			if (LangManager.DrawButton(LangMsg.BGM_ON, sizeBgm)) {
				// Turning BGM off updates three places together: the global flag, this scene's
				// audio source and the setting. The else branch reverses all three.
				GlobalValue.BGM_Enable = false;
				gAudio.audio.mute = true;
				comNmSetting.EnableBGM = false;
			}
		} else {
			Rect sizeBgm = LangManager.GetCenter(LangMsg.BGM_OFF);
			sizeBgm.y = CommonFunc.GetYFromPercent(30);
			if (LangManager.DrawButton(LangMsg.BGM_OFF, sizeBgm)) {
				GlobalValue.BGM_Enable = true;
				gAudio.audio.mute = false;
				comNmSetting.EnableBGM = true;
			}
		}
		//-------------------
		// SEボタン
		//-------------------
		if (comNmSetting.EnableSE) {
			Rect sizeSe = LangManager.GetCenter(LangMsg.SE_ON);
			sizeSe.y = CommonFunc.GetYFromPercent(40);
			if (LangManager.DrawButton(LangMsg.SE_ON, sizeSe)) {
				// Sound effects have no audio source on this screen, so only the global flag and
				// the setting change.
				GlobalValue.SE_Enable = false;
				comNmSetting.EnableSE = false;
			}
		} else {
			Rect sizeSE = LangManager.GetCenter(LangMsg.SE_OFF);
			sizeSE.y = CommonFunc.GetYFromPercent(40);
			if (LangManager.DrawButton(LangMsg.SE_OFF, sizeSE)) {
				GlobalValue.SE_Enable = true;
				comNmSetting.EnableSE = true;
			}
		}
		//-------------------
		// チュートリアルボタン
		//-------------------
		if (comNmSetting.EnableTutorial) {
			Rect sizeTutorial = LangManager.GetCenter(LangMsg.TUTORIAL_ON);
			sizeTutorial.y = CommonFunc.GetYFromPercent(50);
			if (LangManager.DrawButton(LangMsg.TUTORIAL_ON, sizeTutorial)) {
				// The tutorial choice is kept only in the setting.
				comNmSetting.EnableTutorial = false;
			}
		} else {
			Rect sizeTutorial = LangManager.GetCenter(LangMsg.TUTORIAL_OFF);
			sizeTutorial.y = CommonFunc.GetYFromPercent(50);
			if (LangManager.DrawButton(LangMsg.TUTORIAL_OFF, sizeTutorial)) {
				comNmSetting.EnableTutorial = true;
			}
		}

		////////////////////////////////////
		//            戻るボタン
		////////////////////////////////////
		Rect sizeBtn = LangManager.GetCenter(LangMsg.BTN_BACK);
		// The back button sits 50 units above the bottom edge.
		sizeBtn.y = CommonFunc.ClientHeight - 50 - sizeBtn.height;
		if (LangManager.Draw(LangMsg.BTN_BACK, sizeBtn)) {
			comSceneChanger.Change("OtherMenu");
		}
	}

	//---------------------------------------
	// メモリ解放
	//---------------------------------------
	void OnDestroy() {
		// テクスチャのロード解除
		LangManager.Release();
		
		// Runs after LangManager.Release, so the textures it let go of can be freed.
		Resources.UnloadUnusedAssets();
	}
}
