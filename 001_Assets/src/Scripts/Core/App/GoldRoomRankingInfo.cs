namespace Numer0n.Core.App
{
    /// <summary>
    /// 練習部屋ランキング情報。
    /// </summary>
    public class GoldRoomRankingInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        /// <param name="intRank">ランク。</param>
        /// <param name="strName">プレイヤー名。</param>
        /// <param name="intWinCount">勝利回数。</param>
        /// <param name="intTotalCount">対戦回数。</param>
        internal GoldRoomRankingInfo(int intRank, string strName, int intWinCount, int intTotalCount)
        {
            // The constructor is internal and the setters are private, so entries are built only
            // inside this assembly and cannot be changed from outside. Rank is stored as given,
            // not derived from the counts.
            this.Rank = intRank;
            this.Name = strName;
            this.WinCount = intWinCount;
            this.TotalCount = intTotalCount;
        }

        /// <summary>
        /// ランク。
        /// </summary>
        public int Rank { get; private set; }
        /// <summary>
        /// プレイヤー名。
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 勝利回数。
        /// </summary>
        public int WinCount { get; private set; }
        /// <summary>
        /// 対戦回数。
        /// </summary>
        public int TotalCount { get; private set; }
    }
}
