using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Ms;
using Numer0n.Stubs;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// The Battle scene: its number pad alone, and a CPU practice battle run by the player from CPULevel,
    /// tapped as a user taps it, over the logged-in app's socket (Numer0nApp's offline engine answers).
    /// </summary>
    [Collection("GameServer")]
    public class BattleSceneTests
    {
        /// <summary>
        /// This bounds every wait, so a stuck screen fails the test instead of hanging it.
        /// </summary>
        private const int MaxFrames = 6000;

        // Taps the pad key whose texture is Lang/BattleSetNumber_{key}, then lets the tap go through a frame.
        static void TapKey(string key)
        {
            DrawnControl c = Engine.Drawn.First(d => d.Kind == "Button" && d.Texture != null && d.Texture.EndsWith("BattleSetNumber_" + key));
            Engine.Tap(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
            Engine.Step();
            Engine.Step();
        }

        [Fact]
        public void NumberPadRefusesARepeatedDigit()
        {
            BattleSetNumberScript pad = new GameObject("Battle").AddComponent<BattleSetNumberScript>();
            pad.Initialize(0, 427, 3);
            pad.Visible = true;
            pad.Enable = true;
            Engine.Step();

            TapKey("1");
            TapKey("2");
            TapKey("2");
            Assert.True(pad.IsRepeatedDigit);
            // The repeated digit is refused: the number stays "12" and the pad sets
            // IsRepeatedDigit.
            Assert.Equal("12", pad.Number);

            TapKey("3");
            Assert.Equal("123", pad.Number);
            // The engine's frame loop is process-wide, so the pad is destroyed before the next
            // test draws.
            Engine.DestroyAll();
        }

        [Fact]
        public void LogShowsASlashAsTheSpreadOfTheOpponentsNumber()
        {
            BattleLogScript log = new GameObject("Battle").AddComponent<BattleLogScript>();
            Engine.Step();
            GameInfo info = new GameInfo();
            info.OpponentNumber = "153";
            // The slash is worked out into GameInfo before the log is given it.
            info.PlayerSlash();
            log.GameInfo = info;
            log.BattleLevel = 3;
            log.Visible = true;
            Engine.Step();

            // the slash row and one card: 5 - 1 = 4
            Assert.Contains(Engine.Drawn, d => d.Texture == "record/slash_and_slash");
            Assert.Contains(Engine.Drawn, d => d.Texture == "record/card_4");
            Engine.DestroyAll();
        }

        /// <summary>A new user logged in and connected (as LoginScript leaves the app), with the player at CPULevel.</summary>
        internal sealed class CpuBattle : IDisposable
        {
            private readonly GameServer server;
            public readonly Player.Player Player;
            public readonly INumer0nApp App;

            /// <param name="level">the user's level on the server (the CPU levels it unlocks), when not 0</param>
            /// <param name="defenceItemUseTime">the defence item window (10002, ms): long where the player taps an item in it</param>
            public CpuBattle(int level = 0, string defenceItemUseTime = "1000")
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
                {
                    // Each process gets its own data folder, so runs on the same machine keep
                    // separate files.
                    Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
                }
                Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
                server = GameServer.Start(GameServer.DefaultLoginPort, 0);
                // Empty credentials log in a new user, as the class summary describes.
                Assert.True(ServerLoginTests.Login(server, string.Empty, string.Empty).Result);
                if (level > 0)
                {
                    // The level is set on the server before Connect, so the connected app sees the
                    // CPU levels it unlocks.
                    server.Users.WithUser(Numer0nSystem.Numer0nLogin.LoginInfo.UserID, u => u.Level = level);
                }
                Assert.True(ServerLoginTests.Connect(Numer0nSystem.Numer0nLogin.LoginInfo).Result);
                App = Numer0nSystem.Numer0nApp;

                // The battle times come from the master data (milliseconds, on the wall clock): short ones, so that a battle takes seconds;
                // a long item choice and number setting (10001) and offence (10003), so that a slow machine still taps them in time.
                var times = new Dictionary<string, string> { { "10001", "60000" }, { "10002", defenceItemUseTime }, { "10003", "60000" }, { "10004", "500" }, { "10005", "500" } };
                foreach (MsGameSettingItem item in Numer0nSystem.Instance.MsManager.MsGameSetting.Items.Where(i => times.ContainsKey(i.SettingID)))
                {
                    // The shared master data is changed in place, and it applies to every battle
                    // started after this.
                    item.Value = times[item.SettingID];
                }

                Player = new Player.Player();
                Assert.True(Player.Load("CPULevel"));
                Player.Frames(3);
            }

            /// <summary>Taps the control whose texture is Lang/{id} exactly, once a tap reaches it (a window slides in from off the screen).</summary>
            public void Tap(string id)
            {
                Assert.True(Wait(() => Find(id) != null), id + " not drawn:\n" + Player.Screen());
                Rect r = Find(id).Reach;
                Player.Tap(r.x + r.width / 2, r.y + r.height / 2);
            }

            public DrawnControl Find(string id)
            {
                // Clipped controls are left out, since a tap would not reach them. Of the matches,
                // the last one drawn is taken.
                return Engine.Drawn.LastOrDefault(d => d.Texture != null && d.Texture.EndsWith("/" + id) && !d.Clipped);
            }

            public bool Wait(Func<bool> condition)
            {
                // The wait stops at MaxFrames or when the player stops. The result is the
                // condition itself, so stopping early counts as a failure unless the condition
                // holds.
                for (int i = 0; i < MaxFrames && !Player.Stopped && !condition(); i++)
                {
                    Player.Step();
                }
                return condition();
            }

            /// <summary>3 digits, the beginner CPU, High&amp;Low taken to the battle, 123 set on the pad: up to the first offence.</summary>
            public void StartTo3DigitOffence()
            {
                Tap("CPU_DESC_TEXT_3_DIGIT");
                Tap("SE_CPU_LEVEL_0");
                Assert.True(Player.WaitScene("Battle", MaxFrames));
                Tap("USEITEM_HIGHLOW_BUTTON");
                Tap("BUTTON_OK");
                foreach (char digit in "123")
                {
                    Tap("BattleSetNumber_" + digit);
                }
                Tap("I056");
                Assert.Equal("123", App.GameInfo.PlayerNumber);
                Assert.True(App.GameInfo.PlayerHasItemInfo.HighAndLow);
            }

            /// <summary>Waits for the unlocked pad of an offence (its Enter key shows disabled) or for the result window.</summary>
            public bool WaitOffenceOrResult()
            {
                Assert.True(Wait(() => Find("BattleSetNumber_Disable") != null || Find("I173") != null || Find("I174") != null), "no offence nor result:\n" + Player.Screen());
                return Find("BattleSetNumber_Disable") != null;
            }

            public void Dispose()
            {
                Player.Dispose();
                // the offline engine answers on threads of its own (a call takes it 2 s): let them finish before the next battle
                System.Threading.Thread.Sleep(3000);
                App.Disconnect();
                server.Dispose();
            }
        }

        /// <summary>The answer to a call, as the log shows it ("EAT - BITE").</summary>
        internal static string EatBite(string answer, string call)
        {
            // For example, answer 123 and call 231 give "0 - 3".
            int eat = call.Where((c, i) => answer[i] == c).Count();
            return eat + " - " + (call.Count(c => answer.Contains(c)) - eat);
        }

        [Fact]
        public void CpuBattle_CallsAreAnsweredInTheLogUntilOneSideWins_ThenBackToMainMenu()
        {
            using (CpuBattle battle = new CpuBattle())
            {
                battle.StartTo3DigitOffence();
                int calls = 0;
                while (battle.WaitOffenceOrResult())
                {
                    // first a call of the CPU's digits rotated (0 EAT 3 BITE), then its number
                    string answer = battle.App.GameInfo.OpponentNumber;
                    // The CPU's digits are distinct, so rotating them leaves none in place; for
                    // example, 123 becomes 231.
                    string call = calls == 0 ? answer.Substring(1) + answer[0] : answer;
                    calls++;
                    foreach (char digit in call)
                    {
                        battle.Tap("BattleSetNumber_" + digit);
                    }
                    battle.Tap("BattleSetNumber_Enter");
                    // A winning call ends the battle, so the loop goes on to wait for the result
                    // window instead of the log.
                    if (call == answer)
                    {
                        continue;
                    }

                    // the player's log (the right-hand column) shows the call and its EAT - BITE
                    string spaced = string.Join("  ", call.ToCharArray());
                    Assert.True(battle.Wait(() => Engine.Drawn.Any(d => d.Text == spaced && d.Rect.x > 320)), "call not in the log:\n" + battle.Player.Screen());
                    DrawnControl line = Engine.Drawn.First(d => d.Text == spaced && d.Rect.x > 320);
                    // The EAT - BITE text sits on the same row, to the right of the call.
                    DrawnControl eatBite = Engine.Drawn.First(d => d.Rect.y == line.Rect.y && d.Rect.x > line.Rect.x && d.Text.Contains(" - "));
                    Assert.Equal(EatBite(answer, call), eatBite.Text);
                }

                // the result window: YOU WIN with the chips won, or YOU LOSE with the chips lost
                bool win = battle.Find("I173") != null;
                GameResultInfo result = battle.App.GameInfo.ResultInfo.GameResultInfo;
                Assert.True(battle.Player.Shows(win ? "+" + result.GetChip : "-" + result.LostChip));
                // Whether the player wins or loses, this battle moves 10 chips.
                Assert.Equal(10, win ? result.GetChip : result.LostChip);

                battle.Tap("I006");
                Assert.True(battle.Wait(() => battle.Player.RequestedScene != "Battle"));
                Assert.Equal("MainMenu", battle.Player.RequestedScene);
            }
        }

        [Fact]
        public void CpuBattle_GiveUpInTheOffence_EndsInALoss()
        {
            using (CpuBattle battle = new CpuBattle())
            {
                battle.StartTo3DigitOffence();
                // the CPU, when it starts, may call the player's number first: then the loss is its win, with no give-up
                if (battle.WaitOffenceOrResult())
                {
                    battle.Tap("I043");
                    battle.Tap("I006");
                    Assert.True(battle.Wait(() => battle.Find("I176") != null), "no give-up result:\n" + battle.Player.Screen());
                }
                // Whether the player gave up or the CPU hit first, the window must show a loss.
                Assert.NotNull(battle.Find("I174"));
                Assert.Null(battle.Find("I173"));
                Assert.True(battle.Player.Shows("-" + battle.App.GameInfo.ResultInfo.GameResultInfo.LostChip));

                battle.Tap("I006");
                Assert.True(battle.Wait(() => battle.Player.RequestedScene != "Battle"));
                Assert.Equal("MainMenu", battle.Player.RequestedScene);
            }
        }
    }
}
