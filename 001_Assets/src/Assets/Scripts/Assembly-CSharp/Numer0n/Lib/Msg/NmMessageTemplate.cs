/*
 * Describes a group or loop layout as data: a name, a repeat count, an optional counter name and
 * an ordered list of child definitions. Children are either further templates or item definitions,
 * so a template forms a tree. AddItem returns the template itself so definitions can be chained.
 * Enumeration yields children in the order they were added, which is the order their fields take
 * in the layout.
 */
using System.Collections;
using System.Collections.Generic;

namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージテンプレートクラス
    //--------------------------------------------
    /// <summary>
    /// メッセージテンプレートクラス
    /// グループまたはループの定義です。LoopCountが1ならグループ、それ以外ならループになります。
    /// </summary>
    public class NmMessageTemplate : INmMessageTemplateItem, IEnumerable<INmMessageTemplateItem>
    {
        /// <summary>子の定義</summary>
        private List<INmMessageTemplateItem> m_lstItem = new List<INmMessageTemplateItem>();

        /// <summary>
        /// コンストラクタです。名前のないグループを定義します。
        /// </summary>
        public NmMessageTemplate()
            : this(null, 1, null)
        {
        }

        /// <summary>
        /// コンストラクタです。グループを定義します。
        /// </summary>
        /// <param name="strName">グループ名</param>
        public NmMessageTemplate(string strName)
            : this(strName, 1, null)
        {
        }

        /// <summary>
        /// コンストラクタです。固定回数のループを定義します。
        /// </summary>
        /// <param name="strName">ループ名</param>
        /// <param name="intLoopCount">繰り返し数</param>
        public NmMessageTemplate(string strName, int intLoopCount)
            : this(strName, intLoopCount, null)
        {
        }

        /// <summary>
        /// コンストラクタです。カウンタ項目で繰り返し数が決まるループを定義します。
        /// </summary>
        /// <param name="strName">ループ名</param>
        /// <param name="intLoopCount">最大繰り返し数</param>
        /// <param name="strLoopCounterName">繰り返し数を持つ項目の名前</param>
        public NmMessageTemplate(string strName, int intLoopCount, string strLoopCounterName)
        {
            // Values are stored as given, with no checks; a zero or negative count is accepted
            // here.
            Name = strName;
            LoopCount = intLoopCount;
            LoopCounterName = strLoopCounterName;
        }

        /// <summary>グループ名</summary>
        public string Name { get; set; }

        /// <summary>（最大）繰り返し数</summary>
        public int LoopCount { get; set; }

        /// <summary>繰り返し数を持つ項目の名前</summary>
        public string LoopCounterName { get; set; }

        /// <summary>
        /// 子の定義を追加します。
        /// </summary>
        /// <param name="items">追加する定義</param>
        /// <returns>このテンプレート</returns>
        public NmMessageTemplate AddItem(params INmMessageTemplateItem[] items)
        {
            // Appends after any earlier definitions and keeps the argument order; duplicates are
            // allowed, and a call with no arguments adds nothing but still returns this template.
            m_lstItem.AddRange(items);
            return this;
        }

        /// <summary>
        /// 子の定義の列挙子を取得します。
        /// </summary>
        public IEnumerator<INmMessageTemplateItem> GetEnumerator()
        {
            // Children come back in insertion order.
            return m_lstItem.GetEnumerator();
        }

        /// <summary>
        /// 子の定義の列挙子を取得します。
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
