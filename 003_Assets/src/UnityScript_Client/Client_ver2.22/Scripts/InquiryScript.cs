/*
 * Shows inquiry instructions and a button that opens a mail draft to support, with the player's
 * user ID as the subject and today's date in the body. A back button returns to the information
 * scene.
 */
using UnityEngine;
using Numer0n.Core.App;
using Numer0n.Core;

/// <summary>
/// お問い合わせスクリプト
/// </summary>
public class InquiryScript : MonoBehaviour {
	private SceneChanger comSceneChanger = null;
	private Numer0nSetting comNmSetting = null;
	private MessageBox comMsgBox = null;
	public AudioSource gAudio;

	private PlayerInfo player;

	void Awake() {
		comSceneChanger = GetComponent("SceneChanger") as SceneChanger;
		comNmSetting = GetComponent("Numer0nSetting") as Numer0nSetting;
		comMsgBox = GetComponent("MessageBox") as MessageBox;
	}

	void Start() {
		// The player info is read once when the scene starts and reused for the mail subject.
		player = Numer0nSystem.Numer0nApp.PlayerInfo;
		gAudio.audio.mute = !comNmSetting.EnableBGM;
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

		//メッセージ
		int x = CommonFunc.ClientWidth / 2;
		int y = CommonFunc.GetYFromPercent(30.0f);
		LangManager.Draw(LangMsg.LANG477, x, y);
		x = CommonFunc.ClientWidth / 2;
		// The messages step down from 30% of the height, first by 90 and then by 100 per item.
		y += 90;
		LangManager.Draw(LangMsg.LANG478, x, y);
		x = LangManager.GetLeftCenter(LangMsg.LANG481);
		y += 100;
		
		//件名・本文を自動で追加
		if (LangManager.Draw(LangMsg.LANG481, x, y))
		{
			// Formats today's date as year/month/day to put at the end of the mail body.
			string nowDate = System.DateTime.Now.ToString("yyyy/MM/dd");
			
			string userID;
			// A player with an empty ID is shown as "guest" in the subject.
			if (player.UserID.ToString() == string.Empty)
			{
				userID = "guest";
			}
			else
			{
				userID = player.UserID.ToString();
			}
			
			// Each %0d%0a is an encoded line break, so the body starts with an empty line, then
			// "---", then the date.
			Application.OpenURL("mailto:support@app-support.example"
			                    + "?subject=" + userID + "&body=%0d%0a---%0d%0a" + nowDate);
		}
		
		x = CommonFunc.ClientWidth / 2;
		y += 100;
		LangManager.Draw(LangMsg.LANG479, x, y);
		
		//戻るボタン
		Rect recButton_back = LangManager.GetCenter(LangMsg.LANG009);
		recButton_back.y = CommonFunc.ClientHeight - 50 - recButton_back.height;
		if (LangManager.Draw(LangMsg.LANG009, recButton_back)) {
			//情報画面に戻る
			comSceneChanger.Change("Information");
		}
	}
	
	void OnDestroy() {
		LangManager.ReleaseAll();
		Resources.UnloadUnusedAssets();
	}
}
