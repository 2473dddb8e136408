/*
 * Draws a centered window for a room-selection error that depends on a choice string. The window
 * holds a possession label, a wording label, a shop button, a back button and, for most choices,
 * an hours-and-minutes countdown to the next midnight. makeRoomErrInfo saves the language and
 * choice in fields and passes fnDispSubWindow to GUI.Window. The window callback reads those
 * fields and records the clicked button in strBtn, which makeRoomErrInfo returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomErrScript : MonoBehaviour {
	private string strBtn;
	private string astrLng;
	private string astrChoice;

	private static Dictionary<string, int> hc;

	public GUIStyle TimeStyle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Returns the strBtn value that fnDispSubWindow last wrote: "shopbtn", "backbtn" or "false",
	/// or null before the window has ever run.
	/// </summary>
	public string makeRoomErrInfo(string strLng, int aWindowId, string strChoice)
	{
		astrLng = strLng;
		astrChoice = strChoice;

		// Windowスタイルを取得
		NmStyle winstyle = MngStyle.GetStyle(StyleName.Window);
                // ウィンドウのサイズを取得
                Rect area = MngStyle.GetCenter(StyleName.Window);
                
                // ウィンドウ生成
        GUI.Window(aWindowId++, area, fnDispSubWindow, string.Empty, winstyle.GUIStyle);

		return strBtn;

	}
	#region 10.01.05 refactoring 
	public void fnDispSubWindow(int winID)
	{
		// Time left until the next midnight on the system clock; for example, 21:15:30 gives
		// tomorrow 00:00, a span of 2:44:30, so the labels show "2" and "44".
		System.DateTime now = Numer0n.Core.Numer0nSystem.Instance.DateTime;
		System.DateTime tomorrow = now.AddDays(1).Date;
		System.TimeSpan ts = tomorrow - now;

		string strHours = ts.Hours.ToString();
		string strMinutes = ts.Minutes.ToString();
		
		NmStyle winstyle = MngStyle.GetStyle(StyleName.Window);

		StyleName possessionStyle;
		StyleName wordStyle;
		StyleName timeStyle;

		// Any choice other than the three named ones, including "chipticiket", takes the default
		// styles; "gold" is the only case with no countdown.
		switch(astrChoice)
		{
		case "ticket":
			possessionStyle = StyleName.RoomSelect_TicketPossession;
                    wordStyle = (string.Equals(astrLng, "ja")) ? StyleName.RoomSelect_TicketWordJa : StyleName.RoomSelect_TicketWordEn;
                    timeStyle = StyleName.RoomSelect_TicketTime;
			break;
		case "chip":
			possessionStyle = StyleName.RoomSelect_ChipPossession;
                    wordStyle = (string.Equals(astrLng, "ja")) ? StyleName.RoomSelect_TicketWordJa : StyleName.RoomSelect_ChipWordEn;
                    timeStyle = StyleName.RoomSelect_ChipTime;
			break;
		case "gold":
			possessionStyle = StyleName.Shop_GoldEmpty;
			wordStyle = StyleName.RoomSelect_ShopWordJa;
			timeStyle = StyleName.None;
			break;
		default:
			possessionStyle = StyleName.RoomSelect_TicketChipPossession;
                    wordStyle = (string.Equals(astrLng, "ja")) ? StyleName.RoomSelect_TicketWordJa : StyleName.RoomSelect_TicketWordEn;
                    timeStyle = StyleName.RoomSelect_TicketTime;
			break;
		}

		// 持っているチケット挿入
		int xCenter = MngStyle.GetLeftCenter(possessionStyle, winstyle.Width);
              MngStyle.DrawLabel(possessionStyle, xCenter, 50);

              xCenter = MngStyle.GetLeftCenter(wordStyle, winstyle.Width);
              MngStyle.DrawLabel(wordStyle, xCenter, 90);

		xCenter = MngStyle.GetLeftCenter(StyleName.RoomSelect_ShopButton, winstyle.Width);

              // A click returns at once with strBtn set, so the later controls are skipped for
              // that pass.
              if (MngStyle.DrawButton(StyleName.RoomSelect_ShopButton, xCenter, 170)) {
			strBtn = "shopbtn";
			return;
		}
		else
		{
			xCenter = MngStyle.GetLeftCenter(StyleName.BackButton, winstyle.Width);

                    if (MngStyle.DrawButton(StyleName.BackButton, xCenter, 450)) {
				strBtn = "backbtn" ;
				return;
			}
			else
			{
				if (timeStyle != StyleName.None) {
                        xCenter = MngStyle.GetLeftCenter(timeStyle, winstyle.Width);
                        MngStyle.DrawLabel(timeStyle, xCenter, 300);
					int deltaX1;
					int deltaX2;
					int deltaX3;
					// The x positions of the two numbers depend on the language and on whether the
					// choice is "ticket" or "chipticiket"; deltaX3 serves as the shared y of both
					// labels.
					if(astrLng == "ja")
					{
						Debug.Log("astrChoice = " + astrChoice);
						if(astrChoice == "ticket" || astrChoice == "chipticiket")
						{
							deltaX1 = 127;
							deltaX2 = 224;
							deltaX3 = 314;
						}
						else
						{
							deltaX1 = 140;
							deltaX2 = 237;
							deltaX3 = 314;
						}
					}
					else
					{
						if(astrChoice == "ticket" || astrChoice == "chipticiket")
						{
							deltaX1 = 155;
							deltaX2 = 282;
							deltaX3 = 350;
						}
						else
						{
							deltaX1 = 166;
							deltaX2 = 293;
							deltaX3 = 350;
						}
					}

					GUI.Label(new Rect(deltaX1, deltaX3, 30, 1), strHours, TimeStyle);
					GUI.Label(new Rect(deltaX2, deltaX3, 30, 1), strMinutes, TimeStyle);
			}
			}
		}

		// Reached only when neither button was clicked in this pass.
		strBtn = "false";
		return;
		}
	#endregion
	}
