/*
 * Popup that lets the player pick up to three items to use in a battle, charges gold for any
 * picked item they do not own, and hands the choice back through ResultSelectUseItem. A caller
 * opens it with Show, then polls IsEnable and ResultSelectUseItem. OnGUI draws one of three states
 * held in popupType: Select, Buy or Error. Online, picks are priced against the gold left after
 * the bet. Confirming with unowned picks moves to Buy, which sends the purchase through the app
 * and waits for BuyItemResult, registered in Start, to close the popup or switch to Error. Offline
 * play uses a gold-free selection screen with per-item counters instead.
 */
using UnityEngine;
using Numer0n.Core;
using Numer0n.Core.App;

public class BattleSelectUseItemPopup : MonoBehaviour
{
	/// <summary>
	/// Message box component taken from the same GameObject in Awake; it shows the purchase error
	/// and is reset on every Close.
	/// </summary>
	private MessageBox comMsgBox;
	private Numer0nSetting comNmSetting;
	
	/// <summary>
	/// Working selection toggled by the item buttons; Show makes a fresh instance, and it is copied
	/// to ResultSelectUseItem only when the popup finishes with a confirmed choice.
	/// </summary>
	private PlayerHasItemInfo selectUseItem;
	private BattleUseItemPrice itemPrice;
	
	/// <summary>
	/// Practice-mode counters shown beside each button in DrawSelectForPractice; Show resets each
	/// to 1, picking lowers it to 0 and unpicking raises it back.
	/// </summary>
	private int shuffleItemLeft = 1;
	private int targetItemLeft = 1;
	private int changetemLeft = 1;
	private int doubleItemLeft = 1;
	private int highlowItemLeft = 1;
	private int slashItemLeft = 1;
	
	/// <summary>
	/// intDefaultGold is the gold available when the popup opened, and intGold is the projected
	/// balance after the current picks. DrawSelect moves intGold by each unowned item's price, so
	/// equal values mean nothing needs buying.
	/// </summary>
	private int intGold;
	private int intDefaultGold;
	
	/// <summary>
	/// True from Show until Close; OnGUI draws nothing while it is false, so callers can poll it to
	/// learn when the popup is done.
	/// </summary>
	public bool IsEnable { get; private set; }
	/// <summary>
	/// Null while open and after an error close; set only on a confirmed choice or a successful
	/// purchase.
	/// </summary>
	public PlayerHasItemInfo ResultSelectUseItem { get; private set; }
	/// <summary>
	/// True between an accepted BuyItem request and its BuyItemResult callback; DrawBuy hides its
	/// buttons meanwhile, so the request cannot be sent twice.
	/// </summary>
	public bool IsBuying { get; private set; }
	
	private PopupType popupType;
	
	/// <summary>
	/// Set by a failed BuyItemResult so that DrawError shows the message box once on its next pass
	/// instead of every frame.
	/// </summary>
	private bool bolShowErrorPopup = false;

	/// <summary>
	/// Resets all state for a new battle. Spendable gold is the player's gold minus the bet: for
	/// example, 1000 gold with a 300 bet gives 700 for both intDefaultGold and intGold.
	/// </summary>
	public void Show(BattleInfo battleInfo)
	{
		shuffleItemLeft = 1;
		targetItemLeft = 1;
		changetemLeft = 1;
		doubleItemLeft = 1;
		highlowItemLeft = 1;
		slashItemLeft = 1;
		
		IsEnable = true;
		IsBuying = false;
		
		intDefaultGold = Numer0nSystem.Numer0nApp.PlayerInfo.Gold - battleInfo.BetGold;
		intGold = intDefaultGold;
		
		selectUseItem = new PlayerHasItemInfo();
		ResultSelectUseItem = null;
		
		popupType = PopupType.Select;
		
		bolShowErrorPopup = false;
	}
	
	/// <summary>
	/// Hides the popup and clears the message box; ResultSelectUseItem is left as it is, so the
	/// caller sees whatever result was set before this call.
	/// </summary>
	public void Close()
	{
		IsEnable = false;
		
		comMsgBox.Reset();
	}
	
	private GUIStyle FontSize20Center;
	
	/// <summary>
	/// Looks up sibling components by type name, so MessageBox and Numer0nSetting must sit on the
	/// same GameObject; comMsgBox is used later without a null check.
	/// </summary>
	void Awake()
	{
		comMsgBox = base.GetComponent("MessageBox") as MessageBox;
		comNmSetting = base.GetComponent("Numer0nSetting") as Numer0nSetting;
		
		FontSize20Center = FontStyleManager.Create(FontType.Size20, Color.white, TextAnchor.MiddleCenter, TextClipping.Overflow);
	}
	
	// Use this for initialization
	void Start ()
	{
		// Price table read by DrawSelect, DrawBuy and BuyItem, so Start must have run before the
		// popup is drawn.
		itemPrice = new BattleUseItemPrice();
		
		INumer0nApp app = Numer0nSystem.Numer0nApp;
		// Hooks BuyItemResult to the app so that the outcome of a request made in BuyItem comes
		// back to this popup.
		app.BuyItemResult = BuyItemResult;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnGUI()
	{
		if (!IsEnable)
		{
			return;
		}
		
		// Applies the client matrix first so every fixed coordinate in the draw methods below is
		// transformed by it.
		GUI.matrix = CommonFunc.GetClientMatrix();
		
		switch (popupType)
		{
		case PopupType.Select:
			// The offline screen's OK button closes the popup directly, so offline play never
			// reaches Buy or Error.
			if (Numer0nSystem.Numer0nApp.Numer0nModeOffline)
			{
				DrawSelectForPractice();
			}
			else
			{
				DrawSelect();
			}
			break;
		case PopupType.Buy:
			DrawBuy();
			break;
		case PopupType.Error:
			DrawError();
			break;
		}
	}
	
	/// <summary>
	/// Select chooses items, Buy confirms and sends a purchase, and Error waits for the failure
	/// message box to be dismissed.
	/// </summary>
	private enum PopupType
	{
		Select,
		Buy,
		Error
	}
	
	/// <summary>
	/// Draws held gold and gold after purchase at fixed x positions; DrawBuy uses it and adds
	/// rect.y to intTop itself.
	/// </summary>
	private void DrawGold(int intTop)
	{
		DrawCommon.DrawHaveGold(intDefaultGold, 75, intTop, 240);
		DrawCommon.DrawAfterGold(intGold, 345, intTop, 240);
	}
	
	/// <summary>
	/// Overload used by DrawSelect that shifts both labels by the popup's offset; at zero margin it
	/// sits 25 pixels left of the other overload.
	/// </summary>
	private void DrawGold(int intTop, int intMarginX, int intMarginY)
	{
		DrawCommon.DrawHaveGold(intDefaultGold, 50 + intMarginX, intTop + intMarginY, 240);
		DrawCommon.DrawAfterGold(intGold, 320 + intMarginX, intTop + intMarginY, 240);
	}
	
	/// <summary>
	/// Online item grid with three buttons per row in two rows; each button toggles one item in
	/// selectUseItem and keeps intGold in step with the prices of items the player does not own.
	/// </summary>
	private void DrawSelect()
	{
		Rect rect = LangManager.GetCenter(LangMsg.USEITEM_TITLE);
		LangManager.DrawLabel(LangMsg.USEITEM_TITLE, (int)rect.x, (int)rect.y);
		
		int side = (int)rect.width / 2;
		LangManager.Draw(LangMsg.USEITEM_DESCRIPTION, side + (int)rect.x, 40 + (int)rect.y);
		
		int top1 = 100 + (int)rect.y;
		int margin = 50;
		
		int shuffle_width = LangManager.GetTextureWidth(LangMsg.USEITEM_SHUFFLE_BUTTON);
		int shuffle_height = LangManager.GetTextureHeight(LangMsg.USEITEM_SHUFFLE_BUTTON);
		
		// Left edge that centres three columns of shuffle_width separated by margin. For example,
		// a width of 800 and a button width of 200 give 400 - 300 - 50 = 50, so the columns start
		// at 50, 300 and 550, and the last one ends at 750.
		int iLeft = (int)(rect.width / 2 - shuffle_width * 1.5 - margin + rect.x);
		
		// シャッフルボタン
		side = iLeft;
		PlayerInfo info = Numer0nSystem.Numer0nApp.PlayerInfo;
		// && binds tighter than ||, so the button is greyed out when no price exists and none is
		// owned, or when the item is unpicked, none is owned and the price exceeds intGold. Owned
		// items and picked items stay clickable, and short-circuiting keeps Price from being read
		// on a null entry.
		if (itemPrice.Shuffle == null && info.Item.Shuffle <= 0 || !selectUseItem.Shuffle && info.Item.Shuffle <= 0 && (itemPrice.Shuffle.Price > intGold))
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SHUFFLE_BUTTON_NG, side, top1);
		}
		else if (LangManager.DrawButton(LangMsg.USEITEM_SHUFFLE_BUTTON, side, top1))
		{
			// Unpicking refunds the price only for an item that had to be bought, mirroring the
			// deduction made when it was picked.
			if (selectUseItem.Shuffle)
			{
				selectUseItem.Shuffle = false;
				if (info.Item.Shuffle <= 0)
				{
					intGold += itemPrice.Shuffle.Price;
				}
			}
			else
			{
				// A new pick is accepted only while SelectNum is under 3; further clicks on
				// unpicked items do nothing.
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Shuffle = true;
					if (info.Item.Shuffle <= 0)
					{
						intGold -= itemPrice.Shuffle.Price;
					}
				}
			}
		}
		if (selectUseItem.Shuffle)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top1);
		}
		int x = side+3, y = top1 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		// The online screen shows the owned stock from PlayerInfo here, not the practice counters.
		LangManager.DrawText(info.Item.Shuffle.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 照合ボタン
		side = iLeft + (shuffle_width + margin);
		// Same rules as the shuffle button, applied to the Target item; the change button and the
		// second-row buttons below repeat the same pattern.
		if (itemPrice.Target == null && info.Item.Target <= 0 || !selectUseItem.Target && info.Item.Target <= 0 && (itemPrice.Target.Price > intGold))
		{
			LangManager.DrawLabel(LangMsg.USEITEM_TARGET_BUTTON_NG, side, top1);
		}
		else if (LangManager.DrawButton(LangMsg.USEITEM_TARGET_BUTTON, side, top1))
		{
			if (selectUseItem.Target)
			{
				selectUseItem.Target = false;
				if (info.Item.Target <= 0)
				{
					intGold += itemPrice.Target.Price;
				}
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Target = true;
					if (info.Item.Target <= 0)
					{
						intGold -= itemPrice.Target.Price;
					}
				}
			}
		}
		if (selectUseItem.Target)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top1);
		}
		x = side+3; y = top1 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(info.Item.Target.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 置き換えボタン
		side = iLeft + (shuffle_width + margin) * 2;
		if (itemPrice.Change == null && info.Item.Change <= 0 || !selectUseItem.Change && info.Item.Change <= 0 && (itemPrice.Change.Price > intGold))
		{
			LangManager.DrawLabel(LangMsg.USEITEM_CHANGE_BUTTON_NG, side, top1);
		}
		else if (LangManager.DrawButton(LangMsg.USEITEM_CHANGE_BUTTON, side, top1))
		{
			if (selectUseItem.Change)
			{
				selectUseItem.Change = false;
				if (info.Item.Change <= 0)
				{
					intGold += itemPrice.Change.Price;
				}
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Change = true;
					if (info.Item.Change <= 0)
					{
						intGold -= itemPrice.Change.Price;
					}
				}
			}
		}
		if (selectUseItem.Change)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top1);
		}
		x = side+3; y = top1 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(info.Item.Change.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 倍アイテムボタン
		side = iLeft;
		// The second row sits one button height plus 50 pixels below the first and reuses the same
		// three column positions.
		int top2 = top1 + shuffle_height + 50;
		if (itemPrice.Double == null && info.Item.Double <= 0 || !selectUseItem.Double && info.Item.Double <= 0 && (itemPrice.Double.Price > intGold))
		{
			LangManager.DrawLabel(LangMsg.USEITEM_DOUBLE_BUTTON_NG, side, top2);
		}
		else if (LangManager.DrawButton(LangMsg.USEITEM_DOUBLE_BUTTON, side, top2))
		{
			if (selectUseItem.Double)
			{
				selectUseItem.Double = false;
				if (info.Item.Double <= 0)
				{
					intGold += itemPrice.Double.Price;
				}
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Double = true;
					if (info.Item.Double <= 0)
					{
						intGold -= itemPrice.Double.Price;
					}
				}
			}
		}
		if (selectUseItem.Double)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top2);
		}
		x = side+3; y = top2 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(info.Item.Double.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// HighBurowボタン
		side = iLeft + (shuffle_width + margin);
		if (itemPrice.HighLow == null && info.Item.HighAndLow <= 0 || !selectUseItem.HighAndLow && info.Item.HighAndLow <= 0 && (itemPrice.HighLow.Price > intGold))
		{
			LangManager.DrawLabel(LangMsg.USEITEM_HIGHLOW_BUTTON_NG, side, top2);
		}
		else if (LangManager.DrawButton(LangMsg.USEITEM_HIGHLOW_BUTTON, side, top2))
		{
			if (selectUseItem.HighAndLow)
			{
				selectUseItem.HighAndLow = false;
				if (info.Item.HighAndLow <= 0)
				{
					intGold += itemPrice.HighLow.Price;
				}
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.HighAndLow = true;
					if (info.Item.HighAndLow <= 0)
					{
						intGold -= itemPrice.HighLow.Price;
					}
				}
			}
		}
		if (selectUseItem.HighAndLow)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top2);
		}
		x = side+3; y = top2 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(info.Item.HighAndLow.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 斬りボタン
		side = iLeft + (shuffle_width + margin) * 2;
		if (itemPrice.Slash == null && info.Item.Slash <= 0 || !selectUseItem.Slash && info.Item.Slash <= 0 && (itemPrice.Slash.Price > intGold))
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SLASH_BUTTON_NG, side, top2);
		}
		else if (LangManager.DrawButton(LangMsg.USEITEM_SLASH_BUTTON, side, top2))
		{
			if (selectUseItem.Slash)
			{
				selectUseItem.Slash = false;
				if (info.Item.Slash <= 0)
				{
					intGold += itemPrice.Slash.Price;
				}
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Slash = true;
					if (info.Item.Slash <= 0)
					{
						intGold -= itemPrice.Slash.Price;
					}
				}
			}
		}
		if (selectUseItem.Slash)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top2);
		}
		x = side+3; y = top2 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(info.Item.Slash.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// The gold summary sits at a fixed y of 500 inside the popup, below both button rows.
		DrawGold(500, (int)rect.x, (int)rect.y);

		side = (int)rect.width / 2 + (int)rect.x;
		LangManager.Draw(LangMsg.USEITEM_COST, side, 550 + (int)rect.y);
		
		// 購入ボタン
		side = LangManager.GetLeftCenter(LangMsg.BUTTON_OK, (int)rect.width) + (int)rect.x;
		if (LangManager.DrawButton(LangMsg.BUTTON_OK, side, 600 + (int)rect.y))
		{
			// Unchanged gold means every pick is already owned, so the choice is returned at once.
			// Otherwise the Buy confirmation opens with intGold still holding the projected
			// balance.
			if (intGold == intDefaultGold)
			{
				// 変更がなかった場合
				ResultSelectUseItem = selectUseItem;
				Close();
			}
			else
			{
				popupType = PopupType.Buy;
			}
		}
	}
	
	/// <summary>
	/// Confirmation screen that rebuilds, every frame, the list of picked items whose owned count
	/// is zero, draws them centred, and offers to send or cancel the purchase.
	/// </summary>
	private void DrawBuy()
	{
		PlayerInfo info = Numer0nSystem.Numer0nApp.PlayerInfo;
		
		System.Collections.Generic.List<ShopItem> buyItems = new System.Collections.Generic.List<ShopItem>();
		// Only an owned count of exactly 0 adds an item; the Time entry joins the list whenever
		// selectUseItem.Time is set.
		if (info.Item.Shuffle == 0 && selectUseItem.Shuffle)
		{
			buyItems.Add(itemPrice.Shuffle);
		}
		if (info.Item.Target == 0 && selectUseItem.Target)
		{
			buyItems.Add(itemPrice.Target);
		}
		if (info.Item.Change == 0 && selectUseItem.Change)
		{
			buyItems.Add(itemPrice.Change);
		}
		if (info.Item.Double == 0 && selectUseItem.Double)
		{
			buyItems.Add(itemPrice.Double);
		}
		if (info.Item.HighAndLow == 0 && selectUseItem.HighAndLow)
		{
			buyItems.Add(itemPrice.HighLow);
		}
		if (info.Item.Time == 0 && selectUseItem.Time)
		{
			buyItems.Add(itemPrice.Time);
		}
		if (info.Item.Slash == 0 && selectUseItem.Slash)
		{
			buyItems.Add(itemPrice.Slash);
		}
		
		Rect rect = LangManager.GetCenter(LangMsg.SHOP_ITEM_BUY);
		LangManager.DrawLabel(LangMsg.SHOP_ITEM_BUY, (int)rect.x, (int)rect.y);
		
		int side = (int)(rect.x + rect.width / 2);
		LangManager.DrawLabel(LangMsg.SHOP_CONFIRM, side, (int)rect.y + 10);
		
		int width_item = LangManager.GetTextureWidth(LangMsg.SHOP_ITEM_SHUFFLE_NAME);
		int alpha = 20;
		
		// Centres Count items of width width_item spaced alpha apart. For example, a width of 800,
		// an item width of 100 and three items give 400 - 50 - 60 * 2 = 230, so the items start at
		// 230, 350 and 470 and span 230 to 570 around 400.
		side = (int)(rect.width / 2 - width_item / 2 - 
			(width_item / 2 + alpha / 2) * (buyItems.Count - 1));
		
		side += (int)rect.x;
		for (int ii = 0; ii < buyItems.Count; ii++)
		{
			DrawCommon.DrawItemInfo(buyItems[ii], 0, side + (width_item + alpha) * ii, 70 + (int)rect.y);
		}

		// Uses the fixed-x overload, so only the vertical position follows the popup.
		DrawGold(230 + (int)rect.y);
		
		if (!IsBuying)
		{
			side = (int)(rect.width / 2 - LangManager.GetTextureWidth(LangMsg.BUTTON_OK) - 20 + rect.x);
			if (LangManager.DrawButton(LangMsg.BUTTON_OK, side, 280 + (int)rect.y))
			{
				BuyItem();
			}
			side = (int)(rect.width / 2 + 20 + rect.x);
			if (LangManager.DrawButton(LangMsg.BUTTON_NO, side, 280 + (int)rect.y))
			{
				// Going back to Select keeps the picks and intGold, so the player can adjust them
				// and confirm again.
				popupType = PopupType.Select;
			}
		}
	}
	
	// アイテム受け取り処理
	private void BuyItem()
	{
		INumer0nApp model = Numer0nSystem.Numer0nApp;
		PlayerInfo info = model.PlayerInfo;
		
		// Builds the same list as DrawBuy, so the request matches exactly what the confirmation
		// showed.
		System.Collections.Generic.List<ShopItem> buyItems = new System.Collections.Generic.List<ShopItem>();
		if (info.Item.Shuffle == 0 && selectUseItem.Shuffle)
		{
			buyItems.Add(itemPrice.Shuffle);
		}
		if (info.Item.Target == 0 && selectUseItem.Target)
		{
			buyItems.Add(itemPrice.Target);
		}
		if (info.Item.Change == 0 && selectUseItem.Change)
		{
			buyItems.Add(itemPrice.Change);
		}
		if (info.Item.Double == 0 && selectUseItem.Double)
		{
			buyItems.Add(itemPrice.Double);
		}
		if (info.Item.HighAndLow == 0 && selectUseItem.HighAndLow)
		{
			buyItems.Add(itemPrice.HighLow);
		}
		if (info.Item.Time == 0 && selectUseItem.Time)
		{
			buyItems.Add(itemPrice.Time);
		}
		if (info.Item.Slash == 0 && selectUseItem.Slash)
		{
			buyItems.Add(itemPrice.Slash);
		}
		
		// A true return only means the request was accepted; IsBuying then hides the buttons until
		// BuyItemResult reports the outcome. A false return goes straight to Error and shows
		// message 0008 here, leaving bolShowErrorPopup false so DrawError does not show it again.
		if (model.BuyItem(buyItems.ToArray()))
		{
			IsBuying = true;
		}
		else
		{
			popupType = PopupType.Error;
			comMsgBox.Show(LangManager.GetCurrentLanguage().ToName(), "0008");
		}
	}
	
	/// <summary>
	/// Receives the outcome of the purchase started in BuyItem. Success returns the selection and
	/// closes the popup, while failure hands the message box to DrawError through
	/// bolShowErrorPopup.
	/// </summary>
	private void BuyItemResult(bool bolResult, string strErrorCode)
	{
		if (bolResult)
		{
			ResultSelectUseItem = selectUseItem;
			Close();
		}
		else
		{
			popupType = PopupType.Error;
			bolShowErrorPopup = true;
		}
		
		// Cleared on both outcomes, which ends the wait that began in BuyItem.
		IsBuying = false;
	}

	private void DrawError()
	{
		if (bolShowErrorPopup)
		{
			comMsgBox.Show(LangManager.GetCurrentLanguage().ToName(), "0008");
			
			bolShowErrorPopup = false;
		}
		// Once comMsgBox.MessageBoxNum reaches 0, the popup closes with ResultSelectUseItem still
		// null, which tells the caller no items were taken.
		if (comMsgBox.MessageBoxNum == 0)
		{
			Close();
		}
	}
	
	/// <summary>
	/// Offline grid with the same layout as DrawSelect but no prices or gold: every button is
	/// always clickable, and confirming returns the selection directly.
	/// </summary>
	private void DrawSelectForPractice()
	{
		Rect rect = LangManager.GetCenter(LangMsg.USEITEM_TITLE);
		LangManager.DrawLabel(LangMsg.USEITEM_TITLE, (int)rect.x, (int)rect.y);
		
		int side = (int)rect.width / 2;
		LangManager.Draw(LangMsg.USEITEM_DESCRIPTION, side + (int)rect.x, 40 + (int)rect.y);
		
		int top1 = 100 + (int)rect.y;
		int margin = 50;
		
		int shuffle_width = LangManager.GetTextureWidth(LangMsg.USEITEM_SHUFFLE_BUTTON);
		int shuffle_height = LangManager.GetTextureHeight(LangMsg.USEITEM_SHUFFLE_BUTTON);
		
		int iLeft = (int)(rect.width / 2 - shuffle_width * 1.5 - margin + rect.x);
		
		// シャッフルボタン
		side = iLeft;
		if (LangManager.DrawButton(LangMsg.USEITEM_SHUFFLE_BUTTON, side, top1))
		{
			// Each pick moves one unit from the local counter into PlayerInfo's item count, and
			// each unpick moves it back, so the counter shows 0 while the item is picked. Show
			// resets the counters but not PlayerInfo, and the other five buttons follow the same
			// pattern.
			if (selectUseItem.Shuffle)
			{
				selectUseItem.Shuffle = false;
				shuffleItemLeft++;
				Numer0nSystem.Numer0nApp.PlayerInfo.Item.Shuffle--;
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Shuffle = true;
					shuffleItemLeft--;
					Numer0nSystem.Numer0nApp.PlayerInfo.Item.Shuffle++;
				}
			}
		}
		if (selectUseItem.Shuffle)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top1);
		}
		int x = side+3, y = top1 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		// Shows the practice counter instead of the stored stock.
		LangManager.DrawText(shuffleItemLeft.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 照合ボタン
		side = iLeft + (shuffle_width + margin);
		if (LangManager.DrawButton(LangMsg.USEITEM_TARGET_BUTTON, side, top1))
		{
			if (selectUseItem.Target)
			{
				selectUseItem.Target = false;
				targetItemLeft++;
				Numer0nSystem.Numer0nApp.PlayerInfo.Item.Target--;
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Target = true;
					targetItemLeft--;
					Numer0nSystem.Numer0nApp.PlayerInfo.Item.Target++;
				}
			}
		}
		if (selectUseItem.Target)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top1);
		}
		x = side+3; y = top1 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(targetItemLeft.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 置き換えボタン
		side = iLeft + (shuffle_width + margin) * 2;
		if (LangManager.DrawButton(LangMsg.USEITEM_CHANGE_BUTTON, side, top1))
		{
			if (selectUseItem.Change)
			{
				selectUseItem.Change = false;
				changetemLeft++;
				Numer0nSystem.Numer0nApp.PlayerInfo.Item.Change--;
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Change = true;
					changetemLeft--;
					Numer0nSystem.Numer0nApp.PlayerInfo.Item.Change++;
				}
			}
		}
		if (selectUseItem.Change)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top1);
		}
		x = side+3; y = top1 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(changetemLeft.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 倍アイテムボタン
		side = iLeft;
		int top2 = top1 + shuffle_height + 50;
		if (LangManager.DrawButton(LangMsg.USEITEM_DOUBLE_BUTTON, side, top2))
		{
			if (selectUseItem.Double)
			{
				selectUseItem.Double = false;
				doubleItemLeft++;
				Numer0nSystem.Numer0nApp.PlayerInfo.Item.Double--;
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Double = true;
					doubleItemLeft--;
					Numer0nSystem.Numer0nApp.PlayerInfo.Item.Double++;
				}
			}
		}
		if (selectUseItem.Double)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top2);
		}
		x = side+3; y = top2 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(doubleItemLeft.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// HighBurowボタン
		side = iLeft + (shuffle_width + margin);
		if (LangManager.DrawButton(LangMsg.USEITEM_HIGHLOW_BUTTON, side, top2))
		{
			if (selectUseItem.HighAndLow)
			{
				selectUseItem.HighAndLow = false;
				highlowItemLeft++;
				Numer0nSystem.Numer0nApp.PlayerInfo.Item.HighAndLow--;
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.HighAndLow = true;
					highlowItemLeft--;
					Numer0nSystem.Numer0nApp.PlayerInfo.Item.HighAndLow++;
				}
			}
		}
		if (selectUseItem.HighAndLow)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top2);
		}
		x = side+3; y = top2 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(highlowItemLeft.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		// 斬りボタン
		side = iLeft + (shuffle_width + margin) * 2;
		if (LangManager.DrawButton(LangMsg.USEITEM_SLASH_BUTTON, side, top2))
		{
			if (selectUseItem.Slash)
			{
				selectUseItem.Slash = false;
				slashItemLeft++;
				Numer0nSystem.Numer0nApp.PlayerInfo.Item.Slash--;
			}
			else
			{
				if (selectUseItem.SelectNum < 3)
				{
					selectUseItem.Slash = true;
					slashItemLeft--;
					Numer0nSystem.Numer0nApp.PlayerInfo.Item.Slash++;
				}
			}
		}
		if (selectUseItem.Slash)
		{
			LangManager.DrawLabel(LangMsg.USEITEM_SELECT_COMMENT, side + 30, top2);
		}
		x = side+3; y = top2 + shuffle_height-5;
		LangManager.DrawLabel(LangMsg.USEITEM_NUM, x, y);
		LangManager.DrawText(slashItemLeft.ToString(), NmLang.Gothic, 20, new Rect(x + 60, y, 40, 30), TextAnchor.MiddleCenter, TextClipping.Overflow);
		
		side = (int)rect.width / 2 + (int)rect.x;
		
		// 購入ボタン
		side = LangManager.GetLeftCenter(LangMsg.BUTTON_OK, (int)rect.width) + (int)rect.x;
		// Practice picks need no purchase, so OK always returns the selection and closes the
		// popup.
		if (LangManager.DrawButton(LangMsg.BUTTON_OK, side, 600 + (int)rect.y))
		{
			ResultSelectUseItem = selectUseItem;
			Close();
		}
	}
}
