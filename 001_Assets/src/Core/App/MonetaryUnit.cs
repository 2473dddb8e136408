namespace Numer0n.Core.App
{
	/// <summary>
	/// 通貨単位(価格マスタのMonetaryUnit "00":チップ、以外:ゴールド)
	/// </summary>
	public enum MonetaryUnit
	{
		/// <summary>
		/// チップ
		/// </summary>
		CHIP = 0,

		/// <summary>
		/// ゴールド
		/// </summary>
		GOLD = 1,
	}

	/// <summary>
	/// 購入価格と通貨単位
	/// </summary>
	public static class PurchasePriceAndUnit
	{
		/// <summary>
		/// 通貨単位の別名(販売アイテム情報の MonetaryUnit と比較できます)
		/// </summary>
		public static class MonetaryUnitKind
		{
			/// <summary>
			/// チップ
			/// </summary>
			public const MonetaryUnit Chip = MonetaryUnit.CHIP;
		}
	}
}
