using System;
using System.IO;
using Numer0n.Core;
using Numer0n.Core.App;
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
        private const int MaxFrames = 1500;

        public MockModeTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
            // The app and login are made on first use: drop what an earlier test made, so that the mock ones are made.
            Numer0nSystem.Instance.Release();
        }

        public void Dispose()
        {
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
    }
}
