namespace Numer0n.Core.App
{
	/// <summary>
	/// 販売アイテム情報
	/// </summary>
	public class ShopInfo
	{
		/// <summary>
		/// 販売している追加ゴールド
		/// </summary>
		public ShopGoldItem[] Gold { get; internal set; }

		/// <summary>
		/// 販売しているチップ
		/// </summary>
		public ShopItem[] Chip { get; internal set; }

		/// <summary>
		/// 販売しているチケット
		/// </summary>
		public ShopItem[] Ticket { get; internal set; }

		/// <summary>
		/// 販売しているVSアイテム
		/// </summary>
		public ShopItem[] VsItem { get; internal set; }

		/// <summary>
		/// 販売しているバーチャルアイテム
		/// </summary>
		public ShopItem[] VirtualItem { get; internal set; }
	}

	/// <summary>
	/// ゴールド販売アイテム情報
	/// </summary>
	public class ShopGoldItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strProductID">商品ID</param>
		/// <param name="intItemNum">商品個数</param>
		/// <param name="intPrice">商品価格</param>
		public ShopGoldItem(string strProductID, int intItemNum, int intPrice)
		{
			// Unlike ShopItem, a gold item has no monetary unit or item class, and any code may
			// construct it.
			this.ProductID = strProductID;
			this.ItemNum = intItemNum;
			this.Price = intPrice;
		}

		/// <summary>
		/// 商品ID
		/// </summary>
		public string ProductID { get; private set; }

		/// <summary>
		/// 商品個数
		/// </summary>
		public int ItemNum { get; private set; }

		/// <summary>
		/// 商品価格
		/// </summary>
		public int Price { get; private set; }
	}

	/// <summary>
	/// 販売アイテム情報
	/// </summary>
	public class ShopItem
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strID">商品ID</param>
		/// <param name="strSubID">商品SubID</param>
		/// <param name="intPrioriry">商品PROIRITY</param>
		/// <param name="intItemNum">商品内容数</param>
		/// <param name="unit">通貨単位</param>
		/// <param name="intPrice">商品価格</param>
		/// <param name="strItemClass">ITEM_CLASS</param>
		internal ShopItem(string strID, string strSubID, int intPrioriry, int intItemNum, MonetaryUnit unit, int intPrice, string strItemClass)
		{
			// Only this assembly creates shop items. Each value is stored as given and cannot
			// change afterwards.
			this.ID = strID;
			this.SubID = strSubID;
			this.Priority = intPrioriry;
			this.ItemNum = intItemNum;
			// Price has meaning only together with this unit.
			this.MonetaryUnit = unit;
			this.Price = intPrice;
			this.ItemClass = strItemClass;
		}

		/// <summary>
		/// 商品ID
		/// </summary>
		public string ID { get; private set; }

		/// <summary>
		/// 商品SubID
		/// </summary>
		public string SubID { get; private set; }

		/// <summary>
		/// PROIRITY
		/// </summary>
		public int Priority { get; private set; }

		/// <summary>
		/// 商品内容数
		/// </summary>
		public int ItemNum { get; private set; }

		/// <summary>
		/// 通貨単位
		/// </summary>
		public MonetaryUnit MonetaryUnit { get; private set; }

		/// <summary>
		/// 商品価格
		/// </summary>
		public int Price { get; private set; }

		/// <summary>
		/// ITEM_CLASS
		/// </summary>
		public string ItemClass{ get; private set; }
	}
}
