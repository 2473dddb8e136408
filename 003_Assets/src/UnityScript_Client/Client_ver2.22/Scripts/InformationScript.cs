/*
 * Shows an information menu with buttons that open the terms of use, the commercial-law notice,
 * the privacy policy and the gold notice in the browser. Other buttons go to the inquiry scene or
 * back to the other menu. The language is read once in Start, and it decides which page the terms,
 * privacy and gold links open.
 */
using UnityEngine;

/// <summary>
/// 情報スクリプト
/// </summary>
public class InformationScript : MonoBehaviour {
	private SceneChanger comSceneChanger = null;
	private Numer0nSetting comNmSetting = null;
	private NmLang nmLang;
	public AudioSource gAudio;

	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
	}

	void Start() {
		gAudio.audio.mute = !comNmSetting.EnableBGM;
		// The language is read only once here, so the links follow the language that was active
		// when the scene started.
		nmLang = LangManager.GetCurrentLanguage();
	}

	void Update() {
	}

	void OnGUI() {
		GUI.matrix = CommonFunc.GetClientMatrix();

		//背景表示
		Rect recTmponBack = new Rect(0, 0, CommonFunc.ClientWidth, CommonFunc.ClientHeight + 5);
		LangManager.DrawLabel(LangMsg.LANG337, recTmponBack);

		//機能名表示
		Rect recCenterFunctionName = LangManager.GetCenter(LangMsg.LANG471);
		recCenterFunctionName.y = CommonFunc.GetYFromPercent(5);
		LangManager.DrawLabel(LangMsg.LANG471, recCenterFunctionName);

		//リンクボタン_利用規約
		float top = 30;
		Rect recButton_01 = LangManager.GetCenter(LangMsg.LANG472);
		recButton_01.y = CommonFunc.GetYFromPercent(top);
		if (LangManager.Draw(LangMsg.LANG472, recButton_01)) {
			OnClickAgreement();
		}

		//リンクボタン_特定商取引法
		top += 10;
		Rect recButton_02 = LangManager.GetCenter(LangMsg.LANG473);
		recButton_02.y = CommonFunc.GetYFromPercent(top);
		if (LangManager.Draw(LangMsg.LANG473, recButton_02)) {
			OnClickOmmercialLaw();
		}

		//リンクボタン_プライバシーポリシー
		top += 10;
		Rect recButton_03 = LangManager.GetCenter(LangMsg.LANG474);
		recButton_03.y = CommonFunc.GetYFromPercent(top);
		if (LangManager.Draw(LangMsg.LANG474, recButton_03)) {
			OnClickPrivacyPolicy();
		}

		//リンクボタン_ゴールド還元不可
		top += 10;
		Rect recButton_04 = LangManager.GetCenter(LangMsg.LANG476);
		recButton_04.y = CommonFunc.GetYFromPercent(top);
		if (LangManager.Draw(LangMsg.LANG476, recButton_04))
		{
			OnClickGoldNotReflect();
		}
		
		//お問い合わせ
		top += 10;
		Rect recButton_05 = LangManager.GetCenter(LangMsg.LANG475);
		recButton_05.y = CommonFunc.GetYFromPercent(top);
		if (LangManager.Draw(LangMsg.LANG475, recButton_05)) {
			//お問い合わせ画面へ遷移
			comSceneChanger.Change("Inquiry");
		}
		
		//戻るボタン
		Rect recButton_back = LangManager.GetCenter(LangMsg.LANG009);
		// The back button sits 50 above the bottom of the client area.
		recButton_back.y = CommonFunc.ClientHeight - 50 - recButton_back.height;
		if (LangManager.Draw(LangMsg.LANG009, recButton_back)) {
			//その他メニューに戻る
			comSceneChanger.Change("OtherMenu");
		}
	}
	/// <summary>
	/// 　利用規約を開く.
	/// </summary>
	private void OnClickAgreement()
	{
		string url;
		// English and Korean each have their own page; any other language gets the default page.
		switch (nmLang)
		{
		case NmLang.ENGLISH:
			url = "http://app-support.example/policies_en";
			break;
		case NmLang.KOREAN:
			url = "http://app-support.example/policies_ko";
			break;
		default:
			url = "http://app-support.example/policies";
			break;
		}
		
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// 特定商取引法を開く.
	/// </summary>
	private void OnClickOmmercialLaw()
	{
		// This link does not use the switch on nmLang; LangManager supplies the address instead.
		string url = LangManager.GetTokushouhouURL();
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// プライバシーポリシーを開く.
	/// </summary>
	private void OnClickPrivacyPolicy()
	{
		string url;
		switch (nmLang)
		{
		case NmLang.ENGLISH:
			url = "http://app-support.example/privacy_en";
			break;
		case NmLang.KOREAN:
			url = "http://app-support.example/privacy_ko";
			break;
		default:
			url = "http://app-support.example/privacy";
			break;
		}
		
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// ゴールド還元不可説明文を開く.
	/// </summary>
	private void OnClickGoldNotReflect()
	{
		string url;
		switch (nmLang)
		{
		case NmLang.ENGLISH:
			url = "http://app-support.example/gold_en";
			break;
		case NmLang.KOREAN:
			url = "http://app-support.example/gold_ko";
			break;
		default:
			url = "http://app-support.example/gold";
			break;
		}
		
		Application.OpenURL(url);
	}

	void OnDestroy() {
		// Frees language assets and unused resources when leaving the scene.
		LangManager.Release();
		Resources.UnloadUnusedAssets();
	}
}
