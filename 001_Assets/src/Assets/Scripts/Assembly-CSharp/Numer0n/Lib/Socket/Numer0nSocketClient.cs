/*
 * Connects to a TCP server, sends raw bytes, and on a background thread splits received data into
 * messages, raising AsyncReceive once per message. Callers must Connect and set SocketReceiver
 * before BeginAsyncReceive, or it returns Error. The caller's thread and the receive thread share
 * m_socket and m_bolDisconnecting. Disconnect swaps the socket out atomically, so only one caller
 * closes it. When the server closes the connection or a receive fails without a local Disconnect,
 * the loop disconnects and raises AsyncDisconnect. Send first hands the message to a Numer0nApp
 * when that object is the receive handler's target.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Numer0n.Core.App;
using NetSocket = System.Net.Sockets.Socket;

namespace Numer0n.Lib.Socket
{
    //--------------------------------------------
    // ソケットクライアントクラス
    //--------------------------------------------
    /// <summary>
    /// ソケットクライアントクラス
    /// サーバにTCPで接続し、受信データをSocketReceiverで電文に区切って
    /// 1電文ずつAsyncReceiveイベントで通知します。
    /// サーバからの切断はAsyncDisconnectイベントで通知します。
    /// </summary>
    public class Numer0nSocketClient
    {
        /// <summary>接続先ホスト名を置き換える環境変数の名前</summary>
        private const string HOST_ENVIRONMENT_VARIABLE = "NUMER0N_HOST";

        /// <summary>受信バッファサイズ</summary>
        private const int RECEIVE_BUFFER_SIZE = 8192;

        /// <summary>接続先ホスト名</summary>
        private string m_strHost;

        /// <summary>接続先ポート</summary>
        private int m_intPort;

        /// <summary>ソケット</summary>
        private NetSocket m_socket;

        /// <summary>自分から切断したならtrue</summary>
        private volatile bool m_bolDisconnecting;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="strHost">接続先ホスト名</param>
        /// <param name="intPort">接続先ポート</param>
        public Numer0nSocketClient(string strHost, int intPort)
        {
            m_strHost = strHost;
            m_intPort = intPort;
        }

        /// <summary>非同期受信イベント（1電文ごと）</summary>
        public event AsyncReceiveEventHandler AsyncReceive;

        /// <summary>非同期切断イベント（サーバからの切断時）</summary>
        public event AsyncDisconnectEventHandler AsyncDisconnect;

        /// <summary>
        /// 受信データを電文に区切る受信処理を取得、設定します。
        /// </summary>
        public INumer0nSocketReceiver SocketReceiver { get; set; }

        /// <summary>
        /// サーバに接続します。
        /// 環境変数NUMER0N_HOSTが設定されていれば、ホスト名の代わりにその値へ接続します。
        /// </summary>
        /// <returns>リターンコード</returns>
        public Numer0nReturnCode Connect()
        {
            // A non-empty NUMER0N_HOST overrides the host given to the constructor. An empty value
            // counts as unset.
            string strHost = Environment.GetEnvironmentVariable(HOST_ENVIRONMENT_VARIABLE);
            if (string.IsNullOrEmpty(strHost))
            {
                strHost = m_strHost;
            }

            try
            {
                // If Connect throws, m_socket is left as it was: SocketException gives Error, and
                // any other exception gives Exception.
                NetSocket socket = new NetSocket(SocketType.Stream, ProtocolType.Tcp);
                socket.NoDelay = true;
                socket.Connect(strHost, m_intPort);
                // The flag is cleared before the socket is published, so a receive loop started
                // next does not exit at once.
                m_bolDisconnecting = false;
                m_socket = socket;
                return new Numer0nReturnCode(ReturnCodeType.Success);
            }
            catch (SocketException)
            {
                return new Numer0nReturnCode(ReturnCodeType.Error);
            }
            catch (Exception)
            {
                return new Numer0nReturnCode(ReturnCodeType.Exception);
            }
        }

        /// <summary>
        /// 受信スレッドを開始します。
        /// </summary>
        /// <returns>リターンコード</returns>
        public Numer0nReturnCode BeginAsyncReceive()
        {
            // The loop gets this local socket, not the field. A later Connect or Disconnect does
            // not switch the socket under the loop, and the loop can tell it is stale (see the
            // check after the loop).
            NetSocket socket = m_socket;
            if (socket == null || SocketReceiver == null)
            {
                return new Numer0nReturnCode(ReturnCodeType.Error);
            }

            // A background thread does not keep the process alive on exit.
            Thread thread = new Thread(() => ReceiveLoop(socket));
            thread.IsBackground = true;
            thread.Start();
            return new Numer0nReturnCode(ReturnCodeType.Success);
        }

        /// <summary>
        /// データを送信します。
        /// </summary>
        /// <param name="bytData">送信データ</param>
        /// <param name="intOffset">送信開始位置</param>
        /// <param name="intSize">送信バイト数</param>
        /// <returns>リターンコード</returns>
        public Numer0nReturnCode Send(byte[] bytData, int intOffset, int intSize)
        {
            // アプリのソケットなら送信電文を記録し、CPU練習・CPU代行中はアプリ内の対戦処理へ渡す
            Numer0nApp app = AsyncReceive != null ? AsyncReceive.Target as Numer0nApp : null;
            if (app != null)
            {
                // The kind is read from characters 8–11 of the UTF-8 text and the class from
                // characters 12–13.
                string strMessage = Encoding.UTF8.GetString(bytData, intOffset, intSize);
                app.LastSentMsgKind = strMessage.Substring(8, 4);
                app.LastSentMsgClass = strMessage.Substring(12, 2);
                // Offline, the message goes only to the app and Success is returned without
                // touching the network. In CPU proxy mode, the app gets it and it is still sent.
                if (app.Numer0nModeOffline || app.OnlineCPUProxyMode)
                {
                    app.CreateOfflineMessage(bytData, intOffset, intSize, false);
                    if (app.Numer0nModeOffline)
                    {
                        return new Numer0nReturnCode(ReturnCodeType.Success);
                    }
                }
                else
                {
                    app.UpdateGameStatus(bytData, intOffset, intSize);
                }
            }

            NetSocket socket = m_socket;
            if (socket == null)
            {
                return new Numer0nReturnCode(ReturnCodeType.Error);
            }

            try
            {
                // Socket.Send may accept fewer bytes than asked. For example, with 100 bytes, if
                // 60 go first, offset moves by 60 and the next call sends the remaining 40.
                while (intSize > 0)
                {
                    int intSent = socket.Send(bytData, intOffset, intSize, SocketFlags.None);
                    intOffset += intSent;
                    intSize -= intSent;
                }
                return new Numer0nReturnCode(ReturnCodeType.Success);
            }
            catch (SocketException)
            {
                return new Numer0nReturnCode(ReturnCodeType.Error);
            }
            catch (ObjectDisposedException)
            {
                // Happens when Disconnect closes the socket during a send.
                return new Numer0nReturnCode(ReturnCodeType.Error);
            }
            catch (Exception)
            {
                return new Numer0nReturnCode(ReturnCodeType.Exception);
            }
        }

        /// <summary>
        /// 切断します。AsyncDisconnectイベントは発生しません。
        /// 受信イベントの処理中から呼んでも構いません。
        /// </summary>
        public void Disconnect()
        {
            // The flag is set before the socket is taken. The receive loop, woken by Close, then
            // sees it and exits without raising AsyncDisconnect.
            m_bolDisconnecting = true;
            // Only the first of several concurrent calls gets a non-null socket. The others return
            // here.
            NetSocket socket = Interlocked.Exchange(ref m_socket, null);
            if (socket == null)
            {
                return;
            }

            try
            {
                // Shutdown can throw if the peer is already gone. This is ignored so that Close
                // still runs.
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            socket.Close();

            if (SocketReceiver != null)
            {
                SocketReceiver.Flush();
            }
        }

        /// <summary>
        /// 受信ループです。受信データを電文に区切り、1電文ずつイベントで通知します。
        /// </summary>
        /// <param name="socket">受信するソケット</param>
        private void ReceiveLoop(NetSocket socket)
        {
            byte[] bytBuffer = new byte[RECEIVE_BUFFER_SIZE];
            try
            {
                while (true)
                {
                    // Receive blocks until data arrives. A return of 0 means the peer closed the
                    // connection.
                    int intReceived = socket.Receive(bytBuffer);
                    if (intReceived == 0)
                    {
                        break;
                    }

                    // The received bytes are copied out because bytBuffer is reused by the next
                    // Receive.
                    byte[] bytReceive = new byte[intReceived];
                    Array.Copy(bytBuffer, bytReceive, intReceived);

                    byte[] bytToEvent = null;
                    // ReceiveLogic takes new bytes and outputs one complete message, or null. It
                    // is then called with an empty array to drain further messages already
                    // buffered. A chunk holding two messages thus raises two events.
                    SocketReceiver.ReceiveLogic(bytReceive, ref bytToEvent);
                    while (bytToEvent != null && !m_bolDisconnecting)
                    {
                        // The handler is copied to a local so an unsubscribe on another thread
                        // cannot null it between check and call.
                        AsyncReceiveEventHandler handler = AsyncReceive;
                        if (handler != null)
                        {
                            handler(this, new Numer0nAsyncReceiveEventArgs(bytToEvent));
                        }
                        SocketReceiver.ReceiveLogic(new byte[0], ref bytToEvent);
                    }
                    // A handler that called Disconnect ends the loop here quietly.
                    if (m_bolDisconnecting)
                    {
                        return;
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }

            // A loop whose socket was replaced by a newer Connect must not tear down the new
            // connection.
            if (m_bolDisconnecting || socket != m_socket)
            {
                return;
            }
            // Disconnect runs before the event, so a handler sees the client already disconnected.
            Disconnect();
            AsyncDisconnectEventHandler disconnectHandler = AsyncDisconnect;
            if (disconnectHandler != null)
            {
                disconnectHandler(this);
            }
        }
    }
}
