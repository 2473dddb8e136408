using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Numer0n.Core.App;

/// <summary>
/// TextWindowのスクリプト.
/// </summary>
public class TextWindowScript : Numer0nSceneScript
{
	/// <summary>
	/// ウィンドの種類.
	/// </summary>
	public enum TextType
	{
		Normal,			// 普通.
		Lesson,			// レッスン.
		LessonStart,	// レッスンの開始.
		Start,			// チュートリアル開始.
		OK,				// テキストを読み終わった時点でOK処理をする.
		Clear,			// クリア処理.
		
	}

	/// <summary>
	/// ボタンの種類.
	/// </summary>
	private enum ButtonType
	{
		Next,	// 次へ.
		Start,	// 開始.
		OK,		// OK.
	}

	/// <summary>
	/// ウィンドを実行中かどうか.
	/// </summary>
	public bool isRunning;

	/// <summary>
	/// ウィンドウ内テキスト.
	/// </summary>
	public GUITextScript windowText;
	/// <summary>
	/// レッスン.
	/// </summary>
	public GUILabelScript lessonLabel;
	/// <summary>
	/// クリア処理.
	/// </summary>
	public GUILabelScript clearLabel;

	/// <summary>
	/// Nextボタン.
	/// </summary>
	public GUIButtonScript nextButton;
	/// <summary>
	/// Start(Cancel)ボタン.
	/// </summary>
	public GUIButtonScript startButton;
	/// <summary>
	/// OKボタン.
	/// </summary>
	public GUIButtonScript okButton;

	// チュートリアルのテキスト.
	private List<string> texts = new List<string>();
	// チュートリアルテキストのタイプ.
	private List<TextType> textTypes = new List<TextType>();
	// 通常時のチュートリアルテキストの表示位置.
	private Vector2 textNormalPosition = new Vector2(0, 260);
	// タイトル時のチュートリアルテキストの表示位置.
	private Vector2 textTitledPosition = new Vector2(0, 140);

	/// <summary>
	/// 現在のテキストのチェック位置.
	/// </summary>
	private int textIndex;
	/// <summary>
	/// 現在はタイトルだが、次の要素で消える.
	/// </summary>
	private bool willBeTitled;
	/// <summary>
	/// タイトルを表示中かどうか.
	/// </summary>
	private bool wasTitled;
	/// <summary>
	/// ウィンドウ.
	/// </summary>
	private GUIScreenScript myScreen;

	// フォントを設定する.
	public void SetFont()
	{
		// 文字設定.
		var obj = GameObject.Find("Text");
		// Uses the first object named "Text"; if none exists, obj is null and this throws.
		var txtMesh = (TextMesh)obj.GetComponent("TextMesh");
		txtMesh.font = LangManager.GetFont(LangManager.FontFileSizeKind.medium1);
		// The material texture is swapped to the new font's texture so glyphs are drawn from the
		// new font.
		txtMesh.renderer.material.mainTexture = txtMesh.font.material.mainTexture;
		
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		myScreen = GetComponent<GUIScreenScript>();
	}

	/// <summary>
	/// ウィンドウを開始する.
	/// </summary>
	/// <returns></returns>
	public IEnumerator StartTextWindow()
	{
		// テキストを最初から設定.
		textIndex = 0;
		// Needs at least one AddText since the last ResetText; an empty list throws here.
		windowText.text = texts[textIndex];
		
		CheckTextType(textTypes[textIndex]);
		
		// ウィンドウ表示.
		myScreen.GetChildObjects();
		myScreen.alpha = 0;
		// One frame passes at alpha 0 before the camera is enabled, so the window never shows at
		// full opacity before the fade.
		yield return 0;
		camera.enabled = true;

		//フェードアニメ
		float startTime = Time.time;
		// Fades in over 0.3 s: at 0.15 s elapsed, b is 0.5. The loop exits before it applies a
		// value of 1 or more, so alpha is set to 1 after it.
		for (float b = 0; b < 1.0f; b = (Time.time - startTime) / 0.3f)
		{
			myScreen.alpha = b;
			yield return 0;
		}

		myScreen.alpha = 1;
		
		// Set only once the fade has finished.
		isRunning = true;
	}

	/// <summary>
	/// ウィンドウを終了する.
	/// </summary>
	/// <returns></returns>
	public IEnumerator EndWindow()
	{
		// ウィンドウ閉じる.
		myScreen.GetChildObjects();

		//フェードアニメ
		float startTime = Time.time;
		// Mirror of the fade-in: at 0.15 s elapsed, b is 0.5.
		for (float b = 1.0f; b > 0f; b = 1.0f - (Time.time - startTime) / 0.3f)
		{
			myScreen.alpha = b;
			yield return 0;
		}

		myScreen.alpha = 0;

		camera.enabled = false;

		// テキスト.
		ResetText();

		isRunning = false;
	}

	/// <summary>
	/// 「Next」ボタンクリック処理.
	/// </summary>
	/// <returns></returns>
	public IEnumerator NextButton_Clicked()
	{
		// テキストを先に進める.
		textIndex++;
		// チュートリアルの終了.
		if (textIndex >= texts.Count)
		{
			// チュートリアルウィンドウを閉じる.
			yield return StartCoroutine(EndWindow());
			// Stops before texts is indexed past its end.
			yield break;
		}
		// テキスト次の内容に更新する.
		windowText.text = texts[textIndex];

		// 次のタイプをチェックする.
		CheckTextType(textTypes[textIndex]);

		// 現在はタイトルだが次の要素で消える場合.
		if (willBeTitled)
		{
			// タイトルを表示する.
			var fadeTimer = new Time2Progress(0.3f);
			// Both labels are faded; only the one whose renderer CheckTextType enabled is seen.
			var alphaAnime = new Progress2Value<float>(0f, 1f);
			
			while (fadeTimer.isRunning)
			{
				lessonLabel.alpha = alphaAnime.GetNowValue(fadeTimer.progress);
				clearLabel.alpha = alphaAnime
					.GetNowValue(fadeTimer.progress);

				yield return 0;
			}
			
			// タイトルを表示中とする.
			wasTitled = true;
			// タイトル表示予定ではない.
			willBeTitled = false;

		}
		// タイトル表示中.
		else if (wasTitled)
		{
			// タイトルを非表示にする.
			var fadeTimer = new Time2Progress(0.3f);
			var alphaAnime = new Progress2Value<float>(1f, 0f);
			while (fadeTimer.isRunning)
			{
				lessonLabel.alpha = alphaAnime.GetNowValue(fadeTimer.progress);
				clearLabel.alpha = alphaAnime
					.GetNowValue(fadeTimer.progress);

				yield return 0;
			}

			// タイトル表示中ではない.
			wasTitled = false;
		}

	}

	/// <summary>
	/// 各要素によってウィンドウの表示を変更する.
	/// </summary>
	/// <param name="textType">Text type.</param>
	private void CheckTextType(TextType textType)
	{
		// 次の要素でタイトルが無くなることはない.
		willBeTitled = false;
		
		// タイトル非表示.
		lessonLabel.renderer.enabled = false;
		// クリア非表示.
		clearLabel.renderer.enabled = false;
		
		// 要素別.
		switch (textType)
		{
			// レッスン.
		case TextType.Lesson:
			// Only Lesson, LessonStart and Clear set willBeTitled; every other type leaves it
			// false.
			willBeTitled = true;
			// Starts transparent; NextButton_Clicked fades it in.
			lessonLabel.alpha = 0;
			lessonLabel.renderer.enabled = true;
			SetButtonType(ButtonType.Next);
			break;
			// 開始.
		case TextType.Start:
			SetButtonType(ButtonType.Start);
			break;
			// レッスン開始.
		case TextType.LessonStart:
			willBeTitled = true;
			lessonLabel.alpha = 0;
			lessonLabel.renderer.enabled = true;
			SetButtonType(ButtonType.Start);
			break;
			// OK.
		case TextType.OK:
			SetButtonType(ButtonType.OK);
			break;
			// クリア.
		case TextType.Clear:
			willBeTitled = true;
			clearLabel.alpha = 0;
			clearLabel.renderer.enabled = true;
			SetButtonType(ButtonType.OK);
			break;
			// 通常時.
		default:
			SetButtonType(ButtonType.Next);
			break;
		}
		// タイトルが表示される時には表示位置を高くする.
		if (willBeTitled)
		{
			// Titled entries use y 140 instead of 260.
			windowText.position = textTitledPosition;
		}
		// 通常時の表示位置にする.
		else
		{
			windowText.position = textNormalPosition;
		}
	}

	/// <summary>
	/// ボタンの種類を設定する.
	/// </summary>
	/// <param name="buttonType">Button type.</param>
	private void SetButtonType(ButtonType buttonType)
	{
		// いったん全て見えなくする.
		nextButton.renderer.enabled = false;
		// Colliders are turned off too, so hidden buttons cannot be clicked; exactly one button
		// ends up active.
		nextButton.collider.enabled = false;
		startButton.renderer.enabled = false;
		startButton.collider.enabled = false;
		okButton.renderer.enabled = false;
		okButton.collider.enabled = false;

		// ボタンの種類別に表示を見せる.
		switch (buttonType)
		{
			// 次へ.
			case ButtonType.Next:
				nextButton.renderer.enabled = true;
				nextButton.collider.enabled = true;
				break;
			// 開始.
			case ButtonType.Start:
				startButton.renderer.enabled = true;
				startButton.collider.enabled = true;
				break;
			// OK.
			case ButtonType.OK:
				okButton.renderer.enabled = true;
				okButton.collider.enabled = true;
				break;
		}
		
	}

	/// <summary>
	/// 文章をリセットする.
	/// </summary>
	public void ResetText()
	{
		texts = new List<string>();
		textTypes = new List<TextType>();
	}

	/// <summary>
	/// 文章を追加する.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="textType">Text type.</param>
	public void AddText(string text, TextType textType)
	{
		// texts and textTypes are read with the same index, so they must always be added together.
		texts.Add(text);
		textTypes.Add(textType);
	}
	
}
