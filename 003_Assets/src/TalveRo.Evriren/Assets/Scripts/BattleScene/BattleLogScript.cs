/*
 * Draws two scrollable battle logs: the player's on the right edge and the opponent's on the left,
 * each showing seven 42-unit rows. A one-finger drag scrolls whichever log it started in. Update
 * picks the log and stores the drag delta in client units. OnGUI adds that delta to the scroll
 * offset, decays it, and jumps to the end whenever new entries appear. DrawLog renders each entry
 * by type and pads to seven rows. Outside code sets GameInfo, visibility, grey overlays, depth and
 * BattleLevel; BattleLevel must be set before Start, since itemTextX is fixed there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Numer0n.Core.App;

public class BattleLogScript:MonoBehaviour {
	/// <summary>
	/// Entry counts seen on earlier frames, compared against the live counts to detect new log
	/// entries.
	/// </summary>
	int intPlayerLogNum;
	int intOpponentLogNum;
	Rect rcOpponentLog;
	Rect rcPlayerLog;
	int intAreaTop;
	int intAreaWidth;
	int intAreaLineHeight;
	int intAreaPlayerLeft;
	/// <summary>
	/// Scroll offsets, plus per-frame drag deltas that OnGUI applies and then shrinks.
	/// </summary>
	Vector2 vecPlayer = new Vector2(0, 0);
	Vector2 vecOpponent = new Vector2(0, 0);
	Vector2 vecPlayerDelta = new Vector2(0, 0);
	Vector2 vecOpponentDelta = new Vector2(0, 0);

	enum TouchClass {
		None = 0,
		Player = 1,
		Opponent = 2,
	}
	/// <summary>
	/// The log claimed by the current drag. It resets whenever there is no touch or the first touch
	/// is in any phase other than Moved.
	/// </summary>
	TouchClass touchClass;

	GUIStyle FontSize21;
	GUIStyle FontSize26;
	GUIStyle FontSize26Black;

	private int intBattleLevel;

	public bool Enable {
		get;
		set;
	}

	/// <summary>
	/// Offset added to every item icon x. For example, level 4 puts the first icon at 200+0-30 =
	/// 170 instead of 200.
	/// </summary>
	private int itemTextX; // for hard level --> 200 down by 30
	public int BattleLevel {
		set{ intBattleLevel = value; }
	}

	public bool Visible {
		get;
		set;
	} //プロパティ：表示・非表示


	public bool OpponentLogVisible {
		get;
		set;
	}

	public GameInfo GameInfo {
		get;
		set;
	}

	void Awake() {
		FontSize21 = FontStyleManager.Create(FontType.FontSize21, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
		FontSize26 = FontStyleManager.Create(FontType.FontSize26, Color.white, TextAnchor.UpperLeft, TextClipping.Overflow);
		FontSize26Black = FontStyleManager.Create(FontType.FontSize26, Color.black, TextAnchor.UpperLeft, TextClipping.Overflow);
	}

	void Start() {
		touchClass = TouchClass.None;
		Enable = true;
		Visible = false;
		OpponentLogVisible = true;

		intPlayerLogNum = 0;
		intOpponentLogNum = 0;

		// The log area starts 427 units above the client bottom. The scroll rects begin one line
		// lower and are seven lines tall.
		intAreaTop = CommonFunc.ClientHeight - 427;
		NmStyle nmStyle = MngStyle.GetStyle(StyleName.Log_Slash_BG);
		intAreaWidth = nmStyle.Width;
		intAreaPlayerLeft = CommonFunc.ClientWidth - nmStyle.Width ;
		intAreaLineHeight = nmStyle.Height;
		rcOpponentLog = new Rect(0, intAreaTop + intAreaLineHeight, intAreaWidth, intAreaLineHeight * 7);
		rcPlayerLog = new Rect(intAreaPlayerLeft, intAreaTop + intAreaLineHeight, intAreaWidth, intAreaLineHeight * 7);

		if (intBattleLevel > 3) {
			itemTextX = -30;
		} else {
			itemTextX = 0;
		}
	}

	void Update() {
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				if (touchClass == TouchClass.None) {
					Vector2 pos = Input.GetTouch(0).position;
					// Touch y counts up from the bottom, while the client rects count down from
					// the top, so y is flipped before the hit test.
					Vector2 scrpos = new Vector2(pos.x, Screen.height - pos.y);
					if (CommonFunc.ClientRectToScreenRect(rcPlayerLog).Contains(scrpos)) {
						touchClass = TouchClass.Player;
					} else if (CommonFunc.ClientRectToScreenRect(rcOpponentLog).Contains(scrpos)) {
						touchClass = TouchClass.Opponent;
					}
				}
				Vector2 delta = Input.GetTouch(0).deltaPosition;
				// Converts screen pixels to client units. A 10-pixel move at scale 2 becomes 5
				// units.
				delta.x = delta.x / CommonFunc.GetClientAreaRange().x;
				delta.y = delta.y / CommonFunc.GetClientAreaRange().y;
				if (touchClass == TouchClass.Player) {
					vecPlayerDelta = delta;
				} else if (touchClass == TouchClass.Opponent) {
					vecOpponentDelta = delta;
				}
			} else {
				touchClass = TouchClass.None;
			}
		} else {
			touchClass = TouchClass.None;
		}
	}

	void OnGUI() {
		if (!Visible) {
			return;
		}

		GUI.enabled = Enable;
		GUI.matrix = CommonFunc.GetClientMatrix();
		GUI.depth = depth;
		GUI.skin.horizontalScrollbar = null;
		GUI.skin.horizontalScrollbarThumb = null;
		GUI.skin.verticalScrollbar = null;
		GUI.skin.verticalScrollbarThumb = null;
		// Reached after the GUI state is set, so nothing is drawn until GameInfo is assigned.
		if (GameInfo == null) {
			return;
		}

		Rect rcList = new Rect(0, 0, intAreaWidth, intAreaLineHeight * GameInfo.PlayerLog.Count);
		MngStyle.DrawLabel(StyleName.Log_Slash_BG, intAreaPlayerLeft, intAreaTop);
		// When new entries arrive, any drag is cancelled and the offset is set to count times line
		// height, moving the view to the newest rows.
		if (intPlayerLogNum < GameInfo.PlayerLog.Count) {
			vecPlayerDelta.y = 0;
			vecPlayer.y = GameInfo.PlayerLog.Count * intAreaLineHeight;
			intPlayerLogNum = GameInfo.PlayerLog.Count;
		}
		vecPlayer.y += vecPlayerDelta.y;
		// Decays the drag each frame, for example 10, then 8, then 6.4, giving a coasting scroll.
		vecPlayerDelta.Scale(new Vector2(0.8f, 0.8f));
		vecPlayer = GUI.BeginScrollView(rcPlayerLog, vecPlayer, rcList);
		DrawLog(GameInfo.PlayerLog, true);
		GUI.EndScrollView(true);

		if (bolActivatePlayerLogBGGrey) {
			// Covers the player's header and seven rows (eight lines), and shows the guide label
			// above the log area.
			GUI.DrawTexture( new Rect(intAreaPlayerLeft, intAreaTop, intAreaWidth, intAreaLineHeight * 8), texBg  );//semi transparency
			LangManager.DrawLabel(LangMsg.PlayerLogGuide, 0, intAreaTop - LangManager.GetTextureHeight(LangMsg.PlayerLogGuide));
		}

		if (OpponentLogVisible) {
			rcList = new Rect(0, 0, intAreaWidth, intAreaLineHeight * GameInfo.OpponentLog.Count);
			MngStyle.DrawLabel(StyleName.Log_Hl_BG, 0, intAreaTop);
			if (intOpponentLogNum < GameInfo.OpponentLog.Count) {
				vecOpponentDelta.y = 0;
				vecOpponent.y = GameInfo.OpponentLog.Count * intAreaLineHeight;
				intOpponentLogNum = GameInfo.OpponentLog.Count;
			}
			vecOpponent.y += vecOpponentDelta.y;
			vecOpponentDelta.Scale(new Vector2(0.8f, 0.8f));
			vecOpponent = GUI.BeginScrollView(rcOpponentLog, vecOpponent, rcList);
			DrawLog(GameInfo.OpponentLog, false);
			GUI.EndScrollView(true);
		}

		if (bolActivateBothLogBGGrey) {
			GUI.DrawTexture( new Rect(intAreaPlayerLeft, intAreaTop, intAreaWidth, intAreaLineHeight * 8), texBg  );//semi transparency
		}
	}

	void DrawLog(List<Numer0nLog> log, bool bolIsPlayer) {
		int iY = 0;
		// Runs max(7, count) times. Rows past the end of the log draw only an empty background, so
		// the area always looks full.
		for (int i = 0; (i < 7) || (i < log.Count); i++) {
			if (log.Count > i) {
				switch (log[i].LogType) {
				case Numer0nLogType.EatAndBite:
					if (log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Number_Hl, 0, iY);
					} else {
						MngStyle.DrawLabel(StyleName.Log_Number_Master, 0, iY);
					}
					if (!string.IsNullOrEmpty(log[i].Turn)) {
						// Right-aligns the turn text in a field two characters wide.
						string strTurn = string.Format("{0, 2}", log[i].Turn);
						GUI.Label(new Rect(3, (iY + 8), 0, 0), strTurn, FontSize26);
					}
					string number = log[i].NumberInfo.Number.Trim();
					if (number.Length > 0) {
						// Digits are joined by two spaces, or by one when there are more than
						// three digits, and the trailing gap is trimmed. "123" becomes "1  2  3"
						// and "1234" becomes "1 2 3 4".
						string space = "  ";
						if (number.Length > 3) {
							space = " ";
						}
						string newnumber = string.Empty;
						for (int j = 0; j < number.Length; j++) {
							newnumber += number[j].ToString() + space;
						}
						newnumber = newnumber.Trim();
						GUI.Label(new Rect(68, (iY + 8), 0, 0), newnumber, FontSize26Black);
					} else {
						GUI.Label(new Rect(108, (iY + 8), 0, 0), "-", FontSize26Black);
					}
					string eatbite = string.Format("{0} - {1}", log[i].NumberInfo.Eat, log[i].NumberInfo.Bite);
					GUI.Label(new Rect(205, (iY + 8), 0, 0), eatbite, FontSize26Black);
					break;
				case Numer0nLogType.HighAndLow:
					if (log[i].LogClass == LogClass.Official) {
						if (intBattleLevel==4) {
							MngStyle.DrawLabel(StyleName.Log_Hl_Hl_Lv4, 0, iY);
						} else {
							MngStyle.DrawLabel(StyleName.Log_Hl_Hl, 0, iY);
						}

					} else {
						if (intBattleLevel==4) {
							MngStyle.DrawLabel(StyleName.Log_Hl_Master_Lv4, 0, iY);
						} else {
							MngStyle.DrawLabel(StyleName.Log_Hl_Master, 0, iY);
						}
					}
					//Low = 0, High = 1
					for (int j = 0; j < log[i].HighAndLowInfo.HighAndLow.Length; j++) {
						string str = log[i].HighAndLowInfo.HighAndLow[j].ToString();
						if (string.Equals(str, "0")) {
							MngStyle.DrawLabel(StyleName.Log_Hl_Low, 200 + (30 * j) + itemTextX, iY + 7);
						} else {
							MngStyle.DrawLabel(StyleName.Log_Hl_High, 200 + (30 * j) + itemTextX, iY + 7);
						}
					}
					break;
				case Numer0nLogType.Power:
					if (log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Power_Hl, 0, iY);
					} else {
						MngStyle.DrawLabel(StyleName.Log_Power_Master, 0, iY);
					}
					break;
				case Numer0nLogType.Target:
					StyleName[] slashBg = {
						StyleName.Log_Number_Bg0,
						StyleName.Log_Number_Bg1,
						StyleName.Log_Number_Bg2,
						StyleName.Log_Number_Bg3,
						StyleName.Log_Number_Bg4,
						StyleName.Log_Number_Bg5,
						StyleName.Log_Number_Bg6,
						StyleName.Log_Number_Bg7,
						StyleName.Log_Number_Bg8,
						StyleName.Log_Number_Bg9,
					};
					if (log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Slash_Hl, 0, iY);
					} else {
						MngStyle.DrawLabel(StyleName.Log_Slash_Master, 0, iY);
					}

					int slashNum;
					// TargetValue selects one of the ten digit backgrounds. Non-numeric or
					// negative values show a dash instead.
					if (Int32.TryParse(log[i].TargetInfo.TargetValue, out slashNum) && (slashNum >= 0)) {
						// Only the last intBattleLevel characters of TargetDigit are read. For
						// "0010" at level 3, positions 1 to 3 give "010", so only the middle slot
						// shows the number. With no "1" at all, "NOT" and the number are drawn.
						if (log[i].TargetInfo.TargetDigit.IndexOf("1") >= 0) {
							 for (int j = 0; j < intBattleLevel; j++) {
								 if (string.Equals(log[i].TargetInfo.TargetDigit[j+(log[i].TargetInfo.TargetDigit.Length-intBattleLevel)].ToString(), "1")) {
									MngStyle.DrawLabel(slashBg[slashNum], (200 + (30 * j) + itemTextX), iY + 3);
								 } else {
									MngStyle.DrawLabel(StyleName.Log_Number_Bg10, (200 + (30 * j) + itemTextX), iY + 3);
								 }
							 }
						} else {
							GUI.Label(new Rect(185, iY + 10, 50, 3), "NOT", FontSize21);
							MngStyle.DrawLabel(slashBg[slashNum], 250, iY + 3);
						}
					} else {
						GUI.Label(new Rect(210, iY + 3, 50, 30), "-", FontSize26);
					}
					break;
				case Numer0nLogType.Double:
					// The player's official and the opponent's master double entries show only the
					// row background. All other double entries also show the opened digit
					// positions.
					if (bolIsPlayer && log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Player_Dbl_Hl, 0, iY);
					} else if (!bolIsPlayer && log[i].LogClass == LogClass.Master) {
						MngStyle.DrawLabel(StyleName.Log_Opponent_Dbl_Master, 0, iY);
					} else {
						if (log[i].LogClass == LogClass.Official) {
							MngStyle.DrawLabel(StyleName.Log_Double_Hl, 0, iY);
						} else {
							MngStyle.DrawLabel(StyleName.Log_Double_Master, 0, iY);
						}
						StyleName[] doublebg = {
							StyleName.Log_Number_Bg0,
							StyleName.Log_Number_Bg1,
							StyleName.Log_Number_Bg2,
							StyleName.Log_Number_Bg3,
							StyleName.Log_Number_Bg4,
							StyleName.Log_Number_Bg5,
							StyleName.Log_Number_Bg6,
							StyleName.Log_Number_Bg7,
							StyleName.Log_Number_Bg8,
							StyleName.Log_Number_Bg9,
						};
						int openNum;
						if (Int32.TryParse(log[i].DoubleInfo.OpenValue, out openNum)) {
							for (int j = 0; j < intBattleLevel; j++) {
								// Uses the same last-intBattleLevel-characters indexing as the
								// target entry above.
								if (string.Equals(log[i].DoubleInfo.OpenDigit[j+(log[i].DoubleInfo.OpenDigit.Length-intBattleLevel)].ToString(), "1")) {
									MngStyle.DrawLabel(doublebg[openNum], (200 + (30 * j) + itemTextX), iY + 3);
								} else {
									MngStyle.DrawLabel(StyleName.Log_Number_Bg10, (200 + (30 * j) + itemTextX), iY + 3);
								}
							}
						} else {
							GUI.Label(new Rect(210, iY + 3, 50, 30), "-", FontSize26);
						}
					}
					break;
				case Numer0nLogType.SpecReveal:
					if (log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Reveal_Hl, 0, iY);
					} else {
						MngStyle.DrawLabel(StyleName.Log_Reveal_Master, 0, iY);
					}
					break;
				case Numer0nLogType.Refuge:
					if (log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Change_Hl, 0, iY);
					} else {
						MngStyle.DrawLabel(StyleName.Log_Change_Master, 0, iY);
					}
					int iOldVal;
					if (Int32.TryParse(log[i].ChangeInfo.OldValue, out iOldVal)) {
						for (int j = 0; j < intBattleLevel; j++) {
							if (string.Equals(log[i].ChangeInfo.ChangeDigit[j+(log[i].ChangeInfo.ChangeDigit.Length-intBattleLevel)].ToString(), "1")) {
								// A marked position shows low for old values 0 to 4 and high from
								// 5 upward, so 3 draws low and 7 draws high.
								if (iOldVal < 5) {
									MngStyle.DrawLabel(StyleName.Log_Hl_Low, (200 + (30 * j) + itemTextX), iY + 7);
								} else {
									MngStyle.DrawLabel(StyleName.Log_Hl_High, (200 + (30 * j) + itemTextX), iY + 7);
								}
							} else {
								MngStyle.DrawLabel(StyleName.Log_Number_Bg10, (200 + (30 * j) + itemTextX), iY + 3);
							}
						}
					} else {
						GUI.Label(new Rect(210, iY + 3, 50, 30), "-", FontSize26);
					}
					break;
				case Numer0nLogType.Slash:
					StyleName[] slashSlashBg = {
						StyleName.Log_Number_Bg0,
						StyleName.Log_Number_Bg1,
						StyleName.Log_Number_Bg2,
						StyleName.Log_Number_Bg3,
						StyleName.Log_Number_Bg4,
						StyleName.Log_Number_Bg5,
						StyleName.Log_Number_Bg6,
						StyleName.Log_Number_Bg7,
						StyleName.Log_Number_Bg8,
						StyleName.Log_Number_Bg9,
					};
					if (log[i].LogClass == LogClass.Official) {
						MngStyle.DrawLabel(StyleName.Log_Slash_and_Slash_Hl, 0, iY);
					} else {
						MngStyle.DrawLabel(StyleName.Log_Slash_and_Slash_Master, 0, iY);
					}

					int slashSlashNum;
					// Draws the slashed number's background at x 230. If the number does not
					// parse, only the row background is shown.
					if (Int32.TryParse(log[i].SlashInfo.SlashNumber, out slashSlashNum)) {
						MngStyle.DrawLabel(slashSlashBg[slashSlashNum], 230, iY + 3);
					}
					break;
				}
			} else {
				if (bolIsPlayer) {
					MngStyle.DrawLabel(StyleName.Log_Number_Hl, 0, iY);
				} else {
					MngStyle.DrawLabel(StyleName.Log_Number_Master, 0, iY);
				}
			}
			// Fixed row pitch of 42 units for every row, filled or empty.
			iY += 42;//Spec
		}
	}

	bool bolActivatePlayerLogBGGrey = false;
	Texture2D texBg;

	/// <summary>
	/// This method and ActivateBothLogBGGrey share texBg, so the last call decides the texture both
	/// overlays draw.
	/// </summary>
	public void ActivatePlayerLogBGGrey(bool enable, Texture2D bg) {
		bolActivatePlayerLogBGGrey = enable;
		texBg = bg;
	}

	bool bolActivateBothLogBGGrey = false;
	public void ActivateBothLogBGGrey(bool enable, Texture2D bg) {
		bolActivateBothLogBGGrey = enable;
		texBg = bg;
	}

    int depth;
    /// <summary>
    /// The stored value is applied to GUI.depth on every OnGUI call while the log is visible.
    /// </summary>
    public void SetDepth(int d) {
        depth = d;
    }
}
