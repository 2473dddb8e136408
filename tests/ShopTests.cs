/*
 * Runs the shop scenes through Player taps and frame steps against a local GameServer, checking
 * gold, items and stamp packs both in the client's PlayerInfo and in the server's user records.
 * Each test starts a server, then logs a new user in and connects through ServerLoginTests'
 * helpers before it taps anything. BasketOneItem, FetchStampLibrary and BuyStampPack are shared
 * steps that later tests combine, for example a basket item and a stamp pack in one visit. Server
 * state is read or changed through UserStore.WithUser, client state through the Numer0nSystem
 * singletons; because these are shared, the class runs in the GameServer collection.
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
    /// The shop (ShopScript2 and the windows on its object) run by the player against the stand-in server,
    /// for a user logged in and connected through Numer0nLogin / Numer0nApp.
    /// </summary>
    [Collection("GameServer")]
    public class ShopTests
    {
        /// <summary>
        /// Frame budget for each wait; a screen that never shows what is awaited fails the test
        /// once it runs out.
        /// </summary>
        private const int MaxFrames = 600;

        public ShopTests()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("NUMER0N_DATA")))
            {
                // Only set when unset, so a path chosen from outside wins; the process ID keeps
                // separate test processes from sharing one data folder.
                Environment.SetEnvironmentVariable("NUMER0N_DATA", Path.Combine(Path.GetTempPath(), "numer0n-tests-" + Environment.ProcessId));
            }
            Environment.SetEnvironmentVariable("NUMER0N_HOST", GameServer.Host);
        }

        /// <summary>A new user, logged in and connected; its user ID.</summary>
        private static string LogIn(GameServer server)
        {
            // An empty account and password make the server create a new user.
            Assert.True(ServerLoginTests.Login(server, string.Empty, string.Empty).Result);
            Assert.True(ServerLoginTests.Connect(Numer0nSystem.Numer0nLogin.LoginInfo).Result);
            return Numer0nSystem.Numer0nApp.PlayerInfo.UserID;
        }

        /// <summary>Opens the shop, picks the battle items and puts the last one the user can pay for in the basket.</summary>
        private static void BasketOneItem(Player.Player player)
        {
            // A shop already open, as after the hub's shop button, is kept instead of loaded
            // again.
            if (player.Scene != "Shop")
            {
                Assert.True(player.Load("Shop"));
            }
            player.Frames(3);
            // The item list needs frames to appear; the buy and confirm windows open after one
            // frame each.
            Assert.True(player.Tap("Shop_ItemButton"));
            player.Frames(30);
            Assert.True(player.Tap("Shop_Buy"));
            player.Frames(1);
            Assert.True(player.Tap("Shop_ConfirmBuyButton"));
            player.Frames(1);
            // Back to the shop's index; the next Back sends the basket (1084) and leaves.
            Assert.True(player.Tap("Common_Back"));
            player.Frames(30);
        }

        /// <summary>The hub fetches the stamp library and the packs' files, as before the shop; the library's pack 3.</summary>
        private static StampInfo FetchStampLibrary(Player.Player player, string locale)
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            // Cleared so the wait below needs a library fetched by this main menu, not one left
            // from an earlier test.
            app.StampInfo = null;
            Assert.True(player.Load("MainMenu"));
            // True only when every stamp of every pack has its file in the cache for this locale;
            // an empty library counts as unpacked once StampInfo is set.
            Func<bool> unpacked = () => app.StampInfo != null && app.StampInfo.All(p => p.Stamp.All(s => StampCacheManager.isStampFileExists(s.StampID, s.StampVersion, locale)));
            for (int i = 0; i < MaxFrames && !unpacked(); i++)
            {
                player.Step();
            }
            // Checked after the loop so that running out of frames fails here.
            Assert.True(unpacked());
            // First throws if the library has no pack 3.
            return app.StampInfo.First(p => p.PkgID == 3);
        }

        /// <summary>From the shop's index, buys the pack and waits until the app holds it.</summary>
        private static void BuyStampPack(Player.Player player, StampInfo pack, string locale)
        {
            INumer0nApp app = Numer0nSystem.Numer0nApp;
            Assert.True(player.Tap("Shop_StampTitle"));
            player.Frames(30);
            // The pack is tapped by its pack file path for this locale.
            Assert.True(player.Tap(StampCacheManager.getPackFilePath(pack.PkgID, pack.PkgVersion, locale)));
            player.Frames(30);
            Assert.True(player.Tap("Shop_Buy"));
            player.Frames(1);
            Assert.True(player.Tap("Shop_ConfirmBuyButton"));
            // Ends when the pack is in the user's list or the frames run out; the caller asserts
            // which.
            for (int i = 0; i < MaxFrames && !app.PlayerInfo.StampPkgIDList.Contains(pack.PkgID); i++)
            {
                player.Step();
            }
        }

        [Fact]
        public void BuyItem_BasketSentOnBack_ServerAndClientApplyIt()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                string userID = LogIn(server);
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                int gold = app.PlayerInfo.Gold;
                // Counted over the seven kinds before buying, to compare with one more afterwards.
                int items = ItemCount(app.PlayerInfo.Item);

                BasketOneItem(player);
                // The second Back after BasketOneItem sends the basket and leaves the shop.
                Assert.True(player.Tap("Common_Back"));
                // Either the main menu loaded or the shop asked for it within the frames.
                Assert.True(player.WaitScene("MainMenu", MaxFrames) || player.RequestedScene == "MainMenu");

                Assert.True(app.PlayerInfo.Gold < gold);
                Assert.Equal(items + 1, ItemCount(app.PlayerInfo.Item));
                // WithUser needs a return value; the 0 is not used.
                server.Users.WithUser(userID, user =>
                {
                    Assert.Equal(app.PlayerInfo.Gold, user.Gold);
                    Assert.Equal(items + 1, user.Items.Values.Sum());
                    return 0;
                });
            }
        }

        [Fact]
        public void BuyItem_GoldSpentElsewhere_ServerRefusesAndShopShowsTheError()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                string userID = LogIn(server);
                BasketOneItem(player);
                // The server's gold is zeroed after the basket is filled but before it is sent, so
                // the server refuses the purchase; the item total is taken at the same moment.
                int items = server.Users.WithUser(userID, user => { user.Gold = 0; return user.Items.Values.Sum(); });

                Assert.True(player.Tap("Common_Back"));

                // 1084 CF "NG": the shop shows 0008 (purchase not complete); nothing changes on the server.
                Assert.True(player.WaitText(LangManager.GetUseWording(LangMsg.Message0008), MaxFrames));
                // The refused basket added no items on the server.
                Assert.Equal(items, server.Users.WithUser(userID, user => user.Items.Values.Sum()));
            }
        }

        [Fact]
        public void BuyGold_EndsUnpaid()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                LogIn(server);
                int gold = Numer0nSystem.Numer0nApp.PlayerInfo.Gold;
                Assert.True(player.Load("Shop"));
                player.Frames(3);
                Assert.True(player.Tap("Shop_GoldButton"));
                player.Frames(1);
                Assert.True(player.Tap("Gold"));

                Assert.True(player.WaitText(LangManager.GetUseWording(LangMsg.Message0008), MaxFrames));
                // The gold window is shut again after the error.
                Assert.False(((BuyGoldScript)player.Root.GetComponent("BuyGoldScript")).IsEnable);
                // The unpaid gold purchase left the client's gold as it was.
                Assert.Equal(gold, Numer0nSystem.Numer0nApp.PlayerInfo.Gold);
            }
        }

        [Fact]
        public void StampPack_LibraryFetchedAndUnpacked_BoughtInTheShop_ShowsInTheBattleStampList()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                string userID = LogIn(server);
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                string locale = LangManager.GetCurrentLanguage().ToString();
                string cache = Path.Combine(Application.persistentDataPath, locale);
                if (Directory.Exists(cache))
                {
                    // Deleting the locale's cache forces the stamp files to be fetched and
                    // unpacked again instead of found from an earlier run.
                    Directory.Delete(cache, true);
                }

                StampInfo pack = FetchStampLibrary(player, locale);
                Assert.True(player.Load("Shop"));
                player.Frames(3);
                BuyStampPack(player, pack, locale);

                // The pack is held on both sides: in the client's PlayerInfo and in the server's
                // user record.
                Assert.Contains(3, app.PlayerInfo.StampPkgIDList);
                Assert.Contains(3, server.Users.WithUser(userID, user => user.StampPkgIDs));

                // In a later scene (the shop's StampCacheManager, which showed the pack's stamps, gone) the
                // battle's stamp list holds the pack's stamps on its first page, drawn from the unpacked files.
                Assert.True(player.Tap("Common_Back"));
                player.Frames(30);
                Assert.True(player.Tap("Common_Back"));
                Assert.True(player.WaitScene("MainMenu", MaxFrames));
                // The battle's stamp popup is built by hand on a new object while the main menu is
                // shown; its helper components are added first.
                GameObject battle = new GameObject("BattleStamps");
                battle.AddComponent<SwipeControl>();
                battle.AddComponent<StampCacheManager>();
                BattleSelectStampPopup popup = battle.AddComponent<BattleSelectStampPopup>();
                // One frame lets the new components start before Show is called.
                player.Frames(1);
                popup.Show(app.StampInfo);
                player.Frames(10);
                // The first stamp of the pack is drawn from its file path.
                Assert.True(player.Shows(StampCacheManager.getStampFilePath(pack.Stamp[0].StampID, pack.Stamp[0].StampVersion, locale)));
            }
        }

        [Fact]
        public void StampPack_BoughtWithAnItemInTheBasket_ShopGoldKeepsTheBasketsPrice()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                string userID = LogIn(server);
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                // The chained assignment sets the server's gold to 1000 and gives the same value
                // to the client, so both start equal.
                app.PlayerInfo.Gold = server.Users.WithUser(userID, user => user.Gold = 1000);
                string locale = LangManager.GetCurrentLanguage().ToString();
                StampInfo pack = FetchStampLibrary(player, locale);
                // the hub's popups closed, then its shop button
                while (player.WaitText("OkButton", 30))
                {
                    Assert.True(player.Tap("OkButton"));
                }
                Assert.True(player.Tap("main/btn_shop"));
                Assert.True(player.WaitScene("Shop", MaxFrames));

                // The shop is already open from the hub button, so BasketOneItem does not load it
                // again.
                BasketOneItem(player);
                BuyStampPack(player, pack, locale);
                player.Frames(2);
                // The texts drawn right after the pack purchase, before the basket is sent on
                // leaving.
                string[] shown = Engine.Drawn.Select(d => d.Text).ToArray();

                // The basket, sent on leaving, is paid from the gold left after the pack: the shop showed that gold.
                Assert.True(player.Tap("Common_Back"));
                player.Frames(30);
                Assert.True(player.Tap("Common_Back"));
                Assert.True(player.WaitScene("MainMenu", MaxFrames) || player.RequestedScene == "MainMenu");
                // Client and server agree on the gold after both purchases.
                Assert.Equal(app.PlayerInfo.Gold, server.Users.WithUser(userID, user => user.Gold));
                Assert.Contains(app.PlayerInfo.Gold.ToString(), shown);
                // the hub's fade-in ends, so that the next test starts with SceneChanger's static fade at rest
                player.Frames(30);
            }
        }

        [Fact]
        public void PresentStamp_ToARegisteredFriend_FriendGetsThePack()
        {
            using (GameServer server = GameServer.Start(GameServer.DefaultLoginPort, 0))
            using (Player.Player player = new Player.Player())
            {
                // The friend is created straight in the server's store and never logs in through
                // the client.
                string friendID = server.Users.Login(string.Empty, string.Empty, "ja", "android").User.UserID;
                string userID = LogIn(server);
                INumer0nApp app = Numer0nSystem.Numer0nApp;
                Assert.True(app.RegistFriend(friendID));
                int gold = app.PlayerInfo.Gold;

                Assert.True(player.Load("Shop"));
                player.Frames(3);
                // The shop's button opens the present window; then the friend's row has its own button.
                Assert.True(player.Tap("PresentStamp"));
                Assert.True(player.WaitText(server.Users.Find(friendID).UserName, MaxFrames));
                // This second tap hits the button on the friend's row in the present window.
                Assert.True(player.Tap("PresentStamp"));
                // Steps until the client's gold changes, the sign that the present was paid for.
                for (int i = 0; i < MaxFrames && app.PlayerInfo.Gold == gold; i++)
                {
                    player.Step();
                }

                // The friend's record on the server holds pack 12.
                Assert.Contains(12, server.Users.WithUser(friendID, user => user.StampPkgIDs));
                Assert.Equal(app.PlayerInfo.Gold, server.Users.WithUser(userID, user => user.Gold));
                Assert.True(app.PlayerInfo.Gold < gold);
            }
        }

        /// <summary>
        /// Sum of the seven item kinds, compared with the sum of the server's item counts.
        /// </summary>
        private static int ItemCount(PlayerItem item)
        {
            return item.HighAndLow + item.Double + item.Target + item.Time + item.Shuffle + item.Change + item.Slash;
        }
    }
}
