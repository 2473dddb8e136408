/*
 * Acts as a group whose children are the repetitions of a loop, of which only the first
 * CurrentCount take part in Size, Write and Read. The count comes from a counter item found by
 * name in the nearest enclosing group that has one, parsed as an integer and clamped to the number
 * of repetitions present. Without a counter name, or when no enclosing group has the counter,
 * every repetition counts. Path lookup treats a numeric segment as a repetition index and
 * otherwise descends into the first repetition.
 */
using System;

namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージループ管理クラス
    //--------------------------------------------
    /// <summary>
    /// メッセージループ管理クラス
    /// ループテンプレートの繰り返し（最大LoopCount個のグループ）を保持します。
    /// 電文上にはカウンタ項目の値の個数だけ並びます（カウンタ項目がなければLoopCount個）。
    /// 繰り返しは "Det/0/ItemID" のように番号で指定し、番号を省略すると先頭の繰り返しを指します。
    /// </summary>
    public class NmMessageLoopManager : NmMessageGroup
    {
        /// <summary>最大繰り返し数</summary>
        private int m_intLoopCount;

        /// <summary>繰り返し数を持つ項目の名前</summary>
        private string m_strLoopCounterName;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="owner">所属するメッセージ</param>
        /// <param name="strName">ループ名</param>
        /// <param name="intLoopCount">最大繰り返し数</param>
        /// <param name="strLoopCounterName">繰り返し数を持つ項目の名前</param>
        public NmMessageLoopManager(NmMessage owner, string strName, int intLoopCount, string strLoopCounterName)
            : base(owner, strName)
        {
            m_intLoopCount = intLoopCount;
            m_strLoopCounterName = strLoopCounterName;
        }

        /// <summary>
        /// 電文上のバイト長を取得します。
        /// </summary>
        public override int Size
        {
            get
            {
                int intSize = 0;
                // Only the counted repetitions are summed: five 12-byte repetitions with a counter
                // of "3" give 36.
                int intCount = CurrentCount;
                for (int i = 0; i < intCount; i++)
                {
                    intSize += Children[i].Size;
                }
                return intSize;
            }
        }

        /// <summary>
        /// 電文上の繰り返し数を取得します。
        /// カウンタ項目を同じグループから外側へ向かって探し、その値（0～最大繰り返し数）を使います。
        /// 値が数値でない（空白など）場合は0です。
        /// </summary>
        private int CurrentCount
        {
            get
            {
                if (string.IsNullOrEmpty(m_strLoopCounterName))
                {
                    return Children.Count;
                }

                // The search starts at Parent, not at this loop, so the counter must be a sibling
                // of the loop or sit in an enclosing group; Parent comes from NmMessageGroup.Add.
                for (NmMessageGroup group = Parent; group != null; group = group.Parent)
                {
                    // A node of that name that is a group or loop is not an item, so the search
                    // continues outward.
                    NmMessageItem counter = group.FindChild(m_strLoopCounterName) as NmMessageItem;
                    if (counter != null)
                    {
                        int intCount;
                        if (!int.TryParse(counter.GetStringValue(), out intCount))
                        {
                            return 0;
                        }
                        // The value is clamped to the repetitions present: "7" with five
                        // repetitions gives 5, and "-2" gives 0.
                        return Math.Max(0, Math.Min(intCount, Children.Count));
                    }
                }
                // The counter name is set but no enclosing group has such an item, so every
                // repetition counts.
                return Children.Count;
            }
        }

        /// <summary>
        /// 繰り返しを番号で取得します。番号でない名前は先頭の繰り返しから探します。
        /// </summary>
        internal override NmMessageNode FindChild(string strName)
        {
            int intIndex;
            if (int.TryParse(strName, out intIndex))
            {
                // Any existing repetition can be addressed, including ones beyond the current
                // count; an out-of-range index gives null.
                return (intIndex >= 0 && intIndex < Children.Count) ? Children[intIndex] : null;
            }
            // A loop with no repetitions yields null for every name.
            return Children.Count > 0 ? Children[0].FindChild(strName) : null;
        }

        /// <summary>
        /// 電文上の個数の繰り返しをバイト配列に書き込みます。
        /// </summary>
        internal override int Write(byte[] bytDest, int intOffset)
        {
            // The count is read once before writing, from the counter's current value.
            int intCount = CurrentCount;
            for (int i = 0; i < intCount; i++)
            {
                intOffset = Children[i].Write(bytDest, intOffset);
            }
            return intOffset;
        }

        /// <summary>
        /// バイト配列から電文上の個数の繰り返しを読み込みます。
        /// </summary>
        internal override int Read(byte[] bytSource, int intOffset)
        {
            // The counter value is read as it stands now, so for a received message the counter
            // must be read earlier in the same pass for its new value to apply.
            int intCount = CurrentCount;
            for (int i = 0; i < intCount; i++)
            {
                intOffset = Children[i].Read(bytSource, intOffset);
            }
            return intOffset;
        }
    }
}
