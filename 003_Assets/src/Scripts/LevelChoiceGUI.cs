/*
 * Draws the level-select screen, with every rectangle scaled from a 640x960 reference layout to
 * the real screen. Each of the three level buttons stores a mode number (0, 1 or 2) in
 * GlobalValue.gameMode, picks "SingleMode" as the next scene and starts a camera fade. The back
 * button picks "MainMenu" instead. fadeOutFlag lets only the first press count, and each OnGUI
 * pass polls the fader until fadeEnd and then loads the chosen scene. Start applies the BGM and SE
 * mute settings and resets the fader, and quitting the application disconnects the shared Numer0n
 * app.
 */
using UnityEngine;

public class LevelChoiceGUI : MonoBehaviour {
	#region 製品仕様
	/// <summary>
	/// The field initializers read the screen size once, when the component is created; on a
	/// 1280x1920 screen both factors are 2.0, so myRect(10, 20, 100, 50) gives (20, 40, 200, 100).
	/// </summary>
	private float scale_h  = (float)Screen.width / 640.0f;
	private float scale_v  = (float)Screen.height / 960.0f;

	private Rect myRect(float left, float top, float width, float height) {
		Rect tmp = new Rect(left * this.scale_h, top * this.scale_v, width * this.scale_h, height * this.scale_v);
		return tmp;
	}
	#endregion

	public AudioSource gAudio;
	public AudioSource gAudioSE;
	Numer0nSetting comNmSetting;
	private bool isLoading;
	private int fadeOutFrameCount;
	private int fadeOutFlag;
	private CameraFade csScript;
	private GlobalValue gval;
	/// <summary>
	/// Static, so it is set when a button is pressed and read later, when the fade has finished.
	/// </summary>
	private static string nextScene;

	public Texture2D tex_caption;
	public Vector2 tex_caption_pos;
	public Texture2D tex_discription;
	public Vector2 tex_discription_pos;
	public Vector2 btn_no3_btl_pos;
	public Vector2 btn_no4_btl_pos;
	public Vector2 btn_no5_btl_pos;
	public Vector2 btn_back_pos;

	void Awake()
	{
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
	}
	
	void Start() {
		gAudio.audio.mute = !comNmSetting.EnableBGM;
		gAudioSE.audio.mute = !comNmSetting.EnableSE;

		// The CameraFade component must sit on the same GameObject; OnGUI drives it through
		// FadeOut, fadeEnd and calc.
		csScript = GetComponent("CameraFade") as CameraFade;
		csScript.init();
		csScript.fadeEnd = false;

		Numer0n.Core.Numer0nSystem.StopIndicator();
	}

	void OnGUI() {
		LangManager.DrawLabel(LangMsg.select_bg, new Rect(0.0f, 0.0f, Screen.width, Screen.height));
		LangManager.DrawLabel(LangMsg.select_caption, myRect(tex_caption_pos.x, tex_caption_pos.y, 392.0f, 37.0f));
		LangManager.DrawLabel(LangMsg.select_description, myRect(tex_discription_pos.x, tex_discription_pos.y, 512.0f, 128.0f));
		// The button is tested before the flag, so it is still drawn during a fade, but a press
		// has no effect once a fade has started.
		if (LangManager.DrawButton( LangMsg.select_no3, myRect(btn_no3_btl_pos.x, btn_no3_btl_pos.y, 614.0f, 160.0f)) && fadeOutFlag == 0) {
			GlobalValue.gameMode = 0;
			nextScene = "SingleMode";
			fadeOutFlag = 1;
			csScript.FadeOut();

			// 効果音
			gAudioSE.audio.Play();
		}
		if (LangManager.DrawButton( LangMsg.select_no4, myRect(btn_no4_btl_pos.x, btn_no4_btl_pos.y, 614.0f, 160.0f)) && fadeOutFlag == 0) {
			GlobalValue.gameMode = 1;
			nextScene = "SingleMode";
			fadeOutFlag = 1;
			csScript.FadeOut();

			// 効果音
			gAudioSE.audio.Play();
		}
		if (LangManager.DrawButton( LangMsg.select_no5, myRect(btn_no5_btl_pos.x, btn_no5_btl_pos.y, 614.0f, 160.0f)) && fadeOutFlag == 0) {
			GlobalValue.gameMode = 2;
			nextScene = "SingleMode";
			fadeOutFlag = 1;
			csScript.FadeOut();

			// 効果音
			gAudioSE.audio.Play();
		}
		// Unlike the level buttons, the flag is checked inside, so a second press only sets
		// fadeOutFlag to 1 again and does not change nextScene.
		if (LangManager.DrawButton( LangMsg.common_back, myRect(btn_back_pos.x, btn_back_pos.y, 318.0f, 116.0f))) {
			if(fadeOutFlag == 0) {
				isLoading = true;
				csScript.FadeOut();
				nextScene = "MainMenu";
			}
			fadeOutFlag = 1;
		}

		if(fadeOutFlag == 1) {
			++fadeOutFrameCount;
			// The flag and counter are cleared before the load, so this scene leaves them at zero.
			if( csScript.fadeEnd ) {
				fadeOutFlag = 0;
				fadeOutFrameCount = 0;
				Application.LoadLevel(nextScene);
				if (nextScene == "MainMenu") {
					// The indicator is stopped in Start and restarted only when going back to
					// MainMenu, not when entering SingleMode.
					Numer0n.Core.Numer0nSystem.StartIndicator();
				}
			}
		}

		// The fader is advanced once per OnGUI pass, after the fadeEnd check, so a finished fade
		// is seen on the next pass.
		csScript.calc();
	}
	void Update() {
	}
	
	void OnApplicationQuit()
	{
		// On quit, the shared app from Numer0nSystem is disconnected.
		Numer0n.Core.App.INumer0nApp app = Numer0n.Core.Numer0nSystem.Numer0nApp;
		app.Disconnect();
	}
}
