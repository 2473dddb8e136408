using System;
using System.IO;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// Mock mode (Numer0nSystem.MockMode): the player runs the game on Numer0nLoginMock / Numer0nAppMock with MockInfo's data, no server.
    /// Mock mode is process-wide: each test starts from a released Numer0nSystem and leaves it released, with mock mode off.
    /// </summary>
    [Collection("GameServer")]
    public class MockModeTests : IDisposable
    {
        /// <summary>
        /// Upper bound on frames for every wait and control search; once it passes, the assertion
        /// fails instead of the test hanging.
        /// </summary>
        private const int MaxFrames = 6000;

        public MockModeTests()
        {
            // A data directory already set is kept. Otherwise one under the temp path is named
            // after the process id, so separate test processes never share one.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
            // The app and login are made on first use: drop what an earlier test made, so that the mock ones are made.
            Numer0nSystem.Instance.Release();
        }

        public void Dispose()
        {
            // Mock mode is switched off before the release, so the app and login made on next use
            // are not the mock ones.
            Numer0nSystem.MockMode = false;
            Numer0nSystem.Instance.Release();
        }

        /// <summary>From the Login scene, as a user taps it, to MainMenu.</summary>
        private static void LogIn(Player.Player player)
        {
            Assert.True(player.Load("Login"));
            player.Frames(3);
            Assert.True(player.Tap("ScLoginNumer0n"));
            Assert.True(player.WaitScene("MainMenu", MaxFrames));
        }

        [Fact]
        public void MockLogin_ReachesMainMenu_AsMockInfosPlayer()
        {
            using (Player.Player player = new Player.Player(true))
            {
                LogIn(player);

                INumer0nApp app = Numer0nSystem.Numer0nApp;
                Assert.IsType<Numer0nAppMock>(app);
                Assert.Equal(AppStatus.Normal, app.Status);
                Assert.Equal(Numer0nSystem.MockInfo.PlayerInfo.UserName, app.PlayerInfo.UserName);
                player.Frames(2);
                Assert.True(player.Shows("main/btn_multi"));
            }
        }

        [Fact]
        public void MockRoomBattle_CallingTheOpponentsNumber_WinsAndGoesBackToMainMenu()
        {
            using (Player.Player player = new Player.Player(true))
            {
                LogIn(player);
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                player.Frames(2);
                Assert.True(player.Tap("main/btn_multi"));
                Assert.True(player.WaitScene("Room", MaxFrames));

                // the first 3-digit chip room (the mock opponent's number has 3 digits)
                player.Frames(2);
                Assert.True(player.Tap("ButtonThreeDigit"));
                player.Frames(30);
                // The first chip-bet button drawn is taken as the first room. First throws if none
                // is drawn within the 30 frames.
                DrawnControl room = Engine.Drawn.First(d => d.Kind == "Button" && d.Texture != null && d.Texture.EndsWith("/ButtonChipBet"));
                player.Tap(room.Rect.x + room.Rect.width / 2, room.Rect.y + room.Rect.height / 2);
                Assert.True(player.WaitScene("Battle", MaxFrames));

                Tap(player, "USEITEM_HIGHLOW_BUTTON");
                Tap(player, "BUTTON_OK");
                foreach (char digit in "123")
                {
                    Tap(player, "BattleSetNumber_" + digit);
                }
                Tap(player, "I056");

                // the first offence (the mock makes the player go first), then the opponent's number called
                Assert.True(player.WaitText("BattleSetNumber_Disable", MaxFrames), "no offence:\n" + player.Screen());
                Assert.Equal("Haruto", app.GameInfo.OpponentInfo.UserName);
                // The digits come from the app's own copy of the opponent's number, so this call
                // always matches it.
                foreach (char digit in app.GameInfo.OpponentNumber)
                {
                    Tap(player, "BattleSetNumber_" + digit);
                }
                Tap(player, "BattleSetNumber_Enter");

                // YOU WIN with the mock's 30 chips; the opponent not bookmarked (Cancel); back to MainMenu
                Assert.True(player.WaitText("I173", MaxFrames), "no result:\n" + player.Screen());
                // The result screen shows the chips won as "+" and the count, e.g. "+30".
                Assert.True(player.Shows("+" + app.GameInfo.ResultInfo.GameResultInfo.GetChip));
                Tap(player, "I006");
                Tap(player, "I007");
                Assert.True(player.WaitScene("MainMenu", MaxFrames), player.RequestedScene + ":\n" + player.Screen());
            }
        }

        /// <summary>Taps the control whose texture is Lang/{id} exactly, once a tap reaches it.</summary>
        private static void Tap(Player.Player player, string id)
        {
            // The last matching control drawn is taken, and clipped ones are left out. Matching
            // "/" plus the id keeps "BUTTON_OK" from matching a texture that only ends in those
            // letters.
            Func<DrawnControl> find = () => Engine.Drawn.LastOrDefault(d => d.Texture != null && d.Texture.EndsWith("/" + id) && !d.Clipped);
            // Steps one frame at a time until the control shows or MaxFrames pass. The search runs
            // once more below, so a miss is reported with the screen.
            for (int i = 0; i < MaxFrames && find() == null; i++)
            {
                player.Step();
            }
            DrawnControl c = find();
            Assert.True(c != null, id + " not drawn:\n" + player.Screen());
            player.Tap(c.Reach.x + c.Reach.width / 2, c.Reach.y + c.Reach.height / 2);
        }
    }
}
