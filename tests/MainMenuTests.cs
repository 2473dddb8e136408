using System;
using System.IO;
using Numer0n.Core;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// The MainMenu scene (MainMenuScript and its popups) run by the player. It shares the client's singletons: same collection as the server tests.
    /// </summary>
    [Collection("GameServer")]
    public class MainMenuTests
    {
        public MainMenuTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
        }

        [Fact]
        public void BackFromACpuBattle_TheHubIsOnlineAgain_AndSingleOpensLevelChoice()
        {
            // A CPU practice battle leaves the app in offline mode (CPULevelScript.ChangeScene); CPULevel's Back goes to the hub
            Numer0nSystem.Numer0nApp.Numer0nModeOffline = true;
            using (Player.Player player = new Player.Player())
            {
                Assert.True(player.Load("CPULevel"));
                player.Frames(2);
                Assert.True(player.Tap("Lang/SE_BACK"));
                Assert.True(player.WaitScene("MainMenu", 120));
                // These frames let MainMenu's start run before the mode is read.
                player.Frames(2);
                Assert.False(Numer0nSystem.Numer0nApp.Numer0nModeOffline);

                Assert.True(player.Tap("main/btn_single_play"));
                Assert.True(player.WaitScene("LevelChoice", 120));
            }
        }
    }
}
