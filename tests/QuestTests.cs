using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Numer0n.Core;
using Numer0n.Player;
using Numer0n.Stubs;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// Quests and the first-play cycle, run by the player as a user taps them: the quest menu's list from the
    /// server's quest JSON, one scripted quest level to its end, and the play-cycle completion (2001/2002).
    /// </summary>
    [Collection("GameServer")]
    public class QuestTests
    {
        /// <summary>
        /// Upper bound on frames for every wait and StepUntil in this class. A state that never
        /// comes ends the loop after this many frames, and the assert that follows fails instead of
        /// the test hanging.
        /// </summary>
        private const int MaxFrames = 3000;

        public QuestTests()
        {
            // Only set when absent, so a data directory given from outside is kept. The process ID
            // keeps separate test processes out of each other's files, while all classes in one
            // run share it.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
            Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
            // A new install: no cached Numer0n ID, a quest player on this device.
            PlayerPrefs.SetString("Numer0nID", string.Empty);
            PlayerPrefs.SetString("Numer0nPassword", string.Empty);
            PlayerPrefs.SetString("QuestUserType", "Android");
        }

        /// <summary>
        /// Checks done before each step, so nothing is stepped when it already holds. This never
        /// asserts: the caller checks afterwards whether the state came or MaxFrames ran out.
        /// </summary>
        private static void StepUntil(Player.Player player, Func<bool> done)
        {
            for (int i = 0; i < MaxFrames && !done(); i++)
            {
                player.Step();
            }
        }

        [Fact]
        public void NewUser_QuestMenu_ListsTheServersQuests()
        {
            // PlayerPrefs outlive each test in this process, so every test sets the quest level it
            // starts from.
            PlayerPrefs.SetInt("Numer0nQuestLevel", 0);
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                player.Load("Login");
                // A few frames let the login scene start before its button is tapped.
                player.Frames(3);
                Assert.True(player.Tap("ScLoginNumer0n"));

                // The quest-complete check says "0" for a new user: LoginScript sends it to the quest menu.
                Assert.True(player.WaitScene("Quest", MaxFrames));
                // The first quest's name comes from the server's quest JSON, so waiting for it
                // proves the list arrived.
                Assert.True(player.WaitText(QuestService.Quests[0].Name, MaxFrames));
                Assert.True(player.Shows(QuestService.Quests[0].Title));
                // The current quest is the one button of the list; the names of all quests were kept.
                Assert.True(player.Tap("QUEST_QUESTBAR001"));
                // Quest numbers are 1-based: the first bar is quest 1.
                Assert.Equal(1, Numer0n.Core.Numer0nSystem.Numer0nApp.RunningQuestNo);
                Assert.True(Numer0n.Core.Numer0nSystem.Numer0nApp.Numer0nQuestMode);
                // Index 7 of the list is stored under level 8, so all names were kept, not only
                // the shown one.
                Assert.Equal(QuestService.Quests[7].Name, PlayerPrefs.GetString("QUEST_NAME_LEVEL8"));
            }
        }

        [Fact]
        public void QuestLevel_FirstLevel_SetNumberAndOpponentCall_GoesToTheNextLevel()
        {
            // Loaded straight from level 2 with no server. Finishing stores level + 1, so 2
            // becomes 3.
            PlayerPrefs.SetInt("Numer0nQuestLevel", 2);
            using (Player.Player player = new Player.Player())
            {
                player.Load("QuestLevel");
                // Gives the quest window time to appear before its tap area is hit.
                player.Frames(40);
                // The quest window's tap area closes it; then the number pad.
                player.Tap(600, 450);
                Assert.True(player.WaitText("BattleSetNumber_1", 300));
                Assert.True(player.Tap("BattleSetNumber_4"));
                Assert.True(player.Tap("BattleSetNumber_5"));
                Assert.True(player.Tap("BattleSetNumber_6"));
                Assert.True(player.WaitText("NUMBER_INPUT_FINISH", 30));
                Assert.True(player.Tap("NUMBER_INPUT_FINISH"));

                // The scripted opponent calls 2 EAT against the set number; then the next level is loaded.
                StepUntil(player, () => player.RequestedScene != null);
                Assert.Equal("QuestLevel", player.RequestedScene);
                Assert.Equal(3, PlayerPrefs.GetInt("Numer0nQuestLevel"));
                // The digits tapped, 4, 5 and 6, are kept as the string "456".
                Assert.Equal("456", PlayerPrefs.GetString("Numer0nUserPlayerNumber"));
            }
        }

        [Fact]
        public void PlayCycleDone_Login_SendsCompletionAndServerMarksTheUser()
        {
            // The quest levels end at level 6 with a name and icon chosen; the next login reports it (2001).
            PlayerPrefs.SetInt("Numer0nQuestLevel", 6);
            // The name and icon picked in the last level. The name must reach the server record.
            PlayerPrefs.SetString("Numer0nUserName", "Haruka");
            PlayerPrefs.SetString("Numer0nUserIcon", "005");
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                player.Load("Login");
                player.Frames(3);
                Assert.True(player.Tap("ScLoginNumer0n"));
                StepUntil(player, () => player.RequestedScene != null);

                Assert.Equal("MainMenu", player.RequestedScene);
                UserRecord user = server.Users.Find(PlayerPrefs.GetString("Numer0nID"));
                Assert.True(user.PlayCycleComplete);
                Assert.Equal("Haruka", user.UserName);
                // After the report the local quest level is back at 0.
                Assert.Equal(0, PlayerPrefs.GetInt("Numer0nQuestLevel"));
                using (HttpClient http = new HttpClient())
                {
                    // The server's own check now answers "1", where a new user gets "0".
                    string check = http.GetStringAsync("http://" + GameServer.Host + "/~game/quest/quest_complete_check.php?user_id=" + user.UserID).Result;
                    Assert.Equal("1", check);
                }
            }
        }

        [Fact]
        public void QuestBattle_WonAgainstTheCpu_ServerMovesTheQuestOn()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                Assert.True(ServerLoginTests.Login(server, string.Empty, string.Empty).Result);
                Assert.True(ServerLoginTests.Connect(Numer0nSystem.Numer0nLogin.LoginInfo).Result);
                // Login builds a new MsManager, so these settings must be changed after it. A
                // change made earlier would be lost.
                foreach (var item in Numer0nSystem.Instance.MsManager.MsGameSetting.Items.Where(i => i.SettingID == "10002" || i.SettingID == "10004" || i.SettingID == "10005"))
                {
                    item.Value = "500";
                }
                // The count under "00110" before the quest. The win must add exactly one.
                int slash = server.Users.Find(Numer0nSystem.Numer0nApp.PlayerInfo.UserID).Items["00110"];
                player.Load("Quest");
                Assert.True(player.WaitText("QUEST 1", MaxFrames));
                Assert.True(player.Tap("QUEST_QUESTBAR001"));
                // The quest tip, then the battle: the quest's item (Slash) is given, the number set, Slash used (a win without it
                // clears nothing), and the CPU's number called.
                player.Frames(50);
                player.Tap(600, 750);
                Assert.True(player.WaitScene("Battle", MaxFrames));
                foreach (string key in new[] { "BattleSetNumber_1", "BattleSetNumber_2", "BattleSetNumber_3", "I056" })
                {
                    // The screen dump in the message shows what was drawn when a wait fails.
                    Assert.True(player.WaitText(key, MaxFrames), key + "\n" + player.Screen());
                    player.Tap(key);
                }
                Assert.True(player.WaitText("BattleSetNumber_Disable", MaxFrames), player.Screen());
                foreach (string key in new[] { "I997", "ItemSlash", "OK" })
                {
                    Assert.True(player.WaitText(key, MaxFrames), key + "\n" + player.Screen());
                    player.Tap(key);
                }
                // The disabled marker must go and then come back before the call is tapped in.
                StepUntil(player, () => !player.Shows("BattleSetNumber_Disable"));
                Assert.True(player.WaitText("BattleSetNumber_Disable", MaxFrames), player.Screen());
                // The CPU's number, read from the client's game info, makes the call an exact hit.
                foreach (char digit in Numer0nSystem.Numer0nApp.GameInfo.OpponentNumber)
                {
                    player.Tap("BattleSetNumber_" + digit);
                }
                player.Tap("BattleSetNumber_Enter");
                Assert.True(player.WaitText("I173", MaxFrames), player.Screen());

                // Quest 1 cleared: the next quest is current on the server and in the result, with the prize given.
                UserRecord user = server.Users.Find(Numer0nSystem.Numer0nApp.PlayerInfo.UserID);
                Assert.Equal(2, user.QuestLevel);
                Assert.Equal(2, Numer0nSystem.Numer0nApp.PlayerInfo.CurrentQuestLevel);
                Assert.Equal(slash + 1, user.Items["00110"]);
                // Leaves the shared app disconnected for the next test in the collection.
                Numer0nSystem.Numer0nApp.Disconnect();
            }
        }
    }
}
