namespace Numer0n.Core.App
{
    /// <summary>
    /// 獲得アイテム情報。
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public ItemInfo()
        {
            this.ItemID = string.Empty;
            this.Num = 0;
        }

        /// <summary>
        /// アイテムID（"00110"：ハイ＆ロー、"00002"：チップ など）。
        /// </summary>
        public string ItemID { get; set; }
        /// <summary>
        /// 個数。
        /// </summary>
        public int Num { get; set; }
    }
}
