using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Stubs;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// CPU practice through Numer0nSystem.Numer0nApp alone (no screens): once logged in and connected,
    /// Numer0nApp's offline engine answers every message the client sends, as a server would.
    /// </summary>
    [Collection("GameServer")]
    public class OfflineBattleTests
    {
        /// <summary>
        /// The player's number in every battle the constructor starts; the CPU's calls are scored
        /// against it.
        /// </summary>
        private const string PlayerNumber = "123";

        private sealed class Practice : IDisposable
        {
            private readonly GameServer server;
            public INumer0nApp App;
            /// <summary>
            /// A null entry stands for StartGameNotify, which carries no status.
            /// </summary>
            public readonly BlockingCollection<Tuple<GameStatus, string, string>> Events = new BlockingCollection<Tuple<GameStatus, string, string>>();
            /// <summary>Each notification in turn: S start, O offence, D defence-item window, W waiting for the opponent's window, else the status number.</summary>
            public readonly List<string> Order = new List<string>();

            /// <summary>Logs a new user in and connects, then plays a CPU practice of the given level, as BattleScript starts it.</summary>
            public Practice(int level, bool cpuHasItems, params string[] items)
            {
                Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
                // The server is started before Start. If Start throws, no caller gets the object
                // to dispose, so the server is disposed here.
                server = GameServer.Start(GameServer.DefaultLoginPort, 0, null, null);
                try
                {
                    Start(level, cpuHasItems, items);
                }
                catch
                {
                    server.Dispose();
                    throw;
                }
            }

            private void Start(int level, bool cpuHasItems, string[] items)
            {
                Assert.True(ServerLoginTests.Login(server, string.Empty, string.Empty).Result);
                Assert.True(ServerLoginTests.Connect(Numer0nSystem.Numer0nLogin.LoginInfo).Result);
                App = Numer0nSystem.Numer0nApp;

                App.AppChangeGameStatusNotify = (status, p1, p2) => Events.Add(Tuple.Create(status, p1, p2));
                App.StartGameNotify = () => Events.Add(null);
                Battle(level, cpuHasItems, PlayerNumber, items);
            }

            /// <summary>Starts a CPU practice of the given level with the player's number, as MainMenu and BattleScript start it.</summary>
            public void Battle(int level, bool cpuHasItems, string number, params string[] items)
            {
                App.SetOfflineNumer0nMode(level);
                Assert.True(App.SelectRoom(BattleInfo.CreateNormalBattle(new RoomInfo("0001", 10))));
                // The offline room first reports CpuGame, then the start (null).
                Assert.Equal(GameStatus.CpuGame, Next().Item1);
                Assert.Null(Next());

                // BattleScript gives the CPU the items of its type (SetOfflineCPUHasItemInfo), then sets its number
                CPUType cpu = App.CPUTypeList[level - 1];
                // The CPU gets Shuffle and Change only when asked for and only when its type has
                // them.
                App.GameInfo.OpponentHasItemInfo.Shuffle = cpuHasItems && cpu.Shuffle;
                App.GameInfo.OpponentHasItemInfo.Change = cpuHasItems && cpu.Change;
                Assert.True(App.GameSetNumber(number, items));
            }

            public Tuple<GameStatus, string, string> Next()
            {
                Tuple<GameStatus, string, string> e;
                // Each notification gets 20 s. A timeout reports the order so far.
                Assert.True(Events.TryTake(out e, 20000), "no notification after " + string.Join(" ", Order));
                Order.Add(e == null ? "S" : e.Item1 == GameStatus.Offence ? "O" : e.Item1 == GameStatus.DefenceItemUse ? "D" : e.Item1 == GameStatus.DefenceItemUseWait ? "W" : ((int)e.Item1).ToString());
                return e;
            }

            /// <summary>Runs the battle to its result as BattleScript does: offence() in each offence, no defence item; returns the result.</summary>
            public Tuple<GameStatus, string, string> PlayToResult(Action offence)
            {
                Tuple<GameStatus, string, string> e;
                do
                {
                    e = Next();
                    if (e.Item1 == GameStatus.Offence)
                    {
                        offence();
                    }
                    else if (e.Item1 == GameStatus.DefenceItemUse)
                    {
                        Assert.True(App.GameNotUseDefenceItem());
                    }
                }
                while (e.Item1 != GameStatus.Win && e.Item1 != GameStatus.Lost);
                return e;
            }

            public void Dispose()
            {
                // the offline engine answers on threads of its own (a call takes it 2 s): let them finish first
                Tuple<GameStatus, string, string> e;
                // Drains until 3 s pass with no notification, and only then disconnects.
                while (Events.TryTake(out e, 3000))
                {
                }
                App.Disconnect();
                server.Dispose();
            }
        }

        [Fact]
        public void CpuPracticeBattleRunsToItsResult()
        {
            using (Practice practice = new Practice(1, false))
            {
                INumer0nApp app = practice.App;
                string[] wrongCalls = { "456", "789", "560" };
                int offence = 0;
                Tuple<GameStatus, string, string> e = practice.PlayToResult(() =>
                {
                    // BattleScript.OffenceCoroutine: the opponent's number wins, anything else is a call
                    string call = offence < wrongCalls.Length && wrongCalls[offence] != app.GameInfo.OpponentNumber ? wrongCalls[offence] : app.GameInfo.OpponentNumber;
                    offence++;
                    Assert.True(call == app.GameInfo.OpponentNumber ? app.GameWin() : app.GameCallNumber(call));
                });

                // the order BattleScript switches on: the CPU's call, the player's window to defend, its own offence
                string order = string.Join(" ", practice.Order);
                // E.g. the CpuGame number, S, D, W O D, W O, then the Win number. That is the
                // start, an optional first defence window, then each turn's W O D, possibly ending
                // after W O.
                Assert.Matches("^" + (int)GameStatus.CpuGame + " S (D )?(W O D )*(W O )?(" + (int)GameStatus.Win + "|" + (int)GameStatus.Lost + ")$", order);

                foreach (Numer0nLog log in app.GameInfo.PlayerLog.Where(l => l.LogType == Numer0nLogType.Number))
                {
                    // Each logged call's eat and bite must match those worked out again against
                    // the number it was aimed at.
                    Assert.Equal(BattleSceneTests.EatBite(app.GameInfo.OpponentNumber, log.NumberInfo.Number), log.NumberInfo.Eat + " - " + log.NumberInfo.Bite);
                }
                foreach (Numer0nLog log in app.GameInfo.OpponentLog.Where(l => l.LogType == Numer0nLogType.Number))
                {
                    Assert.Equal(BattleSceneTests.EatBite(PlayerNumber, log.NumberInfo.Number), log.NumberInfo.Eat + " - " + log.NumberInfo.Bite);
                }
                Assert.NotEmpty(app.GameInfo.OpponentLog);

                GameResultInfo result = app.GameInfo.ResultInfo.GameResultInfo;
                // The room bets 10: a win gets 10 and loses none, and a loss is the reverse.
                Assert.Equal(e.Item1 == GameStatus.Win ? 10 : 0, result.GetChip);
                Assert.Equal(e.Item1 == GameStatus.Win ? 0 : 10, result.LostChip);
            }
        }

        /// <summary>Plays a battle to its end: no defence item, a wrong call in each offence until the CPU has called, then the win; returns the CPU's calls.</summary>
        private static List<string> PlayUntilTheCpuHasCalled(Practice practice)
        {
            INumer0nApp app = practice.App;
            Func<List<string>> calls = () => app.GameInfo.OpponentLog.Where(l => l.LogType == Numer0nLogType.Number).Select(l => l.NumberInfo.Number).ToList();
            practice.PlayToResult(() =>
            {
                string number = app.GameInfo.OpponentNumber;
                // The number rotated one place, e.g. "123" to "231", is wrong for distinct digits.
                // So the battle runs until the CPU has called once, and then the player wins.
                Assert.True(calls().Count > 0 ? app.GameWin() : app.GameCallNumber(number.Substring(1) + number[0]));
            });
            return calls();
        }

        [Fact]
        public void NextPracticeStartsWithoutTheCallsOfTheLastOne()
        {
            using (Practice practice = new Practice(4, false))
            {
                // the CPU's last call of one battle is the player's number in the next, started again through MainMenu
                string lastCall = PlayUntilTheCpuHasCalled(practice).Last();

                // the level 4 CPU calls only numbers its answers allow: had it judged that call again, its first call would be it
                // in every battle; by chance it is 1 in 720, so a second battle if the first was one
                string firstCall = lastCall;
                // At most two more battles, stopping at the first one whose first call differs.
                for (int i = 0; i < 2 && firstCall == lastCall; i++)
                {
                    Assert.True(practice.App.GameContinue(false));
                    Assert.Equal(GameStatus.Continue, practice.Next().Item1);
                    // The CPU's last call becomes the player's number.
                    practice.Battle(4, false, lastCall);
                    firstCall = PlayUntilTheCpuHasCalled(practice).First();
                }
                Assert.NotEqual(lastCall, firstCall);
            }
        }

        [Fact]
        public void PlayerHighAndLowIsAnsweredByTheCpusShuffle()
        {
            // the beginner CPU (type 1) holds a Shuffle and uses it once the player is close;
            // it may find the player's number first: then another game
            List<string> games = new List<string>();
            for (int game = 0; game < 3; game++)
            {
                // Each game is a new practice: the CPU holds its items, and the player holds the
                // one item passed.
                using (Practice practice = new Practice(1, true, "00110"))
                {
                    INumer0nApp app = practice.App;
                    string before = null;
                    Tuple<GameStatus, string, string> e;
                    do
                    {
                        e = practice.Next();
                        if (e.Item1 == GameStatus.Offence)
                        {
                            // High&Low first, then a call of the CPU's digits in another order
                            string number = app.GameInfo.OpponentNumber;
                            before = number;
                            // High&Low is used only in the first offence, while the player's log
                            // is still empty.
                            if (app.GameInfo.PlayerLog.Count == 0)
                            {
                                Assert.True(app.GameUseHighAndLow());
                                Assert.Equal(Numer0nLogType.HighAndLow, app.GameInfo.PlayerLog.Last().LogType);
                            }
                            Assert.True(app.GameCallNumber(number.Substring(1) + number[0]));
                        }
                        else if (e.Item1 == GameStatus.DefenceItemUse)
                        {
                            Assert.True(app.GameNotUseDefenceItem());
                        }
                    }
                    while (e.Item1 != GameStatus.OpponentShuffleNumber && e.Item1 != GameStatus.Lost && practice.Order.Count < 40);

                    if (e.Item1 == GameStatus.Lost)
                    {
                        games.Add(string.Join(" ", practice.Order));
                        // Leaving the using disposes this practice before the next game starts.
                        continue;
                    }
                    Assert.Equal(GameStatus.OpponentShuffleNumber, e.Item1);
                    Assert.Contains(((int)GameStatus.OpponentShuffle).ToString(), practice.Order);
                    // Item3 carries the CPU's number after the shuffle.
                    string after = e.Item3;
                    Assert.NotEqual(before, after);
                    // Same digits, in a different order.
                    Assert.Equal(before.OrderBy(c => c), after.OrderBy(c => c));
                    return;
                }
            }
            // Reached only when all three games were lost before a shuffle.
            Assert.Fail("the CPU won three games before it shuffled: " + string.Join(" / ", games));
        }
    }
}
