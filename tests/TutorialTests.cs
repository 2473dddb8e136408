/*
 * Plays the tutorial's second level through a Player harness. The test marks level 1 done and
 * level 2 not done, then loads the Tutorial scene. It taps through the lesson texts with Next and
 * enters calls with Call. It then checks that the wrong call leaves level 2 incomplete and that
 * the right call completes it. The constructor gives each test process its own NUMER0N_DATA folder
 * under the temp path, unless one is already set.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// The tutorial scene (UserJoinTutorialScript and its level buttons) and the quest's shuffle lesson, tapped through the player.
    /// </summary>
    [Collection("GameServer")]
    public class TutorialTests
    {
        public TutorialTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
        }

        private static void Next(Player.Player player, string text, string button = "Next Button")
        {
            // The failure message includes the current screen, so a missing text can be traced.
            Assert.True(player.WaitText(text, 3000), text + "\n" + player.Screen());
            player.Frames(5);
            Assert.True(player.Tap(button));
        }

        private static void Call(Player.Player player, string number)
        {
            // Sixty frames pass before the pad is used; each digit has its own button named
            // BattleSetNumber_ plus the digit, and Enter submits the call.
            player.Frames(60);
            foreach (char digit in number)
            {
                Assert.True(player.Tap("BattleSetNumber_" + digit), player.Screen());
            }
            Assert.True(player.Tap("BattleSetNumber_Enter"));
        }

        [Fact]
        public void EatLesson_AWrongCallIsAnsweredAndRetried_TheRightCallClearsTheLevel()
        {
            // Level 1 is marked done and level 2 not done, so the test starts from a known state
            // and can watch level 2 become complete.
            PlayerPrefs.SetInt("Tutorial_Comp_Lv1", 1);
            PlayerPrefs.SetInt("Tutorial_Comp_Lv2", 0);
            using (Player.Player player = new Player.Player())
            {
                player.Load("Tutorial");
                player.Frames(20);
                Assert.True(player.Tap("Level 2"));
                Next(player, "Next, let's learn about EAT.");
                Next(player, "A right digit in the right place\nis an EAT.");
                Next(player, "a call of 901 gets 2 EAT.");
                Next(player, "Call a number that gets just 1 EAT.");
                Next(player, "Put one digit of 908 in its place;", "Start Button");
                // 908 is hidden: 123 has no EAT, so the lesson says so (eat_6, OK) and asks again
                Call(player, "123");
                Next(player, "That wasn't just 1 EAT.", "OK Button");
                // The wrong call must not complete the level.
                Assert.Equal(0, PlayerPrefs.GetInt("Tutorial_Comp_Lv2"));
                Next(player, "Put one digit of 908 in its place;", "Start Button");
                // 945 has 9 in the first place, as 908 does, and shares no other digit, so it gets
                // exactly 1 EAT.
                Call(player, "945");
                Next(player, "Right! One digit in its place", "OK Button");
                // Completion is saved some frames after the final OK, so stepping continues until
                // the flag changes, at most 3000 steps.
                for (int i = 0; i < 3000 && PlayerPrefs.GetInt("Tutorial_Comp_Lv2") == 0; i++)
                {
                    player.Step();
                }
                Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_Comp_Lv2"));
            }
        }
    }
}
