/*
 * Represents a fixed-length field as a byte array allocated once in the constructor, so Size never
 * changes. Text conversion uses the owning message's Encoding. String items pad with spaces and
 * drop trailing spaces and NULs on read, while other types pad with 0x00 and are returned
 * untrimmed. Write and Read always advance the offset by the full Size, which keeps every later
 * field aligned.
 */
using System;

namespace Numer0n.Lib.Msg
{
    //--------------------------------------------
    // メッセージ項目クラス
    //--------------------------------------------
    /// <summary>
    /// メッセージ項目クラス
    /// 固定長の項目です。文字列項目は左詰めで空白を埋め、バイナリ項目は0x00で埋めます。
    /// </summary>
    public class NmMessageItem : NmMessageNode
    {
        /// <summary>項目の値</summary>
        private byte[] m_bytValue;

        /// <summary>項目種別</summary>
        private MessageNodeType m_type;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="owner">所属するメッセージ</param>
        /// <param name="strName">項目名</param>
        /// <param name="intSize">項目長（バイト）</param>
        /// <param name="type">項目種別</param>
        /// <param name="strSizeCounter">サイズカウンタ項目名（未使用）</param>
        public NmMessageItem(NmMessage owner, string strName, int intSize, MessageNodeType type, string strSizeCounter)
            : base(owner, strName)
        {
            m_bytValue = new byte[intSize];
            m_type = type;
        }

        /// <summary>
        /// 電文上のバイト長を取得します。
        /// </summary>
        public override int Size
        {
            get { return m_bytValue.Length; }
        }

        /// <summary>
        /// 項目の値を文字列で取得します。
        /// 文字列項目は末尾の空白（と0x00）を取り除きます。
        /// </summary>
        /// <returns>項目の値</returns>
        public override string GetStringValue()
        {
            string strValue = Owner.Encoding.GetString(m_bytValue);
            // Trimming happens only here: "AB" set into a 5-byte string item is stored as "AB"
            // plus three spaces and comes back as "AB".
            return m_type == MessageNodeType.String ? strValue.TrimEnd(' ', '\0') : strValue;
        }

        /// <summary>
        /// 項目の値を文字列で設定します。
        /// 項目長を超える部分は文字単位で切り捨てます。
        /// </summary>
        /// <param name="strValue">設定する値</param>
        public void SetStringValue(string strValue)
        {
            strValue = strValue ?? string.Empty;
            // Drops whole characters until the encoded length fits, so no character is split; with
            // two bytes per character, "abc" (6 bytes) in a 5-byte item drops "c", and the fifth
            // byte becomes padding.
            while (Owner.Encoding.GetByteCount(strValue) > Size)
            {
                strValue = strValue.Substring(0, strValue.Length - 1);
            }
            SetByteValue(Owner.Encoding.GetBytes(strValue));
        }

        /// <summary>
        /// 項目の値をバイト配列で設定します。
        /// 項目長に満たない部分は埋め字で埋め、超える部分は切り捨てます。
        /// </summary>
        /// <param name="bytValue">設定する値</param>
        public void SetByteValue(byte[] bytValue)
        {
            // Three bytes into a 5-byte binary item copy all 3 and pad 2 with 0x00; seven bytes
            // copy only the first 5.
            int intLength = Math.Min(bytValue.Length, Size);
            Array.Copy(bytValue, m_bytValue, intLength);
            byte bytPad = m_type == MessageNodeType.String ? (byte)' ' : (byte)0x00;
            for (int i = intLength; i < Size; i++)
            {
                m_bytValue[i] = bytPad;
            }
        }

        /// <summary>
        /// 項目の値をバイト配列に書き込みます。
        /// </summary>
        internal override int Write(byte[] bytDest, int intOffset)
        {
            // The destination must hold Size bytes from intOffset.
            Array.Copy(m_bytValue, 0, bytDest, intOffset, Size);
            return intOffset + Size;
        }

        /// <summary>
        /// バイト配列から項目の値を読み込みます。
        /// </summary>
        internal override int Read(byte[] bytSource, int intOffset)
        {
            // With a short source only the available bytes are copied and the rest keeps its old
            // value; the offset still advances by Size, so later items get a negative length and
            // copy nothing.
            int intLength = Math.Min(Size, bytSource.Length - intOffset);
            if (intLength > 0)
            {
                Array.Copy(bytSource, intOffset, m_bytValue, 0, intLength);
            }
            return intOffset + Size;
        }

        /// <summary>
        /// 項目の値を指定のバイト列の繰り返しで埋めます。
        /// </summary>
        internal override void Fill(byte[] bytFill)
        {
            for (int i = 0; i < Size; i++)
            {
                // The pattern index restarts for each item; the pattern {1,2} on a 3-byte item
                // gives 1,2,1.
                m_bytValue[i] = bytFill[i % bytFill.Length];
            }
        }
    }
}
