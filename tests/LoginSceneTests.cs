using System;
using System.IO;
using Numer0n.Player;
using Numer0n.Stubs;
using UnityEngine;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// The Login scene (LoginScript and the components on its object) run by the player, as a user taps it.
    /// It shares the client's singletons and the login port with the server tests: same collection.
    /// </summary>
    [Collection("GameServer")]
    public class LoginSceneTests
    {
        private const int MaxFrames = 3000;

        public LoginSceneTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                // The path is per process, so separate test runs never share saved data. A
                // directory that is already set is kept.
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
            // The client connects to the host the test server listens on.
            Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
            // A new install: no cached Numer0n ID.
            PlayerPrefs.SetString("Numer0nID", string.Empty);
            PlayerPrefs.SetString("Numer0nPassword", string.Empty);
        }

        [Fact]
        public void NewUser_NumerOnLogin_CreatesUserConnectsAndChangesScene()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                Assert.True(player.Load("Login"));
                player.Frames(3);
                Assert.True(player.Tap("ScLoginNumer0n"));

                // This steps until a scene is requested or MaxFrames pass. The assert below fails
                // when none was requested.
                for (int i = 0; i < MaxFrames && player.RequestedScene == null; i++)
                {
                    player.Step();
                }

                // LoginScript picks the scene for a new user: MainMenu when the quest check says done, else Quest / QuestLevel.
                Assert.Contains(player.RequestedScene, new[] { "MainMenu", "Quest", "QuestLevel" });
                Assert.NotEqual(string.Empty, PlayerPrefs.GetString("Numer0nID"));
            }
        }

        [Fact]
        public void UnknownAccount_IsRefused_AndTheMessageBoxSaysSo()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                // a cached ID the server does not know: LoginScript logs in with it and shows the refusal (0003) as its text
                PlayerPrefs.SetString("Numer0nID", "nobody");
                PlayerPrefs.SetString("Numer0nPassword", "nobody");
                Assert.True(player.Load("Login"));
                player.Frames(3);
                Assert.True(player.Tap("ScLoginNumer0n"));

                Assert.True(player.WaitText(LangManager.GetUseWording(LangMsg.Message0003), MaxFrames));
                // The message box shows the worded message, not the bare code.
                Assert.False(player.Shows("0003"));
                Assert.Null(Numer0n.Core.Numer0nSystem.Numer0nLogin.LoginInfo);
                // A refused login creates no user on the server.
                Assert.Equal(0, server.Users.Count);
            }
        }

        [Fact]
        public void FacebookLogin_FailsWithTheCommunicationErrorMessage()
        {
            using (Player.Player player = new Player.Player())
            {
                player.Load("Login");
                player.Frames(3);
                Assert.True(player.Tap("ScLoginFacebook"));

                // The sign-in service answers on a later frame; LoginScript then shows error 0001 (communication error).
                Assert.True(player.WaitText("OkButton", 30));
                // A MessageBoxNum of 1 is the box for error 0001.
                Assert.Equal(1, ((MessageBox)player.Root.GetComponent("MessageBox")).MessageBoxNum);
                Assert.Null(player.RequestedScene);
            }
        }

        [Fact]
        public void UserStatusChange_BlankName_IsRefusedWithItsError()
        {
            using (Player.Player player = new Player.Player())
            {
                player.Load("Login");
                player.Frames(3);
                UserStatusChange dialog = (UserStatusChange)player.Root.GetComponent("UserStatusChange");
                dialog.Show();
                player.Frames(1);

                // Only spaces are typed, so whitespace alone must count as a blank name.
                player.Type("   ");
                Assert.True(player.Tap("OkButton"));

                Assert.True(player.WaitText(LangManager.GetUseWording(LangMsg.Message0002), 10));
                // The dialog stays open after the refusal.
                Assert.True(dialog.IsEnable);
            }
        }
    }
}
