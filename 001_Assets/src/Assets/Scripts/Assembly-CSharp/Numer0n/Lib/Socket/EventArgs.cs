using System;

namespace Numer0n.Lib.Socket
{
    //----------------------------------------
    // イベント引数
    //----------------------------------------
    /// <summary>
    /// 非同期受信イベント引数
    /// </summary>
    public class Numer0nAsyncReceiveEventArgs : EventArgs
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="bytMessage">受信した電文</param>
        public Numer0nAsyncReceiveEventArgs(byte[] bytMessage)
        {
            Message = bytMessage;
        }

        /// <summary>受信した電文（EODまでを含む）</summary>
        public byte[] Message { get; private set; }
    }

    /// <summary>
    /// 管理下の非同期受信イベント引数
    /// </summary>
    public class Numer0nManagedAsyncReceiveEventArgs : EventArgs
    {
    }

    /// <summary>
    /// 管理下の非同期切断イベント引数
    /// </summary>
    public class Numer0nManagedAsyncDisconnectEventArgs : EventArgs
    {
    }

    /// <summary>
    /// ソケットサーバ接続受付イベント引数
    /// </summary>
    public class Numer0nSocketServerAcceptEventArgs : EventArgs
    {
    }
}
