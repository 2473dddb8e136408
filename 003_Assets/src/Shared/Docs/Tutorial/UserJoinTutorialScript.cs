/*
 * Drives the tutorial scene's shared UI. Awake loads localized textures into the title, back, item
 * and stamp buttons and sizes them. Start runs the battle-start camera effect, fades the scene in,
 * then sets up a battle log for a game played second. Button handlers forward clicks to
 * runningTutorial, which must be assigned before they fire; the back button is ignored whenever
 * isRunning is set and otherwise fades out before loading MainMenu. In debug builds, when no
 * tutorial is running, OnGUI also shows toggles that edit the saved completion flags of tutorial
 * levels 1 to 8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Numer0n.Core.App;
using UnityEngine;

/// <summary>
/// チュートリアルのシーンスクリプト.
/// </summary>
public class UserJoinTutorialScript : Numer0nSceneScript
{
	/// <summary>
	/// テキストウィンドウ.
	/// </summary>
	public TextWindowScript textWindow;

	/// <summary>
	/// 実行中のチュートリアル.
	/// </summary>
	public UserJoinTutorialLevelButtonEventBase runningTutorial { get; set; }

	/// <summary>
	/// バトルシーン画面.
	/// </summary>
	public GUIScreenScript battleGUIScreen;

	/// <summary>
	/// チュートリアルのタイトルテキスト.
	/// </summary>
	public GUITextScript tutorialTitleText;
	
	/// <summary>
	/// チュートリアルの説明テキスト.
	/// </summary>
	public GUITextScript tutorialLevelText;
	
	/// <summary>
	/// 対戦相手のアイコン.
	/// </summary>
	public GUILabelScript tutorialOpponentIcon;
	
	/// <summary>
	/// 自分のアイコン.
	/// </summary>
	public GUILabelScript tutorialCharIcom;
	
	/// <summary>
	/// メニューボタン.
	/// </summary>
	public GUIButtonScript tutorialMenuButton;
	
	/// <summary>
	/// シーン切り替えのシーンスクリプト.
	/// </summary>  
	public GUIScreenScript fadeScreen;
	
	/// <summary>
	/// ログウィンドウ.
	/// </summary>
	public GUIGroupScript logWindowGroup;

	/// <summary>
	/// ログ行.
	/// </summary>
	public List<GUIGroupScript> logGroups;
	
	/// <summary>
	/// ログ.
	/// </summary>
	public List<GUITextScript> logTurn;
	/// <summary>
	/// 数字列.
	/// </summary>
	public List<GUITextScript> logNumber;
	/// <summary>
	/// イート数とバイト数.
	/// </summary>
	public List<GUITextScript> logEatBite;

	/// <summary>
	/// ダブルのログ行.
	/// </summary>
	public GUIGroupScript doubleLogGroup;

	/// <summary>
	/// ハイロウのログ行.
	/// </summary>
	public GUIGroupScript highLowLogGroup;
	
	/// <summary>
	/// ハイロウのハイログ行.
	/// </summary>
	public List<GUILabelScript> highIcons;
	
	/// <summary>
	/// ハイロウのロウのログ.
	/// </summary>
	public List<GUILabelScript> lowIcons;

	/// <summary>
	/// アイテムを使用するボタン.
	/// </summary>
	public GUIButtonScript itemButton;
	
	/// <summary>
	/// スタンプを使用するボタン.
	/// </summary>
	public GUIButtonScript stampButton;

	/// <summary>
	/// 使用できないアイテムボタン.
	/// </summary>
	public GUILabelScript inactiveItemButton;

	/// <summary>
	/// 使用できないスタンプボタン.
	/// </summary>
	public GUILabelScript inactiveStampButton;

	/// <summary>
	/// アイテム選択時の矢印のチュートリアルの矢印.
	/// </summary>
	public GUIGroupScript arrowGroup;

	/// <summary>
	/// アイテム選択時のチュートリアルで考えるアイテムランダム表示.
	/// </summary>
	public GUILabelScript itemLabel;

	/// <summary>
	/// アイテム選択時のチュートリアルで使うアイテムの名称テキスト.
	/// </summary>
	public GUITextScript itemText;

	/// <summary>
	/// アイテム選択時のチュートリアルを行うグループ.
	/// </summary>
	public GUIGroupScript itemSelectGroup;

	/// <summary>
	/// アイテム決定時のチュートリアルを行うグループ.
	/// </summary>
	public GUIGroupScript itemDectionGroup;

	/// <summary>
	/// アイテム別のボタン選択時の表示アイコンと項目ボタン.
	/// </summary>
	public GUIButtonScript doubleIcon, doubleButton,
		highAndLowIcon, highAndLowButton,
		targetIcon, targetButton,
		slashIcon, slashButton,
		shuffleIcon, shuffleButton,
		changeIcon, changeButton;

	/// <summary>
	/// チュートリアルを実行中かどうか.
	/// </summary>
	public bool isRunning;
	
	/// <summary>
	/// ゲームの進行情報.
	/// </summary>
	public Numer0n.Core.App.GameInfo logInfo;

	/// <summary>
	/// バトルログ.
	/// </summary>
	public BattleLogScript log;

	/// <summary>
	/// アイコンのパス.
	/// </summary>
	/// <value>The icon path.</value>
	public string iconPath
	{
		// Write-only: one icon name loads the same texture from profile/icon/ for both the
		// opponent and the player icon.
		set
		{
			tutorialOpponentIcon.texture = ResourceManager.Load<Texture>("profile/icon/" + value);
			tutorialCharIcom.texture = ResourceManager.Load<Texture>("profile/icon/" + value);
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Awake()
	{
		// Base setup runs first; the rest of Awake looks up the title label and back button by
		// GameObject name, so those objects must exist in the scene.
		base.Awake();

		//----------------------------
		// 「あそびかた」テキストオブジェクトを取得.
		GameObject titleLabel = GameObject.Find("Title Label");
		
		// 「あそびかた」テキストのプロパティを設定.
		GUILabelScript titleGUILabel = (GUILabelScript)titleLabel.GetComponent("GUILabelScript");
		// Texture paths are picked for LangManager's current language at the time this Awake runs.
		titleGUILabel.texturePath = LangManager.GetWordingData(LangMsg.txt_howtoplay).GetNormalTexturePath(LangManager.GetCurrentLanguage());
		
		// 「戻る」ボタンオブジェクトを取得.
		GameObject backButton = GameObject.Find("Back Button");
		
		// 「戻る」ボタンのプロパティを設定.
		GUIButtonScript backGUIButton = (GUIButtonScript)backButton.GetComponent("GUIButtonScript");
		// Normal and pressed textures come from the same wording entry, for its normal and push
		// states.
		backGUIButton.normalTexturePath = LangManager.GetWordingData(LangMsg.btn_back).GetNormalTexturePath(LangManager.GetCurrentLanguage());
		backGUIButton.overTexturePath = 	LangManager.GetWordingData(LangMsg.btn_back).GetPushTexturePath(LangManager.GetCurrentLanguage());
		UserJoinTutorialLevelButtonEventBase.SetButtonSize("Back Button");

		this.inactiveItemButton.texturePath = 
			LangManager.GetWordingData(LangMsg.txt_inactive_item).GetNormalTexturePath(LangManager.GetCurrentLanguage());

		this.inactiveStampButton.texturePath = 
			LangManager.GetWordingData(LangMsg.txt_inactive_stamp).GetNormalTexturePath(LangManager.GetCurrentLanguage());

		this.itemButton.normalTexturePath = 
			LangManager.GetWordingData(LangMsg.txt_item).GetNormalTexturePath(LangManager.GetCurrentLanguage());
		this.itemButton.overTexturePath = LangManager.GetWordingData(LangMsg.txt_item).GetPushTexturePath(LangManager.GetCurrentLanguage());

		this.stampButton.normalTexturePath = 
			LangManager.GetWordingData(LangMsg.txt_stamp).GetNormalTexturePath(LangManager.GetCurrentLanguage());
		this.stampButton.overTexturePath = LangManager.GetWordingData(LangMsg.txt_stamp).GetPushTexturePath(LangManager.GetCurrentLanguage());

		// The two active and two inactive item/stamp buttons are all given a 303 by 79 scale.
		stampButton.transform.localScale = new Vector3(303f, 79f, 1f);
		itemButton.transform.localScale = new Vector3(303f, 79f, 1f);
		inactiveItemButton.transform.localScale = new Vector3(303f, 79f, 1f);
		inactiveStampButton.transform.localScale = new Vector3(303f, 79f, 1f);

	}

	/// <summary>
	/// 戻るボタンが押された時.
	/// </summary>
	public void BackButton_Clicked()
	{
		//チュートリアル実行中なら戻らない
		if (this.isRunning == true)
			return;
		
		// Runs as a coroutine so the fade can span several frames before the scene changes.
		StartCoroutine(this.back());

	}

	/// <summary>
	/// 戻る.
	/// </summary>
	/// <returns>The back.</returns>
	private IEnumerator back()
	{
		// The scene changes only after FadeOut finishes.
		yield return this.StartCoroutine(this.FadeOut());
		this.sceneChanger.Change("MainMenu");
	}

	/// <summary>
	/// メニューボタンが押された時の処理.
	/// </summary>
	public void MenuButton_Clicked()
	{
		// Stops the running tutorial rather than leaving the scene.
		runningTutorial.StopTutorial();
	}

	/// <summary>
	/// アイテムボタンが押された時の処理.
	/// </summary>
	public void ItemButton_Clicked()
	{
		runningTutorial.ItemButtonClick();
	}

	/// <summary>
	/// スタンプボタンが押された時の処理.
	/// </summary>
	public void StampButton_Clicked()
	{
		runningTutorial.StampButtonClick();
	}

	/// <summary>
	/// アイテムを選択した時の処理.
	/// </summary>
	public void ItemSelected_Clicked()
	{
		runningTutorial.ItemSelected();
	}

	/// <summary>
	/// アイテムを決定した時の処理.
	/// </summary>
	public void ItemDecision_Clicked()
	{
		runningTutorial.ItemDecision();
	}

	/// <summary>
	/// シーン切り替え.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void SceneChange(string scene)
	{
		// Lets other code switch scenes through this script's sceneChanger without a fade.
		this.sceneChanger.Change(scene);
	}

	/// <summary>
	/// 開始処理.
	/// </summary>
	/// <returns>The start.</returns>
	private IEnumerator Start()
	{	
		Effect.BattleStart.CameraRotate.StartEffect();
		// Waits one frame after starting the effect, then applies the sound-effect setting to
		// Effect.
		yield return 0;
		Effect.EnableSound = this.numer0nSetting.EnableSE;
		
		// フェードイン.
		yield return this.StartCoroutine(FadeIn());

		// The log is set up only after the fade-in, with GameOrder.Second and the opponent's log
		// hidden.
		logInfo = new GameInfo();
		logInfo.GameOrder = GameOrder.Second;
		log = GetComponent<BattleLogScript>();
		log.OpponentLogVisible = false;
		log.GameInfo = logInfo;
	}

	/// <summary>
	/// GUIを表示.
	/// </summary>
	private void OnGUI()
	{
		// The completion toggles exist only in debug builds and are hidden while a tutorial runs.
		if (!Debug.isDebugBuild)
		{
			return;
		}
		if (isRunning)
		{
			return;
		}
		GUI.matrix = CommonFunc.GetClientMatrix();
		// The area starts three quarters across and two thirds down the client area; e.g. a 640 by
		// 960 client puts it at (480, 640). Its size is the full client rect, so it extends past
		// the screen edge.
		GUILayout.BeginArea(new Rect() { 
			x = CommonFunc.ClientWidth - ( CommonFunc.ClientWidth / 4),
			y = CommonFunc.ClientHeight - (CommonFunc.ClientHeight / 3),
			width = CommonFunc.GetClientRect().width, 
			height = CommonFunc.GetClientRect().height, 
		});
		var tutorialCount = 8;
		var clearCount = 0;
		for (int i = 1; i <= tutorialCount; i++)
		{
			// A level counts as complete when its PlayerPrefs key holds 1; a missing key defaults
			// to 0.
			var comp = PlayerPrefs.GetInt(String.Format("Tutorial_Comp_Lv{0}", i), 0) == 1;
			var toggle = GUILayout.Toggle(comp, String.Format("Tutorial_Comp_Lv{0}", i));
			// Only a changed toggle is written back, as 1 for checked and 0 for unchecked.
			if ( toggle != comp)
			{
				if ( toggle == true)
				{
					PlayerPrefs.SetInt(String.Format("Tutorial_Comp_Lv{0}", i), 1);
				}
				if (toggle == false)
				{
					PlayerPrefs.SetInt(String.Format("Tutorial_Comp_Lv{0}", i), 0);
				}
			}
			if (toggle)
			{
				// Counts checked toggles this frame, so ALL CLEAR appears once all eight are
				// checked.
				clearCount++;
			}
		}
		if (clearCount >= tutorialCount)
		{
			GUILayout.Label("ALL CLEAR");
		}
		GUILayout.EndArea();
	}

	/// <summary>
	/// フェードアウトする.
	/// </summary>
	/// <returns></returns>
	public IEnumerator FadeOut()
	{
		this.fadeScreen.GetChildObjects();

		float startTime = Time.time;
		// Alpha rises linearly from 0 to 1 over 0.3 s, e.g. 0.5 at 0.15 s; the loop exits once the
		// elapsed ratio reaches 1, so the last line sets alpha to exactly 1.
		for (float b = 0; b < 1; b = (Time.time - startTime) / 0.3f)
		{
			this.fadeScreen.alpha = b;
			yield return 0;
		}

		this.fadeScreen.alpha = 1;
	}
	
	/// <summary>
	/// フェードインする.
	/// </summary>
	/// <returns>The in.</returns>
	public IEnumerator FadeIn()
	{
		this.fadeScreen.GetChildObjects();
		
		float startTime = Time.time;
		// Mirrors FadeOut: alpha falls from 1 to 0 over 0.3 s and ends set to exactly 0.
		for (float b = 1; b > 0; b = 1 - (Time.time - startTime) / 0.3f)
		{
			this.fadeScreen.alpha = b;
			yield return 0;
		}
		
		this.fadeScreen.alpha = 0;
	}
}
