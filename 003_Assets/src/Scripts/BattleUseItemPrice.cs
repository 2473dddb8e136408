/*
 * Picks out of the shop's versus-item list the entries sold singly for gold, and stores each one
 * in its field by ID. Entries with another currency, quantity or ID are skipped. A field stays
 * null when no entry matches, and when an ID repeats, the last entry wins.
 */
using Numer0n.Core;
using Numer0n.Core.App;

/// <summary>
/// バトル中に購入できるアイテムの価格（ゴールドで1個ずつ）
/// 購入できないアイテムは null
/// </summary>
public class BattleUseItemPrice
{
	public ShopItem Shuffle;
	public ShopItem Change;
	public ShopItem HighLow;
	public ShopItem Target;
	public ShopItem Time;
	public ShopItem Double;
	public ShopItem Slash;

	public BattleUseItemPrice()
	{
		foreach (ShopItem item in Numer0nSystem.Numer0nApp.ShopInfo.VsItem)
		{
			if (item.MonetaryUnit != MonetaryUnit.GOLD || item.ItemNum != 1)
			{
				continue;
			}

			switch (item.ID)
			{
			case "00110":
				HighLow = item;
				break;
			case "00120":
				Double = item;
				break;
			case "00130":
				Target = item;
				break;
			case "00140":
				Time = item;
				break;
			case "00150":
				Shuffle = item;
				break;
			case "00160":
				Change = item;
				break;
			case "00170":
				Slash = item;
				break;
			}
		}
	}
}
