/*
 * Draws one message window with Unity's immediate-mode GUI, laid out by one of several WindowType
 * layouts. Show stores the message, placement, background, layout and optional title in fields and
 * makes the popup visible. OnGUI then rebuilds the whole window from those fields on every GUI
 * call. WindowClose stamps the current time and starts a fade, which OnGUI turns into an alpha
 * falling to zero over half a second before Visible is cleared. A coroutine started in Awake flips
 * bolBlink every half second to make the Next button blink, and an invisible button over the
 * bottom-right corner lets a tap close the window even while Next is hidden.
 */
using UnityEngine;
using System;
using System.Collections;
using Numer0n;

public class QuestInfoPopup : MonoBehaviour {

	/// <summary>
	/// The aliases share the value of Blue or Black, so OnGUI treats them the same; any value other
	/// than Blue draws the Quest_Window2 texture.
	/// </summary>
	public enum BGWindow{
		Blue,
		Black,
		MENU = Blue,
		SHOW = Blue,
		Popup = Blue,
		Cover = Black,
	}

	/// <summary>
	/// Each alias shares a value with one of the first ten members and is drawn exactly like it;
	/// for example, YesNo gets the centered OK button of IconOK.
	/// </summary>
	public enum WindowType{
		Default,
		IconNext,
		IconOK,
		Dialog,
		Reduced,
		CenterOK,
		Present,
		PresentItem,
		Title,
		QuestPresent,
		YES_ONLY = IconOK,
		OK_ONLY = CenterOK,
		NORMAL = Default,
		NonButton = Default,
		OnlyNext = Default,
		QSolidOnly = Reduced,
		YesNo = IconOK,
		EatBite = CenterOK,
	}

	/// <summary>
	/// Time WindowClose was called; while bolClosing is true, OnGUI measures the fade from it.
	/// </summary>
	private DateTime dtmClose = new DateTime();
	private bool bolClosing = false;

	/// <summary>
	/// Opacity applied to all drawing through GUI.color; Show resets it to 1.
	/// </summary>
	float fAlpha = 1.0f;

	/// <summary>
	/// Window top and height overrides in client units; zero or negative keeps the defaults
	/// computed in OnGUI.
	/// </summary>
	int intTop;
	int intHeight;
	/// <summary>
	/// Message offset below the window top; the Reduced layout uses it minus 20 and the Title
	/// layout doubles it.
	/// </summary>
	int msgPaddingY = 100;
	int buttonPaddingY = 20;
	/// <summary>
	/// Added to the Next button's x, so the negative value puts the button 20 units left of the
	/// window's right edge.
	/// </summary>
	int buttonPaddingX = -20;

	BGWindow background = BGWindow.Blue;
	WindowType windowType = WindowType.Default;
	TextAnchor textAnchor = TextAnchor.MiddleCenter;
	LangMsg titleMsg;

	int fontSize = 21;

	/// <summary>
	/// A single transparent pixel built in Awake, used as the image of the invisible close button.
	/// </summary>
	private Texture2D transButton;
	/// <summary>
	/// Size of the invisible close button; its rect starts 100 units up and left of the window's
	/// bottom-right corner, so half of it lies outside the window.
	/// </summary>
	int nextBtnFixHeight = 200;
	int nextBtnFixWidth = 200;

	/// <summary>
	/// Toggled by BlinkCoroutine; the Next button is drawn, and can be pressed, only while this is
	/// true.
	/// </summary>
	bool bolBlink = false;
	//－－－－－－－－－－－－－－－－－－－－－－－－－
	// getter・setter
	//－－－－－－－－－－－－－－－－－－－－－－－－－

	public LangMsg QuestInfo {get;set;}

	// 有効かどうかを返す
	public bool Enable { get; set; }
	public bool Visible { get; set; }

	//－－－－－－－－－－－－－－－－－－－－－－－－－
	// public
	//－－－－－－－－－－－－－－－－－－－－－－－－－

	// メッセージを表示する
	public void Show(LangMsg qInfo) {
		// Passing -1 for top and height keeps the default placement and size.
		Show(qInfo, -1, -1, BGWindow.Blue, WindowType.Default, TextAnchor.MiddleCenter);
	}

	// タイトルを表示する
	public void Show(LangMsg qInfo, int top , int ht, BGWindow bg, WindowType wt, TextAnchor ta) {
		// Uses Quest_Prize as the title image; only the Title, PresentItem and QuestPresent
		// layouts draw a title.
		Show(qInfo, top, ht, bg, wt, ta, LangMsg.Quest_Prize);
	}

	// タイトルを表示する
	public void Show(LangMsg qInfo, int top , int ht, BGWindow bg, WindowType wt, TextAnchor ta, LangMsg title) {
		QuestInfo = qInfo;
        Visible = true;
		// Clearing the fade state lets Show cancel a close that is still fading out, so the window
		// returns at full opacity.
		bolClosing = false;
		fAlpha = 1f;
		intTop = top;
		intHeight = ht;
		background = bg;
		windowType = wt;
		textAnchor = ta;
		titleMsg = title;
	}

	//－－－－－－－－－－－－－－－－－－－－－－－－－
	// private
	//－－－－－－－－－－－－－－－－－－－－－－－－－

	// Awake
	void Awake() {
		// The blink loop runs for the component's lifetime, whether or not the popup is visible.
		StartCoroutine(BlinkCoroutine());
		// A 1x1 texture with alpha 0 gives the corner button a hit area without any visible image.
		transButton = new Texture2D(1,1);
		transButton.SetPixel(0,0,new Color(0,0,0,0));
		transButton.Apply();
	}

	void OnGUI() {

		if(Visible == false){
			return;
		}

		// Maps the fixed client coordinate space used by every position below onto the screen.
		GUI.matrix = CommonFunc.GetClientMatrix();
		// A lower depth draws this window above GUI elements with a higher depth.
		GUI.depth = -10;

		if(bolClosing){
			TimeSpan tS = DateTime.Now - dtmClose;
			// Alpha falls by 2 per second: 0.25 s after WindowClose it is 0.5, and at 0.5 s it
			// reaches 0. The call that reaches 0 still draws, invisibly, before Visible goes
			// false.
			fAlpha = 1.0f - (float)tS.TotalSeconds * 2;
			if (fAlpha <= 0){
				bolClosing = false;
                Visible = false;
            }
		}

		GUI.color = new Color(1.0f,1.0f,1.0f,fAlpha);

		Rect rectCenter;
		LangMsg window;

		if(background == BGWindow.Blue){
			window = LangMsg.Quest_Window;
			rectCenter = LangManager.GetCenter(LangMsg.Quest_Window);
		}else{
			window = LangMsg.Quest_Window2;
			rectCenter = LangManager.GetCenter(LangMsg.Quest_Window2);
		}
		// By default the window sits 200 units above the texture's centered position. A positive
		// intTop replaces y outright and discards that shift: a centered y of 500 becomes 300, but
		// intTop 150 gives 150.
		rectCenter.y -= 200;
		if(intHeight > 0){
			rectCenter.height = intHeight;
		}
		if(intTop > 0){
			rectCenter.y = intTop;
		}
		int nMsgX = 0;

		// Centered text is anchored at the client's horizontal middle; any other anchor starts 10
		// units inside the window's left edge.
		if(textAnchor == TextAnchor.MiddleCenter){
			nMsgX = CommonFunc.ClientWidth / 2 ;
		}else{
			nMsgX = (int)rectCenter.x + 10;
		}

		LangManager.Draw(window, rectCenter);

		if(windowType == WindowType.Default){
			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX,
			                     (int)(rectCenter.y + msgPaddingY),textAnchor);

			// The Next button's bottom-right corner is inset from the window's bottom-right corner
			// by its own texture size plus 20 units each way.
			if(bolBlink){
				bool bret = LangManager.DrawButton(LangMsg.Quest_Next,
				                       (int)rectCenter.xMax - LangManager.GetTextureWidth(LangMsg.Quest_Next)  + buttonPaddingX,
				                       (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.Quest_Next)  - buttonPaddingY);
				if(bret){
					WindowClose();
				}
			}
			// An invisible button covers the corner region, so tapping where the Next button sits
			// closes the window even during the blink's off phase.
			if(GUI.Button(new Rect((int)rectCenter.xMax - 100,(int)rectCenter.yMax -100,nextBtnFixWidth,nextBtnFixHeight),transButton,GUIStyle.none)){
				WindowClose();
			}

		}else if(windowType == WindowType.Title){
			// Centered by the width of Quest_Title01 rather than titleMsg, so a title image of
			// another width is off-center by half the difference.
			LangManager.DrawLabel(titleMsg,(CommonFunc.ClientWidth - LangManager.GetTextureWidth(LangMsg.Quest_Title01))/2,(int)rectCenter.y + 20);

			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX + 10,
			                     (int)(rectCenter.y + (msgPaddingY * 2)),textAnchor);

			if(bolBlink){
				bool bret = LangManager.DrawButton(LangMsg.Quest_Next,
				                                   (int)rectCenter.xMax - LangManager.GetTextureWidth(LangMsg.Quest_Next)  + buttonPaddingX,
				                                   (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.Quest_Next)  - buttonPaddingY);
				if(bret){
					WindowClose();
				}
			}
			if(GUI.Button(new Rect((int)rectCenter.xMax - 100,(int)rectCenter.yMax -100,nextBtnFixWidth,nextBtnFixHeight),transButton,GUIStyle.none)){
				WindowClose();
			}

		}else if(windowType == WindowType.Reduced){

			// Same as Default, except the message sits 20 units higher.
			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX,
			                     (int)(rectCenter.y + msgPaddingY - 20),textAnchor);

			if(bolBlink){
				bool bret = LangManager.DrawButton(LangMsg.Quest_Next,
				                                   (int)rectCenter.xMax - LangManager.GetTextureWidth(LangMsg.Quest_Next)  + buttonPaddingX,
				                                   (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.Quest_Next)  - buttonPaddingY);
				if(bret){
					WindowClose();
				}
			}
			if(GUI.Button(new Rect((int)rectCenter.xMax - 100,(int)rectCenter.yMax -100,nextBtnFixWidth,nextBtnFixHeight),transButton,GUIStyle.none)){
				WindowClose();
			}

		}else if (windowType == WindowType.Dialog){

			// Dialog draws only the text, at the window's vertical middle, with no button, so it
			// closes only when other code calls WindowClose.
			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX,
			                     (int)(rectCenter.y + (rectCenter.height/2)),textAnchor);

		}else if (windowType == WindowType.IconOK){
			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX,
			                     (int)(rectCenter.y + msgPaddingY),textAnchor,Color.white,true);

			// The OK button is centered horizontally and lifted 20 units above the window bottom;
			// unlike Next, it does not blink.
			if(LangManager.DrawButton(LangMsg.OkButton,(CommonFunc.ClientWidth -
			                                            LangManager.GetTextureWidth(LangMsg.OkButton)) / 2,
			                          (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.OkButton) - buttonPaddingY)){
				WindowClose();
			}
		}else if (windowType == WindowType.CenterOK){
			// Differs from IconOK only by this 10-unit shift of the message.
			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX + 10,
			                     (int)(rectCenter.y + msgPaddingY),textAnchor,Color.white,true);
			
			if(LangManager.DrawButton(LangMsg.OkButton,(CommonFunc.ClientWidth -
			                                            LangManager.GetTextureWidth(LangMsg.OkButton)) / 2,
			                          (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.OkButton) - buttonPaddingY)){
				WindowClose();
			}
		}else if (windowType == WindowType.IconNext){

			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX,
			                     (int)(rectCenter.y + msgPaddingY),textAnchor,Color.white,true);


			// The Quest_Present header is centered across the window's top edge, above the
			// message.
			LangManager.DrawLabel(LangMsg.Quest_Present,(CommonFunc.ClientWidth - LangManager.GetTextureWidth(LangMsg.Quest_Present)) / 2,
			                      (int)rectCenter.y);
			
			if(bolBlink){
				bool bret = LangManager.DrawButton(LangMsg.Quest_Next,
				                                   (int)rectCenter.xMax - LangManager.GetTextureWidth(LangMsg.Quest_Next) + buttonPaddingX,
				                                   (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.Quest_Next) - buttonPaddingY);
				if(bret){
					WindowClose();
				}
			}
			if(GUI.Button(new Rect((int)rectCenter.xMax - 100,(int)rectCenter.yMax -100,nextBtnFixWidth,nextBtnFixHeight),transButton,GUIStyle.none)){
				WindowClose();
			}
		}else if (windowType == WindowType.Present){

			int intY = (int)rectCenter.y + 6;
			// The header is drawn at 80% size; starting 0.4 of its width left of center keeps the
			// scaled image centered.
			LangManager.DrawLabel(LangMsg.Quest_Present,new Rect((int)((CommonFunc.ClientWidth / 2) - LangManager.GetTextureWidth(LangMsg.Quest_Present) * 0.4f),
			                                            intY,
			                                            (int)(LangManager.GetTextureWidth(LangMsg.Quest_Present) * 0.8f),
			                                            (int)(LangManager.GetTextureHeight(LangMsg.Quest_Present) * 0.8f)));

			
			// Moves below the scaled header plus a 25-unit gap; Present shows no message text,
			// only the chip and ticket rows.
			intY += (int)(LangManager.GetTextureHeight(LangMsg.Quest_Present) * 0.8f) + 25;

			// Always shows 10 chips and 1 ticket, shifted 30 units right.
			DrawChipTicket(10,1,intY,30);
			
			if(LangManager.DrawButton(LangMsg.OkButton,(CommonFunc.ClientWidth -
			                                            LangManager.GetTextureWidth(LangMsg.OkButton)) / 2,
			                          (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.OkButton) - buttonPaddingY)){
				WindowClose();
			}
		}else if (windowType == WindowType.PresentItem){

			int intY = (int)rectCenter.y + 20;
			LangManager.DrawLabel(LangMsg.Quest_Title06,(CommonFunc.ClientWidth - LangManager.GetTextureWidth(LangMsg.Quest_Title06))/2,intY);
			intY += LangManager.GetTextureHeight(LangMsg.Quest_Title06) + 50;

			LangManager.DrawText(LangManager.GetUseWording(QuestInfo),NmLang.ja,fontSize,nMsgX + 10,
			                     intY,textAnchor);
			intY += 50;

			// For these two items, the item image is shown with a count of 1; every other title
			// falls back to the chip and ticket rows.
			if(titleMsg == LangMsg.UseShuffleEnable || titleMsg == LangMsg.UseHighLowEnable){
				LangManager.DrawLabel(titleMsg,(CommonFunc.ClientWidth - LangManager.GetTextureWidth(titleMsg))/2,intY);

				LangManager.DrawText("X 1",NmLang.ja,36, (CommonFunc.ClientWidth / 2) + (LangManager.GetTextureWidth(titleMsg)/2) + 20,
				                     intY + LangManager.GetTextureHeight(titleMsg) / 2,Color.white,true);

			}else{
				DrawChipTicket(10,1,intY,30);
			}



			if(bolBlink){
				bool bret = LangManager.DrawButton(LangMsg.Quest_Next,
				                                   (int)rectCenter.xMax - LangManager.GetTextureWidth(LangMsg.Quest_Next)  + buttonPaddingX,
				                                   (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.Quest_Next)  - buttonPaddingY);
				if(bret){
					WindowClose();
				}
			}
			if(GUI.Button(new Rect((int)rectCenter.xMax - 100,(int)rectCenter.yMax -100,nextBtnFixWidth,nextBtnFixHeight),transButton,GUIStyle.none)){
				WindowClose();
			}
		}else if(windowType == WindowType.QuestPresent){

			int intY = (int)rectCenter.y + 6;
			LangManager.DrawLabel(LangMsg.Quest_Present,(CommonFunc.ClientWidth - LangManager.GetTextureWidth(LangMsg.Quest_Present))/2,intY);
			intY += LangManager.GetTextureHeight(LangMsg.Quest_Present) + 20;

			// The rect is half the image's size but starts where the full-size image would be
			// centered. The scaled image therefore ends at the client's center, and its X 1 count
			// starts 20 units right of it.
			LangManager.DrawLabel(titleMsg,new Rect((CommonFunc.ClientWidth - LangManager.GetTextureWidth(titleMsg)) / 2,intY,
			                              LangManager.GetTextureWidth(titleMsg) / 2,
			                              LangManager.GetTextureHeight(titleMsg) / 2));

			LangManager.DrawText("X 1",NmLang.ja,36, (CommonFunc.ClientWidth / 2) + 20,
			                     intY + LangManager.GetTextureHeight(titleMsg) / 4,Color.white,true);

			intY += LangManager.GetTextureHeight(titleMsg) / 2 + 10;

			// The gold and ticket icons end at the client's center, with their counts 20 units to
			// its right.
			LangManager.DrawLabel(LangMsg.Quest_Gold,(CommonFunc.ClientWidth / 2) - LangManager.GetTextureWidth(LangMsg.Quest_Gold)
			                      ,intY);
			LangManager.DrawText("X 10",NmLang.ja,36, (CommonFunc.ClientWidth / 2) + 20,
			                     intY + LangManager.GetTextureHeight(LangMsg.Quest_Gold) / 2 - 10,Color.white,true);

			intY += LangManager.GetTextureHeight(LangMsg.Quest_Gold) + 10;

			LangManager.DrawLabel(LangMsg.Quest_Ticket,(CommonFunc.ClientWidth / 2) - LangManager.GetTextureWidth(LangMsg.Quest_Ticket)
			                      ,intY);

			LangManager.DrawText("X 1",NmLang.ja,36, (CommonFunc.ClientWidth / 2) + 20,
			                     intY + LangManager.GetTextureHeight(LangMsg.Quest_Ticket)/2,Color.white,true);

			if(LangManager.DrawButton(LangMsg.OkButton,(CommonFunc.ClientWidth -
			                                            LangManager.GetTextureWidth(LangMsg.OkButton)) / 2,
			                          (int)rectCenter.yMax - LangManager.GetTextureHeight(LangMsg.OkButton) - buttonPaddingY)){
				WindowClose();
			}
		}
	}

	// チップチケット
	private void DrawChipTicket(int chip ,int ticket, int topPadding,int leftPadding){

		// 獲得チップを表示
		LangManager.DrawLabel(LangMsg.Quest_Chip,leftPadding + CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.Quest_Chip)
		                      ,topPadding);

		// In each row, the icon ends at leftPadding plus the client's center. The caption fills a
		// 30-unit-tall rect from leftPadding to 20 units left of the icon, and the X count starts
		// 20 units right of that center.
		LangManager.DrawLabel(LangMsg.Quest_Chip_Label,new Rect(leftPadding,
		                                            topPadding + LangManager.GetTextureHeight(LangMsg.Quest_Chip) / 2 - 10,
		                                            CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.Quest_Chip) - 20,
		                                            30));

		LangManager.DrawText("X " + chip.ToString(),NmLang.ja,36, leftPadding + CommonFunc.ClientWidth / 2 + 20,
		                     topPadding + LangManager.GetTextureHeight(LangMsg.Quest_Chip)/2 - 10,Color.white,true);

		// The ticket row starts 10 units below the chip icon.
		topPadding += LangManager.GetTextureHeight(LangMsg.Quest_Chip) + 10;

		
		// 獲得チケットを表示
		LangManager.DrawLabel(LangMsg.Quest_Ticket,leftPadding + CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.Quest_Ticket)
		                      - 11,topPadding);

		// The ticket row's icon, caption end and count all sit 11 units further left than in the
		// chip row.
		LangManager.DrawLabel(LangMsg.Quest_Ticket_Label,new Rect(leftPadding,
		                                    topPadding + LangManager.GetTextureHeight(LangMsg.Quest_Ticket) / 2 - 10,
		                                    CommonFunc.ClientWidth / 2 - LangManager.GetTextureWidth(LangMsg.Quest_Ticket) - 31,
		                                    30));

		LangManager.DrawText("X " + ticket.ToString(),NmLang.ja,36, leftPadding + CommonFunc.ClientWidth / 2 + 9,
		                     topPadding + LangManager.GetTextureHeight(LangMsg.Quest_Ticket)/2 - 10,Color.white,true);
	}

	public void WindowClose(){
		// Calling this again during a fade restarts the half-second fade from the new time.
		dtmClose = DateTime.Now;
		bolClosing = true;
	}

	// 点滅用コルーチン
	private IEnumerator BlinkCoroutine()
	{
		while(true){
			// Half-second period, so the Next button is shown for 0.5 s and hidden for 0.5 s.
			yield return new WaitForSeconds( 0.5f );
			bolBlink = !bolBlink;
		}
	}
}
