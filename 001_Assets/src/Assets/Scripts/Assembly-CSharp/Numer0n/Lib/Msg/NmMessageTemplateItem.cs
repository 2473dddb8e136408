/*
 * Holds one fixed-length field definition: a name, a byte length, a type and an optional
 * size-counter name, all of which stay settable after construction. The two-argument constructor
 * defines a string item with no size counter.
 */
namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージテンプレート項目クラス
    //--------------------------------------------
    /// <summary>
    /// メッセージテンプレート項目クラス
    /// 固定長項目の定義です。
    /// </summary>
    public class NmMessageTemplateItem : INmMessageTemplateItem
    {
        /// <summary>
        /// コンストラクタです。文字列項目を定義します。
        /// </summary>
        /// <param name="strName">項目名</param>
        /// <param name="intSize">項目長（バイト）</param>
        public NmMessageTemplateItem(string strName, int intSize)
            : this(strName, intSize, MessageNodeType.String, null)
        {
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="strName">項目名</param>
        /// <param name="intSize">項目長（バイト）</param>
        /// <param name="type">項目種別</param>
        /// <param name="strSizeCounter">サイズカウンタ項目名</param>
        public NmMessageTemplateItem(string strName, int intSize, MessageNodeType type, string strSizeCounter)
        {
            // Stored without checks; a zero or negative size is accepted here.
            Name = strName;
            Size = intSize;
            Type = type;
            SizeCounter = strSizeCounter;
        }

        /// <summary>項目名</summary>
        public string Name { get; set; }

        /// <summary>項目長（バイト）</summary>
        public int Size { get; set; }

        /// <summary>項目種別</summary>
        public MessageNodeType Type { get; set; }

        /// <summary>サイズカウンタ項目名</summary>
        public string SizeCounter { get; set; }
    }
}
