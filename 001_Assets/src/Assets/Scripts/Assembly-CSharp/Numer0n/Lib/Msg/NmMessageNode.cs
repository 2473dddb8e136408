namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージノード基底クラス
    //--------------------------------------------
    /// <summary>
    /// メッセージノード基底クラス
    /// メッセージを構成するノード（グループ、ループ、項目）の共通部分です。
    /// </summary>
    public abstract class NmMessageNode
    {
        /// <summary>所属するメッセージ</summary>
        private NmMessage m_owner;

        /// <summary>ノード名</summary>
        private string m_strName;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="owner">所属するメッセージ（メッセージ自身の場合はnull）</param>
        /// <param name="strName">ノード名</param>
        protected NmMessageNode(NmMessage owner, string strName)
        {
            m_owner = owner;
            m_strName = strName;
        }

        /// <summary>
        /// ノード名を取得します。
        /// </summary>
        public string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// 所属するメッセージを取得します。
        /// </summary>
        public NmMessage Owner
        {
            get { return m_owner ?? this as NmMessage; }
        }

        /// <summary>
        /// 親グループを取得します。
        /// </summary>
        public NmMessageGroup Parent { get; internal set; }

        /// <summary>
        /// 電文上のバイト長を取得します。
        /// </summary>
        public abstract int Size { get; }

        /// <summary>
        /// ノードの内容をバイト配列で取得します。
        /// </summary>
        /// <returns>電文上のバイト配列</returns>
        public byte[] GetByteValue()
        {
            byte[] bytValue = new byte[Size];
            Write(bytValue, 0);
            return bytValue;
        }

        /// <summary>
        /// ノードの内容を文字列で取得します。
        /// </summary>
        /// <returns>電文上のバイト配列を文字列にしたもの</returns>
        public virtual string GetStringValue()
        {
            return Owner.Encoding.GetString(GetByteValue());
        }

        /// <summary>
        /// 子ノードを名前で取得します。
        /// </summary>
        /// <param name="strName">子ノード名</param>
        /// <returns>子ノード（存在しない場合はnull）</returns>
        internal virtual NmMessageNode FindChild(string strName)
        {
            return null;
        }

        /// <summary>
        /// ノードの内容をバイト配列に書き込みます。
        /// </summary>
        /// <param name="bytDest">書き込み先</param>
        /// <param name="intOffset">書き込み開始位置</param>
        /// <returns>書き込み後の位置</returns>
        internal abstract int Write(byte[] bytDest, int intOffset);

        /// <summary>
        /// バイト配列からノードの内容を読み込みます。
        /// 配列が足りない部分は変更しません。
        /// </summary>
        /// <param name="bytSource">読み込み元</param>
        /// <param name="intOffset">読み込み開始位置</param>
        /// <returns>読み込み後の位置</returns>
        internal abstract int Read(byte[] bytSource, int intOffset);

        /// <summary>
        /// ノードの内容を指定のバイト列の繰り返しで埋めます。
        /// </summary>
        /// <param name="bytFill">埋めるバイト列</param>
        internal abstract void Fill(byte[] bytFill);
    }
}
