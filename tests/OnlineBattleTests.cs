/*
 * Drives two logged-in clients through online play against a server started for each test. One
 * test plays a random-room battle to its result, covering a connection drop and reconnect in
 * mid-turn, items, a stamp and the chip transfer. The other test sends a friend battle request
 * that is denied and then accepted. Each Client pushes its app's status callbacks onto a queue;
 * Next takes them one at a time with a timeout and checks the status, while WaitFor polls app
 * state for replies that come without a notification. The finally blocks disconnect both apps, so
 * the shared Numer0nSystem app is not left connected for later tests in the GameServer collection.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Stubs;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// Two clients against the stand-in server in one process: Numer0nSystem.Numer0nApp and a second
    /// Numer0nApp (internal to the game; made by reflection), each with its own connection. The two
    /// share the game's cached message objects (MsgManager) and master data, so the server's log sink
    /// spaces out its sends: two clients never parse the same kind of message at the same moment.
    /// </summary>
    [Collection("GameServer")]
    public class OnlineBattleTests
    {
        /// <summary>
        /// Room "0001" with a bet of 10; the paired battle expects exactly this bet to move from
        /// loser to winner.
        /// </summary>
        private static readonly RoomInfo Room = new RoomInfo("0001", 10);

        /// <summary>
        /// Wraps one app: it logs a fresh user in, connects that app and records every game
        /// callback as a tuple on Events.
        /// </summary>
        private sealed class Client
        {
            public INumer0nApp App;
            public string UserID;
            public readonly BlockingCollection<Tuple<GameStatus, string, string>> Events = new BlockingCollection<Tuple<GameStatus, string, string>>();

            /// <summary>A new user logs in (the login singleton) and this app connects to the app server.</summary>
            public Client(GameServer server, INumer0nApp app)
            {
                Assert.True(ServerLoginTests.Login(server, string.Empty, string.Empty).Result);
                App = app;
                // The user ID is read right after this client's login, because the login singleton
                // is overwritten when the other client logs in.
                UserID = Numer0nSystem.Numer0nLogin.LoginInfo.UserID;
                app.Numer0nModeOffline = false;
                using (ManualResetEventSlim done = new ManualResetEventSlim(false))
                {
                    // Connect reports through a callback, so the constructor blocks on the event
                    // until ConnectResult fires or the wait times out.
                    app.ConnectResult = (result, code) => done.Set();
                    app.Connect(UserID, Numer0nSystem.Numer0nLogin.LoginInfo.AppServerInfo[0], true, null);
                    Assert.True(done.Wait(ServerLoginTests.WaitMilliseconds));
                }
                Assert.Equal(AppStatus.Normal, app.Status);
                app.AppChangeGameStatusNotify = (status, p1, p2) => Events.Add(Tuple.Create(status, p1, p2));
                // Notifications that carry no GameStatus are queued as CpuGame with a tag in Item2
                // ("start", "denied", "reconnect"), so Next can tell them apart by param1.
                app.StartGameNotify = () => Events.Add(Tuple.Create(GameStatus.CpuGame, "start", (string)null));
                app.DenialFriendBattleNotify = () => Events.Add(Tuple.Create(GameStatus.CpuGame, "denied", (string)null));
                app.GameReconnect = () => Events.Add(Tuple.Create(GameStatus.CpuGame, "reconnect", (string)null));
            }

            /// <summary>
            /// Takes the next notification in order and fails if it does not come within 10 s, if
            /// its status differs, or if param1 is given and Item2 differs.
            /// </summary>
            public Tuple<GameStatus, string, string> Next(GameStatus expected, string param1 = null)
            {
                Tuple<GameStatus, string, string> e;
                Assert.True(Events.TryTake(out e, 10000), "no " + expected);
                Assert.Equal(expected, e.Item1);
                if (param1 != null)
                {
                    Assert.Equal(param1, e.Item2);
                }
                return e;
            }

            /// <summary>
            /// Polls every 20 ms for up to 10 s; used where the app only updates its own state and
            /// raises no notification.
            /// </summary>
            public void WaitFor(Func<bool> condition)
            {
                DateTime until = DateTime.UtcNow.AddSeconds(10);
                while (!condition())
                {
                    Assert.True(DateTime.UtcNow < until, "condition not met");
                    Thread.Sleep(20);
                }
            }
        }

        private static GameServer StartServer()
        {
            Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
            return GameServer.Start(GameServer.DefaultLoginPort, 0, null, line =>
            {
                // Holding each send line for 150 ms slows the server's sends, so the two apps do
                // not parse the same kind of message at once.
                if (line.Contains("app: send"))
                {
                    Thread.Sleep(150);
                }
            });
        }

        private static INumer0nApp SecondApp()
        {
            Type type = typeof(INumer0nApp).Assembly.GetType("Numer0n.Core.App.Numer0nApp", true);
            // Passing true lets Activator use a non-public constructor.
            return (INumer0nApp)Activator.CreateInstance(type, true);
        }

        [Fact]
        public void PairedBattleRunsToItsResultWithTheBetMoved()
        {
            using (GameServer server = StartServer())
            {
                Client a = new Client(server, Numer0nSystem.Numer0nApp);
                Client b = new Client(server, SecondApp());
                int chipA = a.App.PlayerInfo.Chip;
                int chipB = b.App.PlayerInfo.Chip;
                try
                {
                    // first come, first paired: a waits in the room, b joins it
                    Assert.True(a.App.SelectRoom(BattleInfo.CreateNormalBattle(Room)));
                    // b joins only after a is waiting in the room, so a is the one already there
                    // when b arrives.
                    a.WaitFor(() => a.App.Status == AppStatus.SelectRoom);
                    Assert.True(b.App.SelectRoom(BattleInfo.CreateNormalBattle(Room)));
                    a.Next(GameStatus.CpuGame, "start");
                    b.Next(GameStatus.CpuGame, "start");
                    Assert.Equal(b.UserID, a.App.GameInfo.OpponentInfo.UserID);
                    Assert.Equal(a.UserID, b.App.GameInfo.OpponentInfo.UserID);

                    Assert.True(a.App.GameSetNumber("123", "00110", "00150"));
                    Assert.True(b.App.GameSetNumber("456", "00170"));
                    // Which side is told first is not fixed, so the test waits until both queues
                    // hold something.
                    a.WaitFor(() => a.Events.Count > 0 && b.Events.Count > 0);
                    // First() enumerates the queue without taking from it; whoever got
                    // DefenceItemUseWait is the first attacker.
                    Client first = a.Events.First().Item1 == GameStatus.DefenceItemUseWait ? a : b;
                    Client second = first == a ? b : a;
                    first.Next(GameStatus.DefenceItemUseWait);
                    second.Next(GameStatus.DefenceItemUse);
                    Assert.Equal(GameOrder.Before, first.App.GameInfo.GameOrder);
                    // The first's view of its opponent's number must match what the second set.
                    Assert.Equal(second.App.GameInfo.PlayerNumber, first.App.GameInfo.OpponentNumber);

                    // the second uses no defence item; the first attacks with its items and calls
                    Assert.True(second.App.GameNotUseDefenceItem());
                    first.Next(GameStatus.Offence);

                    // the first's connection is cut mid-turn (no 1002): the second is told (1561); the first comes
                    // back on a new connection with 1562 (the second is told, 1562), its keep-alive stamp comes back
                    // to it there, and its turn goes on
                    ConcurrentQueue<string> logged = new ConcurrentQueue<string>();
                    // The log hook is swapped so the suspend and resume messages the second
                    // receives can be seen; it is put back after the reconnect.
                    Action<string> debugLog = UnityEngine.Engine.Log;
                    UnityEngine.Engine.Log = line => { logged.Enqueue(line); debugLog(line); };
                    DateTime cut = DateTime.Now;
                    server.App.DropConnection(first.UserID);
                    first.Next(GameStatus.CpuGame, "reconnect");
                    second.WaitFor(() => logged.Any(l => l.Contains("MsgAppBattleResumeNt received")));
                    UnityEngine.Engine.Log = debugLog;
                    Assert.Contains(logged, l => l.Contains("MsgAppBattleSuspendNt received"));
                    // A message received after the cut shows the first is getting data over its
                    // new connection.
                    first.WaitFor(() => first.App.LastReceivedMsgTime > cut);
                    string secondNumber = first.App.GameInfo.OpponentNumber;
                    // The item used depends on who attacks first, out of the items each side set;
                    // the other side gets the matching notification.
                    if (first == a)
                    {
                        Assert.True(a.App.GameUseHighAndLow());
                        b.Next(GameStatus.HighAndLow);
                    }
                    else
                    {
                        Assert.True(b.App.GameUseSlash());
                        a.Next(GameStatus.Slash);
                    }
                    // Rotating the digits keeps all of them but moves each one: "456" becomes
                    // "564", which scores 0 eat and 3 bite.
                    string call = secondNumber.Substring(1) + secondNumber[0];
                    Assert.True(first.App.GameCallNumber(call));
                    Tuple<GameStatus, string, string> called = second.Next(GameStatus.DefenceItemUseWait);
                    // The parameters are trimmed before comparing, since they may arrive padded.
                    Assert.Equal(first.App.GameInfo.PlayerNumber, called.Item2.Trim());
                    Assert.Equal(call, called.Item3.Trim());
                    Numer0nLog log = second.App.GameInfo.OpponentLog.Last(l => l.LogType == Numer0nLogType.Number);
                    Assert.Equal(0 + "-" + 3, log.NumberInfo.Eat + "-" + log.NumberInfo.Bite);
                    first.Next(GameStatus.DefenceItemUse);

                    // the first shuffles its number before the second attacks
                    Assert.True(first.App.GameUseShuffle());
                    second.Next(GameStatus.Shuffle);
                    string before = first.App.GameInfo.PlayerNumber;
                    // Moves the first two digits to the end: "123" becomes "312".
                    string shuffled = before.Substring(2) + before.Substring(0, 2);
                    Assert.True(first.App.GameSetShuffleNumber(shuffled));
                    Tuple<GameStatus, string, string> shuffle = second.Next(GameStatus.ShuffleComplate);
                    Assert.Equal(shuffled, shuffle.Item3);
                    Assert.Equal(shuffled, second.App.GameInfo.OpponentNumber);

                    // a stamp shows on the other side; the second calls the first's number and wins
                    Assert.True(second.App.GameUseStamp(5));
                    first.WaitFor(() => first.App.PlayerInfo.StampID.Count > 0);
                    // StampID is a queue, and Dequeue takes the stamp the second sent.
                    Assert.Equal(5, first.App.PlayerInfo.StampID.Dequeue());
                    Assert.True(second.App.GameWin());
                    second.Next(GameStatus.Win);
                    first.Next(GameStatus.Lost);

                    // Chip counts were taken before the battle; the winner gains exactly
                    // Room.BetChip (10) and the loser gives it up.
                    int chipSecond = second == a ? chipA : chipB;
                    int chipFirst = first == a ? chipA : chipB;
                    Assert.Equal(chipSecond + Room.BetChip, second.App.PlayerInfo.Chip);
                    Assert.Equal(chipFirst - Room.BetChip, first.App.PlayerInfo.Chip);
                    Assert.Equal(Room.BetChip, second.App.GameInfo.ResultInfo.GameResultInfo.GetChip);
                    Assert.Equal(Room.BetChip, first.App.GameInfo.ResultInfo.GameResultInfo.LostChip);
                    Assert.Equal(1, second.App.PlayerInfo.WinCount);
                    Assert.Equal(1, first.App.PlayerInfo.LostCount);

                    // neither continues
                    Assert.True(first.App.GameContinue(false));
                    // Declining to continue is confirmed with Item2 "00", and the app then goes
                    // back to Normal.
                    first.Next(GameStatus.Continue, "00");
                    Assert.True(second.App.GameContinue(false));
                    second.Next(GameStatus.Continue, "00");
                    Assert.Equal(AppStatus.Normal, second.App.Status);
                }
                finally
                {
                    // Both apps are disconnected even after a failed assert, so the shared
                    // Numer0nSystem app is not left connected.
                    b.App.Disconnect();
                    a.App.Disconnect();
                }
            }
        }

        [Fact]
        public void FriendBattleRequestIsDeniedThenAccepted()
        {
            using (GameServer server = StartServer())
            {
                Client a = new Client(server, Numer0nSystem.Numer0nApp);
                Client b = new Client(server, SecondApp());
                try
                {
                    // a registers b as a friend and sees it online
                    Assert.True(a.App.RegistFriend(b.UserID));
                    Assert.True(a.App.GetRegistFriendsInfo());
                    // RegistFriendsInfo stays null until the reply arrives, so polling for
                    // non-null waits for it.
                    a.WaitFor(() => a.App.RegistFriendsInfo != null);
                    FriendInfo friend = Assert.Single(a.App.RegistFriendsInfo);
                    Assert.Equal(b.UserID, friend.UserID);
                    Assert.Equal(FriendStatus.Online, friend.Status);

                    // a asks b for a battle; b denies it
                    RoomInfo room = new RoomInfo("IC01", 100);
                    Assert.True(a.App.SelectRoom(BattleInfo.CreateRequestBattle(room, TreatMode.Both, b.UserID)));
                    // b learns of the request only through BattleRequestInfoList, so the test
                    // polls for it.
                    b.WaitFor(() => b.App.BattleRequestInfoList != null);
                    BattleRequestInfo request = Assert.Single(b.App.BattleRequestInfoList);
                    Assert.Equal(a.UserID, request.UserID);
                    Assert.Equal("IC01", request.RoomID);
                    Assert.Equal(100, request.BetNum);
                    Assert.True(b.App.DenialFriendBattle());
                    // Denial reaches a as the "denied" notification, and a is back to Normal with
                    // no battle.
                    a.Next(GameStatus.CpuGame, "denied");
                    Assert.Equal(AppStatus.Normal, a.App.Status);

                    // asked again, b accepts: both start
                    Assert.True(a.App.SelectRoom(BattleInfo.CreateRequestBattle(room, TreatMode.Both, b.UserID)));
                    b.WaitFor(() => b.App.BattleRequestInfoList != null);
                    request = Assert.Single(b.App.BattleRequestInfoList);
                    // Accepts by echoing the request's room, bet, treat mode and requester back to
                    // the server.
                    Assert.True(b.App.SelectRoom(BattleInfo.CreateAcceptBattle(new RoomInfo(request.RoomID, request.BetNum), request.TreatMode, request.UserID)));
                    a.Next(GameStatus.CpuGame, "start");
                    b.Next(GameStatus.CpuGame, "start");
                    Assert.Equal(a.UserID, b.App.GameInfo.OpponentInfo.UserID);
                    // a registered b before the battle, so b shows as bookmarked in a's game info.
                    Assert.Equal(OpponentBookmark.Bookmarked, a.App.GameInfo.OpponentBookmark);
                }
                finally
                {
                    b.App.Disconnect();
                    a.App.Disconnect();
                }
            }
        }
    }
}
