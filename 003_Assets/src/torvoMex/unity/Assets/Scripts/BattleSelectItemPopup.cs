/*
 * Draws an IMGUI item-selection popup for a battle turn and reports the player's choice through
 * UseItem. Show opens it at full opacity with no choice made. Each OnGUI frame then draws either a
 * 3x2 grid of item buttons or, once an item is picked, a confirmation view with OK and Cancel. OK
 * copies the picked mode into UseItem and Close clears it; both start a half-second fade, after
 * which the popup hides itself. A coroutine started in Start bobs a pointer arrow, which the grid
 * draws over one slot while Quest is set; in that mode Close and Cancel are greyed out.
 */
using UnityEngine;
using System.Collections;
using Numer0n.Core;
using Numer0n.Core.App;

public class BattleSelectItemPopup : MonoBehaviour {

    private Rect rcWindow;
    /// <summary>
    /// The item picked in the grid but not yet confirmed. None shows the grid; any other value
    /// shows the confirmation view.
    /// </summary>
    private BattleUseItem mode = BattleUseItem.None;
    /// <summary>
    /// Decides which items are offered. Shuffle and Change need Any, and Target, Double, HighLow
    /// and Slash need Offence.
    /// </summary>
    private BattleTiming timing;
    private bool bolClosing = false;
    /// <summary>
    /// Start time of the fade-out; OnGUI derives fAlpha from the time elapsed since it.
    /// </summary>
    private System.DateTime dtmClose;
    private bool bolVisible = false;
    private float fAlpha = 0;
    /// <summary>
    /// arrowDeltaY is the arrow's vertical offset in pixels, kept within 0..10 by
    /// ArrowAnimCoroutine; bolArrowUp gives the direction of its next step.
    /// </summary>
    private bool bolArrowUp = false;
    private float arrowDeltaY = 10;

    public bool IsShow
    {
        // Turns false as soon as closing starts, while the popup is still drawing its fade.
        get { return bolVisible && !bolClosing; }
    }
    public bool Enable { get; set; }
    /// <summary>
    /// チュートリアル動作状態
    /// </summary>
    public bool Quest { get; set; }
    /// <summary>
    /// Set only by OK (to the confirmed mode) or by Close (to None); Show and Reset clear it.
    /// </summary>
    public BattleUseItem UseItem { get; private set; }

    // Use this for initialization
    void Start () {
        Enable = true;
        // Start animation loop
        StartCoroutine(ArrowAnimCoroutine());
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void Show(BattleTiming timing){
        bolVisible = true;
        bolClosing = false;
        fAlpha = 1;
        mode = BattleUseItem.None;
        UseItem = BattleUseItem.None;
        this.timing = timing;
        // Show clears Quest, so a tutorial must set Quest after calling Show.
        Quest = false;
    }
    public void Reset()
    {
        // Hides the popup at once, without the fade that Close and OK use.
        bolVisible = false;
        bolClosing = false;
        fAlpha = 1;
        mode = BattleUseItem.None;
        UseItem = BattleUseItem.None;
        Quest = false;
    }
    void OnGUI()
    {
        if (!bolVisible)
        {
            return;
        }

        // Enable greys out every control drawn after this point until a Quest section sets
        // GUI.enabled again.
        GUI.enabled = Enable;

        GUI.matrix = CommonFunc.GetClientMatrix();
        GUI.depth = -6;

        if (bolClosing)
        {
            System.TimeSpan ttm = System.DateTime.Now - dtmClose;
            // The fade lasts half a second. At 0.25 s after closing, alpha is 1 - 0.5 = 0.5; past
            // 0.5 s it goes negative and the popup stops drawing.
            fAlpha = 1.0f - (float)ttm.TotalSeconds * 2;

            if (fAlpha < 0)
            {
                bolVisible = false;
                return;
            }
        }

        GUI.color = new Color(1, 1, 1, fAlpha);

        rcWindow = LangManager.GetCenter(LangMsg.ItemTitle);
        // The layout origin is the centred title rectangle moved 70 px down; every control below
        // is placed relative to top and left.
        rcWindow.y += 70;

        int top = (int)rcWindow.y;
        int left = (int)rcWindow.x;

        LangManager.DrawLabel(LangMsg.ItemTitle, left, top);

        if (mode == BattleUseItem.None)
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;

            // Timing
            {
                int n = left + LangManager.GetTextureWidth(LangMsg.ItemTitle) / 2;

                LangManager.Draw(LangMsg.Timing, n, top + 30);

                n = CommonFunc.ClientWidth - (int)rcWindow.width + (int)rcWindow.x;

                LangManager.Draw(LangMsg.Limit, n, top + 390);
            }

            PlayerInfo info = app.PlayerInfo;
            PlayerHasItemInfo hasinfo = null;

            // Without game info, hasinfo stays null and every item is drawn as its disabled label.
            if (app.GameInfo != null)
            {
                hasinfo = app.GameInfo.PlayerHasItemInfo;
            }

            // シャッフル
            if (timing == BattleTiming.Any && hasinfo != null && hasinfo.Shuffle && info.Item.Shuffle > 0)
            {
                if (LangManager.DrawButton(LangMsg.ItemShuffle, left + 90, top + 70))
                {
                    mode = BattleUseItem.Shuffle;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.ItemShuffleDisable, left + 90, top + 70);
            }
            // 桁指定
            if (timing == BattleTiming.Offence && hasinfo != null && hasinfo.Target && info.Item.Target > 0)
            {
                if (LangManager.DrawButton(LangMsg.ItemTarget, left + 240, top + 70))
                {
                    mode = BattleUseItem.Target;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.ItemTargetDisable, left + 240, top + 70);
            }

            // レベルシフト
            if (timing == BattleTiming.Any && hasinfo != null && hasinfo.Change && info.Item.Change > 0)
            {
                if (LangManager.DrawButton(LangMsg.ItemLevelShift, left + 390, top + 70))
                {
                    mode = BattleUseItem.Change;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.ItemLevelShiftDisable, left + 390, top + 70);
            }
            // ダブル
            if (timing == BattleTiming.Offence && hasinfo != null && hasinfo.Double && info.Item.Double > 0)
            {
                if (LangManager.DrawButton(LangMsg.ItemDouble, left + 90, top + 230))
                {
                    mode = BattleUseItem.Double;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.ItemDoubleDisable, left + 90, top + 230);
            }
            // ハイアンドロー
            if (timing == BattleTiming.Offence && hasinfo != null && hasinfo.HighAndLow && info.Item.HighAndLow > 0)
            {
                if (LangManager.DrawButton(LangMsg.ItemBattleHighLow, left + 240, top + 230))
                {
                    mode = BattleUseItem.HighLow;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.ItemBattleHighLowDisable, left + 240, top + 230);
            }
            // スラッシュ
            if (timing == BattleTiming.Offence && hasinfo != null && hasinfo.Slash && info.Item.Slash > 0)
            {
                if (LangManager.DrawButton(LangMsg.ItemSlash, left + 390, top + 230))
                {
                    mode = BattleUseItem.Slash;
                }
            }
            else
            {
                LangManager.DrawLabel(LangMsg.ItemSlashDisable, left + 390, top + 230);
            }
            // Centres the Close button horizontally.
            int x = (CommonFunc.ClientWidth - LangManager.GetTextureWidth(LangMsg.Close)) / 2;

            if (Quest)
            {
                // In tutorial mode Close is drawn disabled, leaving only the item buttons
                // clickable.
                GUI.enabled = false;

                // Animated arrow in popup
                if (hasinfo != null && hasinfo.HighAndLow)
                {
                    DrawAnimatedArrow(left + 240 + LangManager.GetTextureWidth(LangMsg.ItemShuffleDisable) / 2, top + 230);
                }
                else
                {
                    DrawAnimatedArrow(left + 90 + LangManager.GetTextureWidth(LangMsg.ItemShuffleDisable) / 2, top + 70);
                }
            }

            // しまう
            if (LangManager.DrawButton(LangMsg.Close, x, top + 500))
            {
                // Close records no item.
                bolClosing = true;
                dtmClose = System.DateTime.Now;
                UseItem = BattleUseItem.None;
            }

            if (Quest)
            {
                GUI.enabled = true;
            }
        }
		else
		{
            // Starts with the Shuffle texts, so a mode without its own case still gets a message.
            LangMsg msg1 = LangMsg.ConfirmShuffleLabel;
			LangMsg msg = LangMsg.ConfirmShuffle;

			switch (mode)
			{
			case BattleUseItem.Shuffle:
				msg1 = LangMsg.ConfirmShuffleLabel;
				msg = LangMsg.ConfirmShuffle;
				break;
			case BattleUseItem.Target:
				msg1 = LangMsg.ConfirmTargetLabel;
				msg = LangMsg.ConfirmTarget;
				break;
			case BattleUseItem.Change:
				msg1 = LangMsg.ConfirmChangeLabel;
				msg = LangMsg.ConfirmChange;
				break;
			case BattleUseItem.Double:
				msg1 = LangMsg.ConfirmDoubleLabel;
				msg = LangMsg.ConfirmDouble;
				break;
			case BattleUseItem.HighLow:
				msg1 = LangMsg.ConfirmHighLowLabel;
				msg = LangMsg.ConfirmHighLow;
				break;
			case BattleUseItem.Time:
				msg1 = LangMsg.ConfirmTimeLabel;
				msg = LangMsg.ConfirmTime;
				break;
			case BattleUseItem.Slash:
				msg1 = LangMsg.ConfirmSlashLabel;
				msg = LangMsg.ConfirmSlash;
				break;
			}

			int w = CommonFunc.ClientWidth / 2;

			LangManager.Draw(msg, w, top + 30);

			w = (CommonFunc.ClientWidth - LangManager.GetTextureWidth(msg1)) / 2;

			LangManager.DrawLabel(msg1, w, top + 80);

			int n = CommonFunc.ClientWidth / 2;

			// OK ends 20 px left of centre and Cancel starts 20 px right of it, leaving a 40 px
			// gap between them.
			w = n - 20 - LangManager.GetTextureWidth(LangMsg.OK);

			if (LangManager.DrawButton(LangMsg.OK, w, top + 500))
			{
				// UseItem is set before the fade begins, so it can be read as soon as IsShow turns
				// false.
				UseItem = mode;
				bolClosing = true;
				dtmClose = System.DateTime.Now;
			}

			w = n + 20;

            if (Quest)
            {
                // In tutorial mode Cancel is disabled, so the picked item can only be confirmed.
                GUI.enabled = false;
            }

            if (LangManager.DrawButton(LangMsg.Cancel, w, top + 500))
			{
				// Cancel only returns to the grid; the popup stays open and UseItem is left
				// unchanged.
				mode = BattleUseItem.None;
			}


            if (Quest)
            {
                GUI.enabled = true;
            }
		}
    }

    private IEnumerator ArrowAnimCoroutine()
    {
        while (true)
        {
            // Each 0.1 s step moves the arrow by 2 px. From 10 with bolArrowUp false, the first
            // step gives 12, which is clamped to 10 and reversed. Then come 8, 6, 4, 2 and 0,
            // where it reverses again and climbs back to 10, making a full cycle of 1 s.
            yield return new WaitForSeconds(0.1f);

            if (bolArrowUp)
            {
                arrowDeltaY -= 2;
            }
            else
            {
                arrowDeltaY += 2;
            }

            if (arrowDeltaY >= 10)
            {
                bolArrowUp = true;
                arrowDeltaY = 10;
            }

            if (arrowDeltaY <= 0)
            {
                bolArrowUp = false;
                arrowDeltaY = 0;
            }
        }
    }

    private void DrawAnimatedArrow(int left, int top)
    {
        // The 64x64 arrow is centred horizontally on left, and its centre sits 30 px above top,
        // pushed down by arrowDeltaY (0..10). The texture is loaded from Resources on every draw.
        GUI.DrawTexture(new Rect(left - 32, top - 32 - 30 + arrowDeltaY, 64, 64), Resources.Load("tutorial/UserJoinTutorial/itemArrow") as Texture2D);
    }
}
