/*
 * Browses every LangMsg wording one entry at a time so each can be checked in Japanese, English
 * and Korian. Start counts the LangMsg names to bound the browse index, selects Japanese and loads
 * the GUI font. Each OnGUI pass then draws a header with the entry number and language name, a
 * footer of controls, and the current entry. The footer buttons change the shared state: entry
 * index, language, font size and horizontal text offset. The header and body read that state on
 * the same pass.
 */
using UnityEngine;
using System;

public class LanguageViewerScript : MonoBehaviour {
	//文字列(Japanese)
	public string Japanese;
	//文字列(English)
	public string English;
	//文字列(Korian)
	public string Korian;
	//読み込みエラー
	public string ReadError;

	//GUI描画文字列
	private const string strTextSizeUp = "Size Up";
	//GUI描画文字列
	private const string strTextSizeDown = "Size Down";

	//GUI描画文字列
	public string SwitchLanguage = "Switch Lang";

	//表示位置
	private int intIndex = 0;
	//言語総数
	private int intLangNum;

	//GUI文字列の大きさ
	private int intFontSize = 26;

	//選択言語(0:Japanese 1:English 2:Korian)
	private NmLang nmLang;

	/// <summary>
	/// Horizontal pixel offset for body text; the Left, Right and Reset buttons change it.
	/// </summary>
	private int intDrawLeft = 0;
	private Font fontGUI;

	// Use this for initialization
	void Start () {
		intIndex = 0;
		// The number of enum names is the upper bound for browsing, so intIndex stays within 0 to
		// intLangNum - 1.
		intLangNum = Enum.GetNames (typeof(LangMsg)).Length;
		nmLang = NmLang.dnsLangJP;
		LangManager.SetCurrentLanguage (nmLang);
		// Loaded once here; OnGUI assigns it to the button and label skins on every pass.
		fontGUI = Resources.Load ("Font/font_jp_20") as Font;
	}

	void Update () {
	}

	void OnGUI () {
		GUI.matrix = CommonFunc.GetClientMatrix ();
		GUI.skin.button.font = fontGUI;
		GUI.skin.label.font = fontGUI;
		//Header
		DrawHeader ();
		//Footer
		DrawFooter ();
		//Body
		DrawBody ();
	}

	/// <summary>
	/// ヘッダー部分
	/// </summary>
	void DrawHeader () {
		// With intIndex 4 this shows "No.5 " followed by the name of LangMsg value 4, so the
		// displayed number is one-based.
		string DisplayNo = string.Format ("No.{0} {1}", intIndex + 1, (LangMsg)intIndex);
		LangManager.DrawText (DisplayNo, NmLang.dnsLangID, 20, 10, 45, TextAnchor.MiddleLeft);

		//言語名
		string WriteData = string.Empty;
		// Picks the inspector-set language name that matches the selected language.
		switch (nmLang) {
		case NmLang.dnsLangJP:
			WriteData = this.Japanese;
			break;
		case NmLang.dnsLangEN:
			WriteData = this.English;
			break;
		case NmLang.dnsLangKO:
			WriteData = this.Korian;
			break;
		}
		
		LangManager.DrawText (WriteData, NmLang.dnsLangID, 20, CommonFunc.ClientWidth - 140, 45, TextAnchor.MiddleRight);
	}
	
	/// <summary>
	/// 表示部分
	/// </summary>
	void DrawBody () {

		int intPosY = 100;

		try {
			LangMsg lng = (LangMsg)intIndex;
			// Image wordings are drawn as a button centred horizontally, with only the Y set to
			// 100. Text wordings use the adjustable font size and left offset.
			if(LangManager.GetWordingKind(lng) == WordingDataContainer.WordingKind.Image) {
				Rect rc = LangManager.GetCenter(lng);		//Y座標は指定しない
				rc.y = intPosY;
				LangManager.DrawButton (lng, rc);
			}
			else {
				LangManager.DrawText (lng, intFontSize, intDrawLeft, intPosY, TextAnchor.UpperLeft);
			}
		}
		catch {
			// Any exception while drawing the entry shows the ReadError string at the same
			// position.
			LangManager.DrawText (ReadError, NmLang.dnsLangID, intFontSize, intDrawLeft, intPosY);
		}

	}
	
	/// <summary>
	/// フッター
	/// </summary>
	void DrawFooter () {
		int intPosY = CommonFunc.ClientHeight - 90;

		// Rows are stacked upward from the move buttons: offset controls 300 px above them,
		// language and size controls 150 px above. Buttons are 150 wide with 10 px gaps, giving x
		// = 10, 170 and 330.
		Rect rect = new Rect (10, intPosY - 300, 150, 100);
		//ラベル位置変更
		if (GUI.RepeatButton (rect, "Left")) {
			// RepeatButton returns true on every frame it is held, so the text keeps sliding one
			// pixel per frame.
			intDrawLeft--;
		}
		rect.x = rect.x + rect.width + 10;
		if (GUI.RepeatButton (rect, "Right")) {
			intDrawLeft++;
		}
		rect.x = rect.x + rect.width + 10;
		if (GUI.Button (rect, "Reset")) {
			intDrawLeft = 0;
		}

		//言語切り替え
		rect = new Rect (10, intPosY - 150, 150, 100);
		if (GUI.Button (rect, this.SwitchLanguage)) {
			// Cycles JP → EN → KO → JP; any other value falls back to Japanese.
			switch (nmLang) {
			case NmLang.dnsLangJP:
				nmLang = NmLang.dnsLangEN;
				break;
			case NmLang.dnsLangEN:
				nmLang = NmLang.dnsLangKO;
				break;
			default:
				nmLang = NmLang.dnsLangJP;
				break;
			}
			LangManager.SetCurrentLanguage (nmLang);
		}
		rect.x = rect.x + rect.width + 10;
		//文字表示大
		if (GUI.Button (rect, strTextSizeUp)) {
			intFontSize = intFontSize + 2;
		}
		//文字表示小
		rect.x = rect.x + rect.width + 10;
		if (GUI.Button (rect, strTextSizeDown)) {
			intFontSize = intFontSize - 2;
		}

		//移動ボタン
		if (GUI.Button (new Rect (10, intPosY, 80, 80), "<<<")) {
			// Clamped at 0, so pressing <<< at index 42 lands on 0, not -58.
			intIndex -= 100;
			if( intIndex < 0 ) intIndex = 0;
			// Each of the six move buttons calls UnloadAllTexture, even when clamping leaves
			// intIndex unchanged.
			LangManager.UnloadAllTexture();
		}
		if (GUI.Button (new Rect (100, intPosY, 80, 80), "<<")) {
			intIndex -= 10;
			if( intIndex < 0 ) intIndex = 0;
			LangManager.UnloadAllTexture();
		}
		if (GUI.Button (new Rect (190, intPosY, 80, 80), "<")) {
			intIndex--;
			if( intIndex < 0 ) intIndex = 0;
			LangManager.UnloadAllTexture();
		}

		if (GUI.Button (new Rect (CommonFunc.ClientWidth - 270, intPosY, 80, 80), ">")) {
			intIndex++;
			// With 250 names and intIndex 245, ">>" gives 255, which is clamped to 249.
			if( intIndex >= intLangNum ) intIndex = intLangNum - 1;
			LangManager.UnloadAllTexture();
		}
		if (GUI.Button (new Rect (CommonFunc.ClientWidth - 180, intPosY, 80, 80), ">>")) {
			intIndex += 10;
			if( intIndex >= intLangNum ) intIndex = intLangNum - 1;
			LangManager.UnloadAllTexture();
		}
		if (GUI.Button (new Rect (CommonFunc.ClientWidth - 90, intPosY, 80, 80), ">>>")) {
			intIndex += 100;
			if( intIndex >= intLangNum ) intIndex = intLangNum - 1;
			LangManager.UnloadAllTexture();
		}
	}
}
