/*
 * Checks the fixed-width message classes and the socket layer that carries them. A login request
 * is serialized and parsed back field by field. A message with a repeated item group is checked to
 * be sized by its count field. The end-of-data receiver is fed joined and split reads to see how
 * it cuts a byte stream into messages. The last test runs a real Numer0nSocketClient against a
 * loopback TcpListener: it checks that sent bytes arrive unchanged and that two messages written
 * at once raise two receive events. CreateLoginRq and Concat build the inputs that most tests
 * share.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Numer0n.Core;
using Numer0n.Core.Msg;
using Numer0n.Lib.Msg;
using Numer0n.Lib.Socket;
using Xunit;

namespace Numer0n.Tests
{
    public class MsgTests
    {
        /// <summary>
        /// Two-byte marker the receivers split on; it is also what the tests expect as the last two
        /// bytes of every serialized message and as Footer/FooterString.
        /// </summary>
        private static readonly byte[] EOD = new byte[] { 0x03, 0x04 };

        private static MsgNumer0nUserLoginRq CreateLoginRq(string strAccount)
        {
            // Numer0nLogin.RunLoginNumer0nUser と同じ手順で組み立てる
            var msg = new MsgNumer0nUserLoginRq();
            // The argument here ends up as Header/UserID, as the loop-group test shows with
            // "0000000042"; with null, that field reads back as "" in the round-trip test.
            msg.InitializeNm(null);
            msg.SetStringValue("Body/UserAccount", strAccount);
            msg.SetStringValue("Body/Password", "secret");
            msg.SetStringValue("Body/Language", "ja");
            msg.SetStringValue("Body/Platform", "android");
            return msg;
        }

        /// <summary>
        /// Joins two buffers into a new array, a first then b, so a single read can carry two whole
        /// messages.
        /// </summary>
        private static byte[] Concat(byte[] a, byte[] b)
        {
            byte[] c = new byte[a.Length + b.Length];
            a.CopyTo(c, 0);
            b.CopyTo(c, a.Length);
            return c;
        }

        [Fact]
        public void LoginRequestRoundTripsThroughBytes()
        {
            byte[] bytes = CreateLoginRq("player01").GetByteValue();

            // The length asserts 46 header bytes, 104 body bytes and the 2-byte footer; the
            // account starts at offset 46, right after the header.
            Assert.Equal(46 + 104 + 2, bytes.Length);
            // Fields are fixed width and space padded: "player01" fills 8 of the account's 50
            // bytes and is followed by 42 spaces.
            Assert.Equal("player01".PadRight(50), Encoding.UTF8.GetString(bytes, 46, 50));
            Assert.Equal(new byte[] { 0x03, 0x04 }, bytes[^2..]);

            var read = new MsgNumer0nUserLoginRq();
            // The reader is cleared rather than initialized, so every value checked below has to
            // come from the parsed bytes.
            read.ClearNm();
            read.SetByteValue(bytes);
            Assert.Equal(new byte[] { 0x01, 0x02 }, read.GetChildNode("Header/HeaderString").GetByteValue());
            // Header/Length holds the total byte count as six zero-padded digits, here "000152".
            Assert.Equal(bytes.Length.ToString("000000"), read.GetStringValue("Header/Length"));
            Assert.Equal("0101", read.GetStringValue("Header/Kind"));
            Assert.Equal("RQ", read.GetStringValue("Header/Class"));
            Assert.Equal("", read.GetStringValue("Header/UserID"));
            // A null bundle version is written as blank padding and reads back as "".
            Assert.Equal(Numer0nSystem.BundleVersion ?? "", read.GetStringValue("Header/AppVersion"));
            Assert.Equal(14, read.GetStringValue("Header/Sysdate").Length);
            Assert.Equal("player01", read.GetStringValue("Body/UserAccount"));
            Assert.Equal("secret", read.GetStringValue("Body/Password"));
            Assert.Equal("ja", read.GetStringValue("Body/Language"));
            Assert.Equal("android", read.GetStringValue("Body/Platform"));
            Assert.Equal(new byte[] { 0x03, 0x04 }, read.GetChildNode("Footer/FooterString").GetByteValue());
            // Serializing the parsed message must give back the exact input bytes, so parsing
            // loses nothing.
            Assert.Equal(bytes, read.GetByteValue());
        }

        [Fact]
        public void LoopGroupIsSizedByItsCounter()
        {
            var msg = new MsgAppConnectCf();
            msg.InitializeNm("0000000042");
            // Size of the message before any item entries exist, the base for the size check
            // below.
            int intEmptySize = msg.Size;
            msg.SetStringValue("Body/Result", "OK");
            // The counter is set before the entries, and its value decides how many ItemInfoDet
            // entries the message holds.
            msg.SetStringValue("Body/ItemInfo/ItemNum", "00003");
            for (int i = 0; i < 3; i++)
            {
                string strBase = string.Format("Body/ItemInfo/ItemInfoDet/{0}/", i);
                msg.SetStringValue(strBase + "ItemID", "0011" + i);
                msg.SetStringValue(strBase + "ItemClass", "01");
                msg.SetStringValue(strBase + "Num", (i + 1).ToString("000000000"));
            }
            msg.SetStringValue("Body/KeepAliveInterval", "30000");
            // Length is set only after the items are in, so it counts them; the reader checks it
            // against the real byte count.
            msg.SetStringValue("Header/Length", msg.Size.ToString("000000"));
            byte[] bytes = msg.GetByteValue();

            // Each entry adds its fixed field widths: ItemID 5 ("00110"), ItemClass 2 and Num 9
            // ("000000001"), so 3 × 16 = 48 bytes over the empty size.
            Assert.Equal(intEmptySize + 3 * (5 + 2 + 9), bytes.Length);

            var read = new MsgAppConnectCf();
            read.ClearNm();
            read.SetByteValue(bytes);
            Assert.Equal(bytes.Length.ToString("000000"), read.GetStringValue("Header/Length"));
            Assert.Equal("0000000042", read.GetStringValue("Header/UserID"));
            Assert.Equal("OK", read.GetStringValue("Body/Result"));
            Assert.Equal(3, int.Parse(read.GetStringValue("Body/ItemInfo/ItemNum")));
            for (int i = 0; i < 3; i++)
            {
                string strBase = string.Format("Body/ItemInfo/ItemInfoDet/{0}/", i);
                Assert.Equal("0011" + i, read.GetStringValue(strBase + "ItemID"));
                Assert.Equal("01", read.GetStringValue(strBase + "ItemClass"));
                Assert.Equal(i + 1, int.Parse(read.GetStringValue(strBase + "Num")));
            }
            // With ItemNum at 3, index 3 is past the group, and it reads as "".
            Assert.Equal("", read.GetStringValue("Body/ItemInfo/ItemInfoDet/3/ItemID"));
            Assert.Equal("30000", read.GetStringValue("Body/KeepAliveInterval"));
            Assert.Equal(new byte[] { 0x03, 0x04 }, read.GetChildNode("Footer/FooterString").GetByteValue());
        }

        [Fact]
        public void EodReceiverSplitsTwoMessagesFromOneRead()
        {
            byte[] first = CreateLoginRq("first").GetByteValue();
            byte[] second = CreateLoginRq("second").GetByteValue();
            var receiver = new Numer0nSocketReceiverEOD() { EOD = EOD };
            byte[] bytToEvent = null;

            // One read carries both messages; only the first is handed out, and the rest stays
            // buffered in the receiver.
            receiver.ReceiveLogic(Concat(first, second), ref bytToEvent);
            Assert.Equal(first, bytToEvent);
            // An empty read still yields the buffered second message, so a caller has to keep
            // calling until it gets null.
            receiver.ReceiveLogic(new byte[0], ref bytToEvent);
            Assert.Equal(second, bytToEvent);
            receiver.ReceiveLogic(new byte[0], ref bytToEvent);
            Assert.Null(bytToEvent);
        }

        [Fact]
        public void EodReceiverJoinsOneMessageSplitOverTwoReads()
        {
            byte[] message = CreateLoginRq("player01").GetByteValue();
            var receiver = new Numer0nSocketReceiverEOD() { EOD = EOD };
            byte[] bytToEvent = null;

            // Everything but the last byte: the end marker is incomplete, so no message comes out
            // yet.
            receiver.ReceiveLogic(message[..(message.Length - 1)], ref bytToEvent);
            Assert.Null(bytToEvent);
            // The single last byte completes the marker across the two reads, and the whole
            // message comes out at once.
            receiver.ReceiveLogic(message[^1..], ref bytToEvent);
            Assert.Equal(message, bytToEvent);
        }

        [Fact]
        public void SocketClientSendsAndRaisesOneEventPerMessage()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
            // client.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string strOldHost = Environment.GetEnvironmentVariable("NUMER0N_HOST");
            // The old value is saved first and restored in finally, so tests that run later see
            // the environment unchanged.
            Environment.SetEnvironmentVariable("NUMER0N_HOST", "127.0.0.1");
            try
            {
                var received = new BlockingCollection<byte[]>();
                var disconnected = new ManualResetEventSlim();
                var client = new Numer0nSocketClient("login.example", ((IPEndPoint)listener.LocalEndpoint).Port);
                // The handler runs on the client's receive thread, so messages go into a blocking
                // collection the test thread can wait on.
                client.AsyncReceive += (source, e) => received.Add(e.Message);
                client.AsyncDisconnect += source => disconnected.Set();
                client.SocketReceiver = new Numer0nSocketReceiverEOD() { EOD = EOD };

                Assert.True(client.Connect().IsSuccess);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    Assert.True(client.BeginAsyncReceive().IsSuccess);

                    var msg = CreateLoginRq("player01");
                    Assert.True(client.Send(msg.GetByteValue(), 0, msg.Size).IsSuccess);
                    byte[] sent = new byte[msg.Size];
                    NetworkStream stream = server.GetStream();
                    // A single Read may return only part of the message, so reading loops until
                    // the whole Size has arrived.
                    for (int n = 0; n < sent.Length; )
                    {
                        n += stream.Read(sent, n, sent.Length - n);
                    }
                    Assert.Equal(msg.GetByteValue(), sent);

                    byte[] first = CreateLoginRq("first").GetByteValue();
                    byte[] second = CreateLoginRq("second").GetByteValue();
                    // Both messages go out in one write, so the client's EOD receiver has to split
                    // them into two events.
                    stream.Write(Concat(first, second));

                    byte[] bytMessage;
                    Assert.True(received.TryTake(out bytMessage, 5000));
                    Assert.Equal(first, bytMessage);
                    Assert.True(received.TryTake(out bytMessage, 5000));
                    Assert.Equal(second, bytMessage);
                }

                // Leaving the using block closes the server side, and the client is expected to
                // notice it and raise AsyncDisconnect.
                Assert.True(disconnected.Wait(5000));
                client.Disconnect();
            }
            finally
            {
                Environment.SetEnvironmentVariable("NUMER0N_HOST", strOldHost);
                listener.Stop();
            }
        }
    }
}
