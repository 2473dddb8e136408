/*
 * Gathers received bytes in a buffer that persists between calls and cuts off at most one message
 * per call, ending at the first occurrence of the EOD sequence. Bytes after the cut stay buffered
 * for later calls. Flush discards whatever is buffered. EOD is read on every call to ReceiveLogic.
 */
using System;

namespace Numer0n.Lib.Socket
{
    //--------------------------------------------
    // EOD区切り受信処理クラス
    //--------------------------------------------
    /// <summary>
    /// EOD区切り受信処理クラス
    /// 受信データをEOD（終端バイト列）で区切って電文にします。
    /// 途中までの電文は次の受信まで保持します。
    /// </summary>
    public class Numer0nSocketReceiverEOD : INumer0nSocketReceiver
    {
        /// <summary>まだ電文になっていない受信データ</summary>
        private byte[] m_bytBuffer = new byte[0];

        /// <summary>
        /// 終端バイト列を取得、設定します。
        /// </summary>
        public byte[] EOD { get; set; }

        /// <summary>
        /// 受信処理
        /// 受信データを保持データに追加し、先頭の電文がEODまで揃っていれば取り出します。
        /// 1回の受信に複数の電文がある場合は、空の配列で呼び直すと次の電文を取り出せます。
        /// </summary>
        /// <param name="bytReceive">受信データバイト配列</param>
        /// <param name="bytToEvent">取り出した電文（EODを含む）。揃っていなければnull</param>
        public void ReceiveLogic(byte[] bytReceive, ref byte[] bytToEvent)
        {
            // An empty input skips the copy, which is how a caller drains a further message
            // already in the buffer.
            if (bytReceive.Length > 0)
            {
                byte[] bytJoined = new byte[m_bytBuffer.Length + bytReceive.Length];
                Array.Copy(m_bytBuffer, bytJoined, m_bytBuffer.Length);
                Array.Copy(bytReceive, 0, bytJoined, m_bytBuffer.Length, bytReceive.Length);
                m_bytBuffer = bytJoined;
            }

            // Searches for the whole EOD sequence; with a 10-byte buffer and a 2-byte EOD at index
            // 4, the message is 6 bytes and 4 bytes remain.
            int intIndex = m_bytBuffer.AsSpan().IndexOf(EOD);
            if (intIndex < 0)
            {
                // An incomplete message leaves the buffer as it is, so the next receive can finish
                // it.
                bytToEvent = null;
                return;
            }

            int intLength = intIndex + EOD.Length;
            bytToEvent = m_bytBuffer.AsSpan(0, intLength).ToArray();
            // The remainder becomes the new buffer and may already hold the start of the next
            // message.
            m_bytBuffer = m_bytBuffer.AsSpan(intLength).ToArray();
        }

        /// <summary>
        /// バッファフラッシュ処理
        /// 保持している途中までの電文を捨てます。
        /// </summary>
        public void Flush()
        {
            m_bytBuffer = new byte[0];
        }
    }
}
