/*
 * Shows the pending incoming battle requests from the app's request list in a scrollable popup,
 * one row per request, and lets the player accept one or refuse them all. OnPopupUpdate turns a
 * finger drag inside the list area into a scroll velocity. OnPopupGUI adds that velocity to the
 * scroll position and then damps it; the list rectangle that the drag is tested against is the one
 * OnPopupGUI stored on its last call. Accepting a request hands a BattleInfo to the SceneChanger
 * and switches to the Battle scene. The close button instead opens a confirmation that refuses
 * every request through the app.
 */
using UnityEngine;
using Numer0n.Core.App;
using Numer0n.Core;

/**
 * ポップアップクラス
 */
public class FriendBattleReceiver : PopupBaseScript
{
	/// <summary>
	/// Found on the same GameObject in OnPopupAwake; used only to pass the accepted battle on to
	/// the Battle scene.
	/// </summary>
	private SceneChanger comSceneChanger;
	/// <summary>
	/// Popup-relative rectangle of the request list. It is written on each OnPopupGUI call and read
	/// by OnPopupUpdate for touch hit testing, so it is all zeros until the first GUI pass.
	/// </summary>
	private Rect scrollRect = new Rect(0, 0, 0, 0);
	/// <summary>
	/// Scroll velocity. It holds the latest drag delta, is added to listPosition on each GUI pass
	/// and is then multiplied by 0.8, so the list coasts to a stop.
	/// </summary>
	private Vector2 vecPosition = new Vector2(0, 0);
	
	/** フォントスタイル */
	private GUIStyle Font26Left;
	private GUIStyle FontJapanese;

	/** 招待中の表示文字列 */
	public string InvitationString;

	private Vector2 listPosition = new Vector2(0, 0);

    /// <summary>
    /// While set, the list is drawn disabled and the refuse-all confirmation is drawn on top;
    /// OnPopupShow clears it.
    /// </summary>
    private bool bolAllDenialPopup = false;
    /// <summary>
    /// Set when the first request is accepted, so no battle button is drawn afterwards and the
    /// scene change cannot start twice; cleared each time the popup is shown.
    /// </summary>
    private bool bolStartBattle = false;
	
	/**
	 * Popup起動処理の記述
	 */
	protected override void OnPopupAwake()
	{
		comSceneChanger = this.GetComponent("SceneChanger") as SceneChanger;
		Font26Left = FontStyleManager.Create(FontType.Font26,
											Color.white,
											TextAnchor.MiddleLeft,
											TextClipping.Clip);

		
		FontJapanese = FontStyleManager.Create(FontType.Japanese,
											Color.white,
											TextAnchor.MiddleLeft,
											TextClipping.Clip);

		// Falls back to a fixed label so multi-mode rows still have text when nothing was
		// assigned.
		if (string.IsNullOrEmpty(InvitationString))
		{
			Debug.LogError("InviteString is null");
			InvitationString = "Invitation";
		}
	}

	protected override void OnPopupStart()
	{
		NmStyle style = MngStyle.GetStyle(StyleName.TallWindow);
		PopupWidth = style.Width;
		PopupHeight = style.Height;
		PopupType = PopupType.SlideFadeout;
		vecPosition = new Vector2(0,0);
		listPosition = new Vector2(0, 0);
	}

    protected override void OnPopupShow()
    {
        bolAllDenialPopup = false;
        bolStartBattle = false;
    }

	protected override void OnPopupUpdate()
	{
		// Moves the stored list rectangle by the popup's own position, then converts it to screen
		// coordinates so it can be compared with touch positions.
		Rect rct = scrollRect;
		rct.x += PopupLeft;
		rct.y += PopupTop;

		Rect rctClient = CommonFunc.ClientRectToScreenRect(rct);
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).position.x >= rctClient.x)
			{
				if (Input.GetTouch(0).position.x <= rctClient.xMax)
				{
					// Touch positions count y from the bottom of the screen, so the vertical
					// bounds are compared against Screen.height minus the rectangle's edges.
					if (Input.GetTouch(0).position.y <= Screen.height - scrollRect.y) 
					{
						if (Input.GetTouch(0).position.y >= Screen.height - rctClient.yMax) 
						{
							if (Input.GetTouch(0).phase == TouchPhase.Moved) 
							{
								// The velocity is replaced, not accumulated, and only by a moving
								// touch; a still or lifted finger leaves the last value to decay
								// in OnPopupGUI.
								vecPosition.y = Input.GetTouch (0).deltaPosition.y;
								vecPosition.y /= CommonFunc.GetClientAreaRange().y;
							}
						}
					}
				}
			}
		}
	}
	
	/**
	 * GUI描画処理
	 */
	protected override void OnPopupGUI()
	{
        GUI.depth = -10;
        // While the confirmation is open, every control drawn before GUI.enabled is restored below
        // is inert, so only the confirmation reacts to input.
        if (bolAllDenialPopup)
        {
            GUI.enabled = false;
        }

		INumer0nApp app = Numer0nSystem.Numer0nApp;

		LangManager.DrawLabel(LangMsg.TallWindow, 0, 0);
		
		int intLeft = PopupWidth / 2;
		LangManager.Draw(LangMsg.BattleReceive_Title, intLeft, 30);
		
		// Layout is built bottom-up: the close button sits 50 px above the popup bottom, the
		// cancel hint 85 px above that, and the list runs from y 100 to 20 px above the hint. For
		// example, PopupHeight 900 and an 80 px button give intTop 770, then 685, and a list 565
		// px tall.
		int intTop = PopupHeight - LangManager.GetTextureHeight(LangMsg.CloseButton) - 50;
		intLeft = LangManager.GetLeftCenter(LangMsg.CloseButton,PopupWidth);
		
		if (LangManager.DrawButton(LangMsg.CloseButton,intLeft,intTop))
		{
            // Only opens the confirmation; the requests themselves are refused in
            // DrawAllDenialPopup.
            bolAllDenialPopup = true;
		}

		intTop -= 85;
		intLeft = PopupWidth/2;
		LangManager.Draw(LangMsg.BattleReceive_CloseCancelText,intLeft,intTop);

		Rect rctScrollArea = new Rect(0,100,PopupWidth,intTop - 120);
		scrollRect = rctScrollArea;

		const int interval = 80;
		BattleRequestInfo[] arrInfoList = app.BattleRequestInfoList;
		// After Close the method still falls through, so GUI.enabled is restored and the
		// confirmation can still be drawn.
		if(arrInfoList == null ||
			arrInfoList.Length == 0)
		{
			Close();
		}
		else
		{
			// Each row is 80 px high, so three requests make a content area 240 px tall inside the
			// scroll view.
			Rect rctFullView = new Rect(0,0,PopupWidth,interval * arrInfoList.Length );

			listPosition+= vecPosition;
			// Damps the velocity by 20% on each GUI pass: a delta of 0.5 becomes 0.4, then 0.32,
			// and so on.
			vecPosition.Scale(new Vector2(0.8f,0.8f));
			listPosition = GUI.BeginScrollView(rctScrollArea,listPosition, rctFullView);

			for(int i=0;i<arrInfoList.Length;i++)
			{
				// Row positions are relative to the scroll view's content, not to the popup.
				intTop = interval * i;

				//アイコン画像を描画する
				if(arrInfoList[i].IconTexture != null)
				{
					GUI.DrawTexture(new Rect(20,intTop,48,48),arrInfoList[i].IconTexture,ScaleMode.StretchToFill);
				}

				//名前を描画する
				string strUserName = arrInfoList[i].UserName;
				Rect rctUserName = new Rect(80, intTop, 240, 48);

				LangManager.DrawText(strUserName, NmLang.en, 26, rctUserName,
					TextAnchor.MiddleLeft, TextClipping.Clip);

				//シチュエーション
				RoomInfo info = new RoomInfo(arrInfoList[i].RoomID,arrInfoList[i].BetNum);
				if(arrInfoList[i].TreatMode != TreatMode.Multi)
				{
					string strBetZan = string.Format("{0} : {1}", info.RoomBetType, arrInfoList[i].BetNum);
					Rect rctBetZan = new Rect(340, intTop, 200, 48);

					LangManager.DrawText(strBetZan, NmLang.en, 20, rctBetZan,
					TextAnchor.MiddleLeft, TextClipping.Clip);
				}
				else
				{
					Rect rctInvitation = new Rect(340, intTop, 200, 48);

					LangManager.DrawText(InvitationString, NmLang.ja, 20, rctInvitation,
					TextAnchor.MiddleLeft, TextClipping.Clip);
				}

				//戦闘開始ボタンを描写する
				PlayerInfo playerInfo = app.PlayerInfo;
	            // Multi requests can be accepted regardless of currency. Both requests need at
	            // least the room's gold, ticket and chip bets. Any other mode gets no button.
	            if (arrInfoList[i].TreatMode == TreatMode.Multi || (arrInfoList[i].TreatMode == TreatMode.Both &&
					playerInfo.Gold >= info.BetGold &&
					playerInfo.Ticket >= info.BetTicket &&
					playerInfo.Chip >= info.BetChip)
					)
				{
					if (!bolStartBattle && LangManager.DrawButton(LangMsg.BattleRequest_BattleButton, 480, intTop))
					{
	                    bolStartBattle = true;
	                    BattleInfo battleinfo = BattleInfo.CreateAcceptBattle(
							info,
							arrInfoList[i].TreatMode,
							arrInfoList[i].UserID);

						comSceneChanger.RelayObject = battleinfo;
						comSceneChanger.Change("Battle");
					}
				}
			}

			GUI.EndScrollView();
		}
        // Restored before the confirmation is drawn, so its buttons stay active while the list
        // behind it is disabled.
        GUI.enabled = true;
        if (bolAllDenialPopup)
        {
            DrawAllDenialPopup();
        }
    }
    /// <summary>
    /// 全対戦拒否を行う際のポップアップ
    /// </summary>
    private void DrawAllDenialPopup()
    {
        // Centres the wide window inside the full popup rectangle; every position below is an
        // offset from that centred window.
        Rect rctWideWindow = new Rect(0.0f, 0.0f, PopupWidth, PopupHeight);
        Rect rctWindow = LangManager.GetCenter(rctWideWindow, LangMsg.WideWindow);

        LangManager.DrawLabel(LangMsg.WideWindow, (int)rctWindow.x, (int)rctWindow.y);

        int intLeft = (int)rctWindow.width / 2 + (int)rctWindow.x;
        int intTop = (int)80 + (int)rctWindow.y;

        LangManager.DrawLabel(LangMsg.BattleReceive_DenialAllBattleText, intLeft, intTop);

        // OK ends 20 px left of the window's centre line and Cancel starts 20 px right of it; both
        // sit 80 px above the window bottom.
        intLeft = (int)(rctWindow.width / 2.0f) - LangManager.GetTextureWidth(LangMsg.OkButton) - 20 + (int)rctWindow.x;
        intTop = (int)rctWindow.height - LangManager.GetTextureHeight(LangMsg.OkButton) - 80 + (int)rctWindow.y;
        if (LangManager.DrawButton(LangMsg.OkButton, intLeft, intTop))
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            app.DenialFriendBattle();
            Close();
            bolAllDenialPopup = false;
        }
        intLeft = (int)(rctWindow.width / 2.0f) + 20 + (int)rctWindow.x;
        if (LangManager.DrawButton(LangMsg.CancelButton, intLeft, intTop))
        {
            bolAllDenialPopup = false;
        }
    }
}
