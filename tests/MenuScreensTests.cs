/*
 * Drives the menu scenes through the player and checks both what is drawn and the app or server
 * state behind it. The ranking and logout tests start a GameServer on the login port with their
 * own UserStore, add users to it directly, and log the client in through ServerLoginTests' helpers
 * before loading the scene. The language test needs no server. The constructor sets NUMER0N_DATA,
 * if unset, and NUMER0N_HOST before each test runs.
 */
using System;
using System.IO;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Stubs;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// The menu screens run by the player (ranking popup on MainMenu, OptionMenu, OtherMenu's logout),
    /// against the stand-in server where they need it.
    /// </summary>
    [Collection("GameServer")]
    public class MenuScreensTests
    {
        /// <summary>
        /// Upper bound on frames stepped while waiting for a text, a scene or the server's view of
        /// the user.
        /// </summary>
        private const int MaxFrames = 3000;

        public MenuScreensTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
            Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
        }

        /// <summary>A new user on the server with a name and chips; the client logs in and connects as the last one made.</summary>
        private static UserRecord AddUser(UserStore users, string name, int chip)
        {
            UserRecord user = users.Login(string.Empty, string.Empty, "ja", "Android").User;
            // The name and chips are set after the login has made the record; the lambda hands
            // back the user it changed.
            users.WithUser(user.UserID, u => { u.UserName = name; u.Chip = chip; return u; });
            return user;
        }

        private static void LogInAs(GameServer server, UserRecord user)
        {
            // a fresh app, as after a logout (earlier tests may have left one connected or offline)
            Numer0nSystem.Instance.Release();
            // The user's ID serves as both ID and password. Result blocks until the login task
            // ends, so Connect is given the LoginInfo that this login left behind.
            Assert.True(ServerLoginTests.Login(server, user.UserID, user.UserID).Result);
            Assert.True(ServerLoginTests.Connect(Numer0nSystem.Numer0nLogin.LoginInfo).Result);
        }

        [Fact]
        public void Ranking_ListsTheServersUsersByChips()
        {
            UserStore users = new UserStore();
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0, users))
            using (Player.Player player = new Player.Player())
            {
                AddUser(users, "Middle", 500);
                AddUser(users, "Top", 900);
                // Users are added in the order Middle, Top, Bottom, unlike their chip order, so a
                // list kept in insertion order would fail the row check below.
                LogInAs(server, AddUser(users, "Bottom", 100));

                Assert.True(player.Load("MainMenu"));
                player.Frames(2);
                ((RankingScript)player.Root.GetComponent("RankingScript")).Show();
                // Bottom has the fewest chips and is the last row, so the whole list is drawn once
                // it shows.
                Assert.True(player.WaitText("Bottom", MaxFrames));

                string[] names = { "Top", "Middle", "Bottom" };
                // Single fails if a name is drawn twice; a smaller y is higher on the screen.
                float[] rows = names.Select(n => Engine.Drawn.Single(d => d.Text == n).Rect.y).ToArray();
                Assert.True(rows[0] < rows[1] && rows[1] < rows[2], "rows out of order: " + string.Join(", ", rows));
                Assert.Equal(new[] { "1", "2", "3" }, Numer0nSystem.Numer0nApp.RankingInfo.Select(r => r.Rank.ToString()));
                // Top's 900 chips must appear as drawn text, not only in the app's data.
                Assert.Contains(Engine.Drawn, d => d.Text == "900");
            }
        }

        [Fact]
        public void OptionMenu_LanguageButton_SwitchesTheDrawnTextsAndKeepsTheLanguage()
        {
            LangManager.SetCurrentLanguage(NmLang.ja);
            using (Player.Player player = new Player.Player())
            {
                Assert.True(player.Load("OptionMenu"));
                player.Frames(2);
                Assert.True(player.Shows("ja/Lang/BTN_LANG"));

                Assert.True(player.Tap("BTN_LANG"));
                player.Frames(2);

                Assert.True(player.Shows("en/Lang/BTN_LANG"));
                // Textures carry the language as a path prefix, so no "ja/Lang/" texture left
                // means every language texture switched.
                Assert.False(player.Shows("ja/Lang/"));
                // Numer0nSetting saves it in its Update; LangManager reads it when the app starts again
                Assert.Equal("en", PlayerPrefs.GetString(LangManager.PLAYER_PREFS_LANG_KEY));
            }
        }

        [Fact]
        public void Logout_ReleasesTheSessionAndGoesToLogin()
        {
            UserStore users = new UserStore();
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0, users))
            using (Player.Player player = new Player.Player())
            {
                UserRecord user = AddUser(users, "Leaving", 100);
                LogInAs(server, user);
                // Kept to check that the logout replaces the app object.
                INumer0nApp connected = Numer0nSystem.Numer0nApp;

                Assert.True(player.Load("OtherMenu"));
                player.Frames(2);
                Assert.True(player.Tap("BTN_LOGOUT"));
                Assert.True(player.Tap("BTN_YES"));

                Assert.True(player.WaitScene("Login", MaxFrames));
                Assert.Null(Numer0nSystem.Instance.MsManager);
                Assert.NotSame(connected, Numer0nSystem.Numer0nApp);
                Assert.NotEqual(AppStatus.Normal, Numer0nSystem.Numer0nApp.Status);
                Assert.Equal(AutoLoginType.None, ((Numer0nSetting)player.Root.GetComponent("Numer0nSetting")).AutoLoginType);
                // The server sees the logout on a later frame, so frames are stepped until it
                // marks the user offline or MaxFrames runs out.
                for (int i = 0; i < MaxFrames && users.Find(user.UserID).Online; i++)
                {
                    player.Step();
                }
                Assert.False(users.Find(user.UserID).Online, "the server still has the user online");
            }
        }
    }
}
