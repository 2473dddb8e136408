/*
 * Drives the client's own login and app-server connection against a local GameServer and checks
 * what both sides end up holding. Login and Connect wrap the client's callback-based calls in a
 * ManualResetEventSlim wait, so each test reads as sequential code; QuestTests and ShopTests reuse
 * them to get a connected user. Lines from the server's log callback are queued in _log and
 * written to the xUnit output in Dispose after each test. Connect needs a successful Login first,
 * because it reads the LoginInfo that login produced, and one Login must finish its connection
 * teardown before the next starts, which Login itself waits for.
 */
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Threading;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Login;
using Numer0n.Core.Ms;
using Numer0n.Stubs;
using Xunit;
using Xunit.Abstractions;

namespace Numer0n.Tests
{
    /// <summary>
    /// The server tests share the client's singletons (Numer0nSystem.Numer0nLogin / Numer0nApp) and
    /// the login port 10060 that Numer0nLogin has built in: they run one at a time, alone.
    /// </summary>
    [CollectionDefinition("GameServer", DisableParallelization = true)]
    public class GameServerCollection
    {
    }

    /// <summary>
    /// The game's own client code (Numer0nLogin, Numer0nApp) against the stand-in server
    /// (stubs/GameServer) on 127.0.0.1.
    /// </summary>
    [Collection("GameServer")]
    public class ServerLoginTests : IDisposable
    {
        /// <summary>Numer0nLogin connects to "login.example", 10060; NUMER0N_HOST sends it to 127.0.0.1.</summary>
        private const int LoginPort = GameServer.DefaultLoginPort;
        /// <summary>
        /// Upper bound for every callback wait and polling loop here and in the classes that call
        /// Login and Connect, so a test fails instead of hanging when nothing answers.
        /// </summary>
        internal const int WaitMilliseconds = 10000;

        private readonly ITestOutputHelper _output;
        /// <summary>
        /// The server's log callback fills this queue and the test thread reads it, both in
        /// Assert.Contains and in Dispose; the concurrent queue lets both touch it without a lock.
        /// </summary>
        private readonly ConcurrentQueue<string> _log = new ConcurrentQueue<string>();

        public ServerLoginTests(ITestOutputHelper output)
        {
            _output = output;
            // xUnit builds a new instance for each test, so the host is set again before every
            // test.
            Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
        }

        /// <summary>
        /// Runs after each test, whether it passed or failed; TryDequeue empties the queue, so no
        /// line is written twice.
        /// </summary>
        public void Dispose()
        {
            string line;
            while (_log.TryDequeue(out line))
            {
                _output.WriteLine(line);
            }
        }

        private GameServer StartServer(UserStore users = null)
        {
            // Passing the same UserStore to a second start keeps the users across a restart, which
            // the first test relies on.
            return GameServer.Start(LoginPort, 0, users, line => _log.Enqueue(line));
        }

        /// <summary>
        /// Filled inside the result callback and read only after the wait on the event has
        /// returned.
        /// </summary>
        internal sealed class Outcome
        {
            public bool Result;
            public string ErrorCode;
        }

        /// <summary>
        /// Numer0nLogin.LoginNumer0nUser with a LoginResult that waits. Afterwards it waits for the
        /// client to close its login connection: Numer0nLogin disconnects and clears its socket field
        /// only after LoginResult returns, so a login started at once would race with that.
        /// </summary>
        internal static Outcome Login(GameServer server, string account, string password)
        {
            INumer0nLogin login = Numer0nSystem.Numer0nLogin;
            Outcome outcome = new Outcome();
            using (ManualResetEventSlim done = new ManualResetEventSlim(false))
            {
                // The callback is set before LoginNumer0nUser is called, so even an answer that
                // arrives at once is caught.
                login.LoginResult = (result, code) =>
                {
                    outcome.Result = result;
                    outcome.ErrorCode = code;
                    done.Set();
                };
                login.LoginNumer0nUser(account, password, "ja");
                // A missing callback fails the test after WaitMilliseconds instead of blocking it.
                Assert.True(done.Wait(WaitMilliseconds), "LoginResult was not called");
            }

            DateTime until = DateTime.UtcNow.AddMilliseconds(WaitMilliseconds);
            // With a null server, as in the stopped-server test, there is nothing to poll and only
            // the fixed pause below remains.
            while (server != null && server.OpenLoginConnections > 0 && DateTime.UtcNow < until)
            {
                Thread.Sleep(10);
            }
            // The server's count can reach zero before the client has finished its own teardown,
            // so a short pause follows either way.
            Thread.Sleep(100);
            return outcome;
        }

        /// <summary>INumer0nApp.Connect to the login answer's app server, with a ConnectResult that waits.</summary>
        internal static Outcome Connect(LoginInfo info)
        {
            // the flags LoginScript clears before it connects
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            // The app is a shared singleton and earlier tests may have left these flags set, for
            // example the quest mode the quest menu turns on.
            app.OnlineCPUProxyMode = false;
            app.Numer0nQuestMode = false;
            app.Numer0nModeOffline = false;
            Outcome outcome = new Outcome();
            using (ManualResetEventSlim done = new ManualResetEventSlim(false))
            {
                app.ConnectResult = (result, code) =>
                {
                    outcome.Result = result;
                    outcome.ErrorCode = code;
                    done.Set();
                };
                // Drops any disconnect handler that an earlier test or scene left on the shared
                // app.
                app.ServerDisconnect = null;
                // Uses the first app server of the login answer; the login test checks that the
                // answer holds exactly one.
                app.Connect(info.UserID, info.AppServerInfo[0], true, null);
                Assert.True(done.Wait(WaitMilliseconds), "ConnectResult was not called");
            }
            return outcome;
        }

        [Fact]
        public void NewUserLogsInAndLogsInAgainAsTheSameUser()
        {
            // The store is made outside the server so that the same users survive the restart
            // further down.
            UserStore users = new UserStore();
            string userID;
            using (GameServer server = StartServer(users))
            {
                // Kept so the test can tell that login replaced the master data instead of filling
                // the old object.
                MsManager before = Numer0nSystem.Instance.MsManager;

                Outcome first = Login(server, string.Empty, string.Empty);

                Assert.True(first.Result, "login refused: " + first.ErrorCode);
                LoginInfo info = Numer0nSystem.Numer0nLogin.LoginInfo;
                Assert.NotNull(info);
                userID = info.UserID;
                Assert.Matches(new Regex("^[0-9]{10}$"), userID);
                Assert.Equal(LoginMode.Numer0nUser, info.LoginMode);

                // Assert.Single fails on zero or several entries and returns the only one.
                AppServerInfo app = Assert.Single(info.AppServerInfo);
                Assert.Equal(GameServer.AppServerID, app.ServerID);
                Assert.Equal(GameServer.Host, app.Host);
                Assert.Equal(server.AppPort, app.Port);

                // the master data is built anew from the answer, with every row of the stand-in's tables
                MsManager ms = Numer0nSystem.Instance.MsManager;
                Assert.NotNull(ms);
                Assert.NotSame(before, ms);
                // MasterData.Create builds the same tables the server sends, so row counts and
                // first rows can be compared.
                MsManager expected = MasterData.Create();
                Assert.Equal(expected.MsInfo.Items.Count, ms.MsInfo.Items.Count);
                Assert.Equal(expected.MsGold.Items.Count, ms.MsGold.Items.Count);
                Assert.Equal(expected.MsPrice.Items.Count, ms.MsPrice.Items.Count);
                Assert.Equal(expected.MsLevel.Items.Count, ms.MsLevel.Items.Count);
                Assert.Equal(expected.MsGameSetting.Items.Count, ms.MsGameSetting.Items.Count);
                Assert.Equal(expected.MsRoom.Items.Count, ms.MsRoom.Items.Count);
                Assert.Equal(expected.MsTitle.Items.Count, ms.MsTitle.Items.Count);
                Assert.NotEmpty(ms.MsPrice.Items);
                Assert.NotEmpty(ms.MsRoom.Items);
                Assert.NotEmpty(ms.MsGameSetting.Items);
                Assert.Equal(expected.MsPrice.Items[0].ItemID, ms.MsPrice.Items[0].ItemID);
                Assert.Equal(expected.MsPrice.Items[0].Price, ms.MsPrice.Items[0].Price);
                Assert.Equal(expected.MsRoom.Items[0].RoomID, ms.MsRoom.Items[0].RoomID);
                Assert.Equal(expected.MsRoom.Items[0].Bet, ms.MsRoom.Items[0].Bet);
                Assert.Equal(expected.MsRoom.Items[0].EndDate, ms.MsRoom.Items[0].EndDate);
                // The default of -1 makes a missing setting 10001 fail the check instead of
                // passing by chance.
                Assert.Equal(10000, ms.MsGameSetting.GetIntValue("10001", -1));

                // the client keeps only the UserID and sends it as account and password next time
                Outcome again = Login(server, userID, userID);
                Assert.True(again.Result, "login again refused: " + again.ErrorCode);
                Assert.Equal(userID, Numer0nSystem.Numer0nLogin.LoginInfo.UserID);
                // Still one user: the second login found the existing record instead of making a
                // new one.
                Assert.Equal(1, users.Count);
            }

            // stopped and started again on the same port, with the same users
            using (GameServer server = StartServer(users))
            {
                Outcome afterRestart = Login(server, userID, userID);
                Assert.True(afterRestart.Result, "login after restart refused: " + afterRestart.ErrorCode);
                Assert.Equal(userID, Numer0nSystem.Numer0nLogin.LoginInfo.UserID);
                Assert.Equal(1, users.Count);
            }
        }

        [Fact]
        public void ConnectGivesThePlayerInfoAndDisconnectSends1002()
        {
            using (GameServer server = StartServer())
            {
                Outcome login = Login(server, string.Empty, string.Empty);
                Assert.True(login.Result, "login refused: " + login.ErrorCode);
                LoginInfo info = Numer0nSystem.Numer0nLogin.LoginInfo;
                string userID = info.UserID;
                // The server's own record gives the expected values for the PlayerInfo checks
                // below.
                UserRecord user = server.Users.Find(userID);
                Assert.NotNull(user);

                INumer0nApp app = Numer0nSystem.Numer0nApp;
                Outcome connect = Connect(info);

                // The finally runs Disconnect even when an assert fails, so the next test starts
                // with the shared app disconnected.
                try
                {
                    Assert.True(connect.Result, "connect refused: " + connect.ErrorCode);
                    Assert.Equal(AppStatus.Normal, app.Status);

                    PlayerInfo player = app.PlayerInfo;
                    Assert.NotNull(player);
                    Assert.Equal(userID, player.UserID);
                    Assert.Equal(user.UserName, player.UserName);
                    Assert.Equal(PlayerKind.Numer0n, player.PlayerKind);
                    Assert.Equal(user.Chip, player.Chip);
                    Assert.Equal(user.Gold, player.Gold);
                    Assert.Equal(user.Ticket, player.Ticket);
                    Assert.Equal(user.Level, player.Level);
                    Assert.Equal(user.Exp, player.Exp);
                    Assert.Equal(user.TotalChip, player.TotalChipCount);
                    Assert.Equal(user.Ranking, player.Ranking);
                    Assert.Equal(512, player.Title.Length);
                    Assert.True(player.FirstLogin);
                    Assert.Equal(UserStore.StartItemCount, player.Item.HighAndLow);
                    Assert.Equal(UserStore.StartItemCount, player.Item.Double);
                    Assert.Equal(UserStore.StartItemCount, player.Item.Target);
                    Assert.Equal(UserStore.StartItemCount, player.Item.Time);
                    Assert.Equal(UserStore.StartItemCount, player.Item.Shuffle);
                    Assert.Equal(UserStore.StartItemCount, player.Item.Change);
                    Assert.Equal(UserStore.StartItemCount, player.Item.Slash);
                    Assert.Equal(AppServer.StampShopVersion, player.StampShopVersion);
                    Assert.Equal(RewardInfo.GaveItemKind.Item, app.RewardInfo.gaveItemKind);
                    Assert.Equal(AppServer.KeepAliveInterval, app.PlayerConnKeepAliveInterval);
                    Assert.Equal(AppServer.PlayerTimeout, app.PlayerConnTimeoutLimit);
                    Assert.Equal(AppServer.OpponentTimeout, app.OpponentConnTimeoutLimit);
                    Assert.True(user.Online);
                }
                finally
                {
                    app.Disconnect();
                }

                // The client's status changes as soon as Disconnect returns; the server's side is
                // polled below.
                Assert.Equal(AppStatus.Disconnect, app.Status);
                DateTime until = DateTime.UtcNow.AddMilliseconds(WaitMilliseconds);
                while (user.Online && DateTime.UtcNow < until)
                {
                    Thread.Sleep(10);
                }
                Assert.False(user.Online, "the server did not take the user offline");
                // The server logged receiving message 1002 from this user.
                Assert.Contains(_log, line => line.Contains("recv 1002 NT user=" + userID));
            }
        }

        [Fact]
        public void LoginWithTheServerStoppedFails()
        {
            // the port is free again once the server is stopped
            GameServer.Start(LoginPort, 0, null, line => _log.Enqueue(line)).Dispose();

            // A null server skips the wait for open login connections.
            Outcome outcome = Login(null, string.Empty, string.Empty);

            Assert.False(outcome.Result);
            Assert.Equal("0001", outcome.ErrorCode);
            // A refused login leaves no LoginInfo, even though the shared singleton may have held
            // one from an earlier test.
            Assert.Null(Numer0nSystem.Numer0nLogin.LoginInfo);
        }
    }
}
