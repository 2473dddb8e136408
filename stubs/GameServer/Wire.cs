// A plain stand-in for the game's login, app and web servers.
// Wire helpers: reading a message's header, stamping the length, and one TCP connection
// cut into messages by the project's own Numer0nSocketReceiverEOD (EOD 0x03 0x04).
using System;
using System.Threading;
using System.IO;
using System.Net.Sockets;
using Numer0n.Core;
using Numer0n.Lib.Msg;
using Numer0n.Lib.Socket;

namespace Numer0n.Stubs
{
    /// <summary>The header fields of a received message.</summary>
    public sealed class MsgHeader
    {
        public string Kind { get; private set; }
        public string Class { get; private set; }
        public string UserID { get; private set; }
        public string Sysdate { get; private set; }

        public static MsgHeader Read(byte[] bytes)
        {
            NmMessage header = MsgNumer0nBase.CreateHeaderMessage();
            header.SetByteValue(bytes);
            return new MsgHeader
            {
                Kind = header.GetStringValue("Header/Kind").Trim(),
                Class = header.GetStringValue("Header/Class").Trim(),
                UserID = header.GetStringValue("Header/UserID").Trim(),
                Sysdate = header.GetStringValue("Header/Sysdate").Trim(),
            };
        }
    }

    public static class Wire
    {
        /// <summary>End of each message on the stream, and the footer of every message.</summary>
        public static readonly byte[] EOD = new byte[] { 0x03, 0x04 };

        /// <summary>The date format of Header/Sysdate and of every master-data date.</summary>
        public const string DateFormat = "yyyyMMddHHmmss";

        /// <summary>
        /// Sets up a reply: header and footer (InitializeNm), the reply's kind and the user ID the
        /// client reads as its own (Header/UserID), an app version when the process has none.
        /// </summary>
        public static void Initialize(MsgNumer0nBase msg, string kind, string userID)
        {
            msg.InitializeNm(userID);
            if (kind != null)
            {
                msg.SetStringValue("Header/Kind", kind);
            }
            if (string.IsNullOrEmpty(msg.GetStringValue("Header/AppVersion").Trim()))
            {
                msg.SetStringValue("Header/AppVersion", "00.00.00");
            }
        }

        /// <summary>Stamps Header/Length after the loop counters are set (loops count on the wire).</summary>
        public static byte[] Finish(NmMessage msg)
        {
            msg.SetStringValue("Header/Length", msg.Size.ToString("000000"));
            byte[] all = msg.GetByteValue();
            if (all.Length == msg.Size)
            {
                return all;
            }
            byte[] cut = new byte[msg.Size];
            Array.Copy(all, cut, msg.Size);
            return cut;
        }

        /// <summary>Accepts connections until stopped, each served on a thread of its own.</summary>
        public static void AcceptLoop(TcpListener listener, Func<bool> stopping, Action<TcpClient> serve, string threadName)
        {
            while (!stopping())
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    break;
                }
                catch (ObjectDisposedException)
                {
                    break;
                }
                catch (InvalidOperationException)
                {
                    break;
                }
                new Thread(() => serve(client)) { IsBackground = true, Name = threadName }.Start();
            }
        }

        /// <summary>Zero-padded number of the given width (the client parses numbers with int.TryParse).</summary>
        public static string Num(long value, int width)
        {
            return value.ToString(new string('0', width));
        }

        public static string Date(DateTime value)
        {
            return value.ToString(DateFormat);
        }
    }

    /// <summary>One accepted TCP connection, read message by message.</summary>
    public sealed class MessageConnection : IDisposable
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly Numer0nSocketReceiverEOD _receiver;
        private readonly byte[] _buffer = new byte[8192];
        private readonly object _sendLock = new object();
        private int _closed;

        public MessageConnection(TcpClient client)
        {
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
            _receiver = new Numer0nSocketReceiverEOD();
            _receiver.EOD = Wire.EOD;
            Remote = client.Client.RemoteEndPoint == null ? "?" : client.Client.RemoteEndPoint.ToString();
        }

        public string Remote { get; private set; }

        public bool IsClosed { get { return _closed != 0; } }

        /// <summary>
        /// Waits for the next whole message (EOD included). Returns null when the peer closed the
        /// connection, the connection was closed here, or the read timed out (0: no time limit).
        /// </summary>
        public byte[] Receive(int timeoutMilliseconds)
        {
            byte[] message = null;
            _receiver.ReceiveLogic(new byte[0], ref message);
            if (message != null)
            {
                return message;
            }

            try
            {
                _client.ReceiveTimeout = timeoutMilliseconds;
                while (true)
                {
                    int read = _stream.Read(_buffer, 0, _buffer.Length);
                    if (read <= 0)
                    {
                        return null;
                    }
                    byte[] chunk = new byte[read];
                    Array.Copy(_buffer, chunk, read);
                    _receiver.ReceiveLogic(chunk, ref message);
                    if (message != null)
                    {
                        return message;
                    }
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
            catch (SocketException)
            {
                return null;
            }
        }

        /// <summary>Sends one message. Returns false when the connection is gone.</summary>
        public bool Send(byte[] bytes)
        {
            lock (_sendLock)
            {
                try
                {
                    _stream.Write(bytes, 0, bytes.Length);
                    _stream.Flush();
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Lets the client close first: reads (and drops) until the peer closes or the time is up.
        /// </summary>
        public void WaitForPeerClose(int timeoutMilliseconds)
        {
            DateTime until = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            try
            {
                while (!IsClosed)
                {
                    int left = (int)(until - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        return;
                    }
                    _client.ReceiveTimeout = left;
                    int read = _stream.Read(_buffer, 0, _buffer.Length);
                    if (read <= 0)
                    {
                        return;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            if (System.Threading.Interlocked.Exchange(ref _closed, 1) != 0)
            {
                return;
            }
            try
            {
                _client.Client.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            _client.Close();
        }
    }
}
