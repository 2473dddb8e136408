/*
 * Keeps an ordered list of child nodes and treats them as one contiguous span of the message. Size
 * sums the children, and Write, Read and Fill walk the children in list order, each passing its
 * returned offset to the next. Path lookups split on '/' and step down one level at a time through
 * each node's FindChild, so the same path syntax reaches into nested groups and loops. The public
 * setters resolve a path to a leaf item and throw ArgumentException when it is missing or not an
 * item, while GetStringValue returns an empty string instead. Children must be added through Add
 * so that their Parent is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージグループクラス
    //--------------------------------------------
    /// <summary>
    /// メッセージグループクラス
    /// 子ノードを順に並べたノードです。子ノードは "Body/UserInfo/UserName" のようなパスで指定します。
    /// </summary>
    public class NmMessageGroup : NmMessageNode, IEnumerable<NmMessageNode>
    {
        /// <summary>子ノード</summary>
        private List<NmMessageNode> m_lstChild = new List<NmMessageNode>();

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="owner">所属するメッセージ（メッセージ自身の場合はnull）</param>
        /// <param name="strName">グループ名</param>
        public NmMessageGroup(NmMessage owner, string strName)
            : base(owner, strName)
        {
        }

        /// <summary>
        /// 電文上のバイト長を取得します。
        /// </summary>
        public override int Size
        {
            get
            {
                // Recomputed on every call from the children, so a loop child whose counter
                // changes also changes the group's size; for example, children of 4 and 10 bytes
                // give 14.
                int intSize = 0;
                foreach (NmMessageNode node in m_lstChild)
                {
                    intSize += node.Size;
                }
                return intSize;
            }
        }

        /// <summary>
        /// 子ノードの一覧を取得します。
        /// </summary>
        protected List<NmMessageNode> Children
        {
            // Exposed to subclasses so NmMessageLoopManager can index its repetitions directly.
            get { return m_lstChild; }
        }

        /// <summary>
        /// 子ノードを追加します。
        /// </summary>
        /// <param name="node">子ノード</param>
        public void Add(NmMessageNode node)
        {
            // Setting Parent here lets a loop child search outward for its counter item; a node
            // put into the list without this keeps a null Parent.
            node.Parent = this;
            m_lstChild.Add(node);
        }

        /// <summary>
        /// パスで指定したノードを取得します。
        /// </summary>
        /// <param name="strPath">"/"区切りのパス</param>
        /// <returns>ノード（存在しない場合はnull）</returns>
        public NmMessageNode GetChildNode(string strPath)
        {
            NmMessageNode node = this;
            // RemoveEmptyEntries ignores leading, trailing and doubled slashes, so
            // "/Body//UserInfo/" resolves like "Body/UserInfo", and an empty path or "/" returns
            // this group itself.
            foreach (string strName in strPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each step uses the current node's FindChild, so reaching a leaf item ends the
                // walk with null (the base FindChild), and a loop takes numeric segments as
                // repetition indexes.
                node = node.FindChild(strName);
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        /// <summary>
        /// パスで指定したノードの値を文字列で取得します。
        /// </summary>
        /// <param name="strPath">"/"区切りのパス</param>
        /// <returns>ノードの値（ノードが無い場合は空文字列）</returns>
        public string GetStringValue(string strPath)
        {
            NmMessageNode node = GetChildNode(strPath);
            // The missing case gives the same result as an item whose trimmed value is empty, so
            // callers cannot tell the two apart from the return value.
            return node != null ? node.GetStringValue() : string.Empty;
        }

        /// <summary>
        /// パスで指定した項目に文字列を設定します。
        /// </summary>
        /// <param name="strPath">"/"区切りのパス</param>
        /// <param name="strValue">設定する値</param>
        public void SetStringValue(string strPath, string strValue)
        {
            // Unlike GetStringValue, a missing path or a path that ends at a group or loop throws
            // ArgumentException.
            GetItem(strPath).SetStringValue(strValue);
        }

        /// <summary>
        /// パスで指定した項目にバイト配列を設定します。
        /// </summary>
        /// <param name="strPath">"/"区切りのパス</param>
        /// <param name="bytValue">設定する値</param>
        public void SetByteValue(string strPath, byte[] bytValue)
        {
            // The bytes are padded or cut to the target item's fixed length by
            // NmMessageItem.SetByteValue.
            GetItem(strPath).SetByteValue(bytValue);
        }

        /// <summary>
        /// 受信した電文を解析して各項目に設定します。
        /// ループの繰り返し数はその時点で読み込んだカウンタ項目の値で決まります。
        /// </summary>
        /// <param name="bytValue">電文のバイト配列</param>
        public void SetByteValue(byte[] bytValue)
        {
            // The returned offset is discarded, so bytes beyond the defined layout are ignored,
            // and items the array does not reach keep their previous values.
            Read(bytValue, 0);
        }

        /// <summary>
        /// すべての項目を指定のバイト列の繰り返しで埋めます。
        /// </summary>
        /// <param name="bytFill">埋めるバイト列</param>
        public void Clear(byte[] bytFill)
        {
            // The pattern restarts at the first byte of each item; for example, a one-byte pattern
            // of a space sets every byte of every item to a space.
            Fill(bytFill);
        }

        /// <summary>
        /// 子ノードの列挙子を取得します。
        /// </summary>
        public IEnumerator<NmMessageNode> GetEnumerator()
        {
            // Yields only the direct children, in the order they were added.
            return m_lstChild.GetEnumerator();
        }

        /// <summary>
        /// 子ノードの列挙子を取得します。
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 子ノードを名前で取得します。
        /// </summary>
        internal override NmMessageNode FindChild(string strName)
        {
            // Names are compared with ordinal equality and the first match wins, so a later child
            // with a duplicate name cannot be reached by path.
            return m_lstChild.Find(node => node.Name == strName);
        }

        /// <summary>
        /// 子ノードの内容を順にバイト配列に書き込みます。
        /// </summary>
        internal override int Write(byte[] bytDest, int intOffset)
        {
            foreach (NmMessageNode node in m_lstChild)
            {
                // The destination must already have room for Size bytes from the starting offset;
                // GetByteValue allocates exactly that.
                intOffset = node.Write(bytDest, intOffset);
            }
            return intOffset;
        }

        /// <summary>
        /// バイト配列から子ノードの内容を順に読み込みます。
        /// </summary>
        internal override int Read(byte[] bytSource, int intOffset)
        {
            foreach (NmMessageNode node in m_lstChild)
            {
                // Mirrors Write so that a message written and read back lands in the same items.
                intOffset = node.Read(bytSource, intOffset);
            }
            return intOffset;
        }

        /// <summary>
        /// 子ノードを指定のバイト列の繰り返しで埋めます。
        /// </summary>
        internal override void Fill(byte[] bytFill)
        {
            foreach (NmMessageNode node in m_lstChild)
            {
                // Covers every child, including loop repetitions beyond the current count, since
                // NmMessageLoopManager does not override Fill.
                node.Fill(bytFill);
            }
        }

        /// <summary>
        /// パスで指定したノードを取得します。
        /// </summary>
        /// <param name="strPath">"/"区切りのパス</param>
        /// <returns>ノード</returns>
        /// <exception cref="ArgumentException">ノードが存在しない場合</exception>
        private NmMessageNode GetNode(string strPath)
        {
            NmMessageNode node = GetChildNode(strPath);
            if (node == null)
            {
                throw new ArgumentException("No such node: " + strPath, "strPath");
            }
            return node;
        }

        /// <summary>
        /// パスで指定した項目を取得します。
        /// </summary>
        /// <param name="strPath">"/"区切りのパス</param>
        /// <returns>項目</returns>
        /// <exception cref="ArgumentException">項目が存在しない場合</exception>
        private NmMessageItem GetItem(string strPath)
        {
            // The "as" cast yields null for groups and loops, which turns into the second
            // exception below.
            NmMessageItem item = GetNode(strPath) as NmMessageItem;
            if (item == null)
            {
                throw new ArgumentException("Not an item: " + strPath, "strPath");
            }
            return item;
        }
    }
}
