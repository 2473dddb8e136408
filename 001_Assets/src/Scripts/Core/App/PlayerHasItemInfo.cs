/*
 * Tracks which of seven battle items a player brings, one bool each, and converts between that
 * form and arrays of item ID strings. SetHaveItemArray clears everything and sets flags from an ID
 * list, GetHaveItemArray turns the flags back into IDs, and SelectNum counts the true flags.
 * Because each item is a single bool, duplicates collapse and input order is lost. The output
 * follows the fixed ID order from 00110 to 00170.
 */
using System.Collections.Generic;

namespace Numer0n.Core.App
{
    /// <summary>
    /// 対戦に持ち込むアイテムの所有情報。
    /// </summary>
    public class PlayerHasItemInfo
    {
        /// <summary>
        /// ハイ＆ローのアイテムID。
        /// </summary>
        private const string ItemIDHighAndLow = "00110";
        /// <summary>
        /// ダブルのアイテムID。
        /// </summary>
        private const string ItemIDDouble = "00120";
        /// <summary>
        /// ターゲットのアイテムID。
        /// </summary>
        private const string ItemIDTarget = "00130";
        /// <summary>
        /// タイムのアイテムID。
        /// </summary>
        private const string ItemIDTime = "00140";
        /// <summary>
        /// シャッフルのアイテムID。
        /// </summary>
        private const string ItemIDShuffle = "00150";
        /// <summary>
        /// チェンジのアイテムID。
        /// </summary>
        private const string ItemIDChange = "00160";
        /// <summary>
        /// スラッシュのアイテムID。
        /// </summary>
        private const string ItemIDSlash = "00170";

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public PlayerHasItemInfo()
        {
            // Starts with no items owned, the same state that Reset and SetHaveItemArray(null)
            // produce.
            this.Reset();
        }


        /// <summary>
        /// シャッフル。
        /// </summary>
        public bool Shuffle { get; set; }
        /// <summary>
        /// チェンジ。
        /// </summary>
        public bool Change { get; set; }
        /// <summary>
        /// ハイ＆ロー。
        /// </summary>
        public bool HighAndLow { get; set; }
        /// <summary>
        /// ターゲット。
        /// </summary>
        public bool Target { get; set; }
        /// <summary>
        /// タイム。
        /// </summary>
        public bool Time { get; set; }
        /// <summary>
        /// ダブル。
        /// </summary>
        public bool Double { get; set; }
        /// <summary>
        /// スラッシュ。
        /// </summary>
        public bool Slash { get; set; }
        /// <summary>
        /// 選択（所有）しているアイテムの数。
        /// </summary>
        public int SelectNum
        {
            get
            {
                // Counts the true flags, so the result is 0 to 7 whatever order they were set in.
                int intNum = 0;
                if (this.Shuffle) { intNum++; }
                if (this.Change) { intNum++; }
                if (this.HighAndLow) { intNum++; }
                if (this.Target) { intNum++; }
                if (this.Time) { intNum++; }
                if (this.Double) { intNum++; }
                if (this.Slash) { intNum++; }
                return intNum;
            }
        }


        /// <summary>
        /// すべてのアイテムを未所有にする。
        /// </summary>
        public void Reset()
        {
            this.Shuffle = false;
            this.Change = false;
            this.HighAndLow = false;
            this.Target = false;
            this.Time = false;
            this.Double = false;
            this.Slash = false;
        }

        /// <summary>
        /// アイテムIDの配列から所有情報を設定する。
        /// 配列に含まれないアイテムは未所有になる。
        /// </summary>
        /// <param name="strItems">所有しているアイテムIDの配列。</param>
        public void SetHaveItemArray(string[] strItems)
        {
            // Clearing first makes this a full replacement: IDs missing from the array end up
            // unowned instead of keeping their earlier value.
            this.Reset();

            // A null array leaves all items unowned rather than throwing.
            if (strItems == null)
            {
                return;
            }

            foreach (string strItem in strItems)
            {
                // Null entries are skipped, so one null element does not stop the rest from being
                // read.
                if (strItem == null)
                {
                    continue;
                }

                // Trimming lets padded IDs match, e.g. " 00150 " sets Shuffle. Apart from that,
                // the match must be exact.
                switch (strItem.Trim())
                {
                    case ItemIDHighAndLow:
                        this.HighAndLow = true;
                        break;
                    case ItemIDDouble:
                        this.Double = true;
                        break;
                    case ItemIDTarget:
                        this.Target = true;
                        break;
                    case ItemIDTime:
                        this.Time = true;
                        break;
                    case ItemIDShuffle:
                        this.Shuffle = true;
                        break;
                    case ItemIDChange:
                        this.Change = true;
                        break;
                    case ItemIDSlash:
                        this.Slash = true;
                        break;
                    // Unknown IDs are ignored, and a repeated ID just sets the same flag again.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 所有しているアイテムのアイテムID配列を取得する。
        /// </summary>
        /// <returns>アイテムIDの配列（アイテムID順）。</returns>
        public string[] GetHaveItemArray()
        {
            List<string> lstItems = new List<string>();

            // The order comes from these checks, not from the input: {"00150", "00110", "00110"}
            // given to SetHaveItemArray comes back as {"00110", "00150"}.
            if (this.HighAndLow)
            {
                lstItems.Add(ItemIDHighAndLow);
            }
            if (this.Double)
            {
                lstItems.Add(ItemIDDouble);
            }
            if (this.Target)
            {
                lstItems.Add(ItemIDTarget);
            }
            if (this.Time)
            {
                lstItems.Add(ItemIDTime);
            }
            if (this.Shuffle)
            {
                lstItems.Add(ItemIDShuffle);
            }
            if (this.Change)
            {
                lstItems.Add(ItemIDChange);
            }
            if (this.Slash)
            {
                lstItems.Add(ItemIDSlash);
            }

            // Returns an empty array, never null, when nothing is owned.
            return lstItems.ToArray();
        }
    }
}
