using System;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.App;
using UnityEngine;
using Xunit;
using CpuBattle = Numer0n.Tests.BattleSceneTests.CpuBattle;

namespace Numer0n.Tests
{
    /// <summary>
    /// Battle items used by the player in a CPU practice battle run by the player (BattleScript and Numer0nApp's offline engine),
    /// each revealed value checked against the CPU's number.
    /// </summary>
    [Collection("GameServer")]
    public class ItemTests
    {
        static void Start(CpuBattle battle, string level, string number, params string[] items)
        {
            // The digit count picks the button, so "123" taps CPU_DESC_TEXT_3_DIGIT.
            battle.Tap("CPU_DESC_TEXT_" + number.Length + "_DIGIT");
            battle.Tap(level);
            Assert.True(battle.Player.WaitScene("Battle", 6000));
            // Items are chosen before BUTTON_OK and the number is entered after it.
            foreach (string item in items) battle.Tap(item);
            battle.Tap("BUTTON_OK");
            foreach (char digit in number) battle.Tap("BattleSetNumber_" + digit);
            battle.Tap("I056");
        }

        static void UseItem(CpuBattle battle, string item)
        {
            battle.Tap("I997");
            battle.Tap(item);
            battle.Tap("OK");
            Assert.True(battle.Wait(() => battle.Find("BattleSetNumber_Disable") == null));
        }

        static void Call(CpuBattle battle, string number)
        {
            foreach (char digit in number) battle.Tap("BattleSetNumber_" + digit);
            battle.Tap("BattleSetNumber_Enter");
        }

        /// <summary>Calls the CPU's digits rotated (never its number) and waits for the pad to lock.</summary>
        static void CallWrong(CpuBattle battle)
        {
            Call(battle, Wrong(battle.App.GameInfo.OpponentNumber));
            Assert.True(battle.Wait(() => battle.Find("BattleSetNumber_Disable") == null));
        }

        /// <summary>Calls a wrong number in each offence until a defence item window offers the item (the CPU may start either way);
        /// false when the CPU calls the player's number first (see Offence).</summary>
        static bool UntilDefenceWindowOffers(CpuBattle battle, string item)
        {
            while (true)
            {
                // Any of the three ends the wait. Without I174 here, a battle the CPU ends first
                // would hang until the timeout.
                Assert.True(battle.Wait(() => battle.Find(item) != null || battle.Find("BattleSetNumber_Disable") != null || battle.Find("I174") != null), "no defence window:\n" + battle.Player.Screen());
                if (battle.Find(item) != null)
                {
                    return true;
                }
                if (!Offence(battle))
                {
                    return false;
                }
                CallWrong(battle);
            }
        }

        /// <summary>Waits for the player's offence. The CPU draws its calls at random and may call the player's number first:
        /// then the battle ends from the result window (GiveUp) and false comes back.</summary>
        static bool Offence(CpuBattle battle)
        {
            // False means a result came instead of an offence.
            if (battle.WaitOffenceOrResult())
            {
                return true;
            }
            GiveUp(battle);
            return false;
        }

        /// <summary>Gives up in the offence and leaves the result window, so that the app is out of the game for the next test;
        /// when the CPU has called the player's number (YOU LOSE), leaves that result.</summary>
        static void GiveUp(CpuBattle battle)
        {
            // the give-up button shows in an offence until an item or a call is made: else a call first
            if (battle.WaitOffenceOrResult())
            {
                // A few frames first, so that the give-up button, if due, is drawn before it is
                // looked for.
                battle.Player.Frames(3);
                if (battle.Find("I043") == null)
                {
                    CallWrong(battle);
                }
            }
            // The call just made ends the turn, so the offence is waited for again. The CPU's turn
            // may end the battle instead.
            if (battle.WaitOffenceOrResult())
            {
                battle.Tap("I043");
                battle.Tap("I006");
                Assert.True(battle.Wait(() => battle.Find("I176") != null));
            }
            // Both paths reach the same place: after giving up, or when the battle ended before an
            // offence.
            Assert.NotNull(battle.Find("I174"));
            battle.Tap("I006");
            Assert.True(battle.Wait(() => battle.Player.RequestedScene == "MainMenu"));
        }

        /// <summary>The EAT - BITE answers in the player's log, top to bottom.</summary>
        static string[] Answers()
        {
            // x > 320 keeps the player's column, and only texts holding " - " are answers.
            return Engine.Drawn.Where(d => d.Rect.x > 320 && d.Text != null && d.Text.Contains(" - ")).OrderBy(d => d.Rect.y).Select(d => d.Text.Trim()).ToArray();
        }

        /// <summary>
        /// This rotates left by one, so "123" becomes "231". With distinct digits the result always
        /// differs from the input.
        /// </summary>
        static string Wrong(string answer) { return answer.Substring(1) + answer[0]; }

        /// <summary>Taps a card on the battle table where the main camera shows it.</summary>
        static void TapCard(CpuBattle battle, Card_Object card)
        {
            Vector3 p = Effects.CameraEffects.mainCamera.WorldToScreenPoint(card.transform.position);
            battle.Player.Tap(p.x, UnityEngine.Screen.height - p.y);
        }

        /// <summary>The log lines of the player's column (right-hand), or the opponent's, at the height of the log entry that shows the texture.</summary>
        static string[] LogRow(string texture, bool player = true)
        {
            // Last picks the newest log entry with this texture. It throws when none is drawn.
            DrawnControl row = Engine.Drawn.Last(d => d.Texture == texture && d.Rect.x > 320 == player);
            // The > binds tighter than ==, so this is (x > 320) == player. A line belongs to the
            // row when its y falls within the entry's height and it stands to the entry's right.
            return Engine.Drawn.Where(d => d.Rect.x > row.Rect.x && d.Rect.x > 320 == player && d.Rect.y >= row.Rect.y && d.Rect.y < row.Rect.y + row.Rect.height && d.Texture != null && d.Texture.StartsWith("record/"))
                .OrderBy(d => d.Rect.x).Select(d => d.Texture).ToArray();
        }

        [Fact]
        public void HighAndLowThenSlash_TheLogShowsEachDigitsHalfThenTheSpread()
        {
            using (CpuBattle battle = new CpuBattle())
            {
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_HIGHLOW_BUTTON", "USEITEM_SLASH_BUTTON");
                if (!Offence(battle))
                {
                    // The CPU won first and Offence has already left the result, so the test ends
                    // with nothing more to check.
                    return;
                }
                string cpu = battle.App.GameInfo.OpponentNumber;

                UseItem(battle, "ItemBattleHighLow");
                Assert.True(battle.WaitOffenceOrResult());
                // Digits below 5 are low and the rest high. For "407" the row reads low, low,
                // high.
                Assert.Equal(cpu.Select(d => d < '5' ? "record/icon_low" : "record/icon_high"), LogRow("record/highlow"));

                Call(battle, Wrong(cpu));
                if (!Offence(battle))
                {
                    return;
                }
                UseItem(battle, "ItemSlash");
                // the Slash number card, then the log line
                int spread = cpu.Max() - cpu.Min();
                Assert.True(battle.Wait(() => GameObject.Find("Slash Number Card") != null && GameObject.Find("Slash Number Card").renderer.enabled));
                Assert.Equal("item/production/card/large/l_card" + spread, GameObject.Find("Slash Number Card").GetComponent<GUILabelScript>().texture.name);
                Assert.True(battle.WaitOffenceOrResult());
                Assert.Equal(new[] { "record/card_" + spread }, LogRow("record/slash_and_slash"));
                GiveUp(battle);
            }
        }

        [Fact]
        public void Target_ADigitTappedOnTheDial_TheLogShowsWhereItStands()
        {
            using (CpuBattle battle = new CpuBattle())
            {
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_TARGET_BUTTON");
                if (!Offence(battle))
                {
                    return;
                }
                string cpu = battle.App.GameInfo.OpponentNumber;
                UseItem(battle, "ItemTarget");
                // the dial turns in, then waits for a card to be tapped
                Target_Attack_SelectTargetNumber select = global::Effect.Target.Attack.SelectTargetNumber;
                Assert.True(battle.Wait(() => select.isRunning));
                Target_Common_TargetNumbers dial = select.targetNumbers;
                // cpu[1] - '0' gives the middle digit as an int. First throws when the dial holds
                // no card for it.
                Card_Object card = Enumerable.Range(0, dial.transform.childCount).Select(i => dial.transform.GetChild(i).GetComponent<Card_Object>()).First(c => c != null && c.number == cpu[1] - '0');
                TapCard(battle, card);
                // the log row: the digit's card where it stands in the CPU's number, blank cards elsewhere
                Assert.True(battle.WaitOffenceOrResult());
                // With distinct digits, only the middle place shows its card.
                Assert.Equal(cpu.Select(d => d == cpu[1] ? "record/card_" + cpu[1] : "record/card"), LogRow("record/slash"));
                GiveUp(battle);
            }
        }

        [Fact]
        public void Double_TheCpuOpensOneOfThePlayersDigits_ThenTwoCallsAreAnswered()
        {
            using (CpuBattle battle = new CpuBattle())
            {
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_DOUBLE_BUTTON");
                if (!Offence(battle))
                {
                    return;
                }
                string cpu = battle.App.GameInfo.OpponentNumber;
                UseItem(battle, "ItemDouble");
                // the CPU opens one of the player's digits: the opponent's log row shows it where it stands
                Assert.True(battle.WaitOffenceOrResult());
                string open = battle.App.GameInfo.OpponentLog.Last(l => l.LogType == Numer0nLogType.Double).DoubleInfo.OpenDigit;
                string mine = battle.App.GameInfo.PlayerNumber;
                // The open mask may be longer than the player's number. Its last mine.Length
                // characters line up with the digits, so with "123" and the mask "0010" the middle
                // card shows.
                Assert.Equal(mine.Select((d, j) => open[open.Length - mine.Length + j] == '1' ? "record/card_" + d : "record/card"), LogRow("record/double", false));
                Assert.Single(open.Where(c => c == '1'));

                // two calls in the one turn, each answered
                string call1 = Wrong(cpu), call2 = Wrong(call1);
                Call(battle, call1);
                Assert.True(battle.WaitOffenceOrResult());
                Call(battle, call2);
                Assert.True(battle.Wait(() => Answers().Length == 2));
                Assert.Equal(new[] { BattleSceneTests.EatBite(cpu, call1), BattleSceneTests.EatBite(cpu, call2) }, Answers());
                GiveUp(battle);
            }
        }

        /// <summary>The CPU's calls in its log (left-hand column) with their EAT - BITE, top to bottom.</summary>
        static string[] CpuCalls()
        {
            return Engine.Drawn.Where(d => d.Rect.x < 320 && d.Text != null && d.Text.Contains(" - "))
                .OrderBy(d => d.Rect.y)
                .Select(a => Engine.Drawn.First(d => d.Rect.x < a.Rect.x && d.Rect.y == a.Rect.y && d.Text != null && d.Text.Length > 0 && char.IsDigit(d.Text[0])).Text.Replace(" ", "") + " " + a.Text.Trim())
                .ToArray();
        }

        [Fact]
        public void Shuffle_TheTappedOrderIsTheNewNumber_AndTheCpusCallsAreAnsweredByIt()
        {
            using (CpuBattle battle = new CpuBattle(0, "5000"))
            {
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_SHUFFLE_BUTTON");
                if (!UntilDefenceWindowOffers(battle, "ItemShuffle"))
                {
                    return;
                }

                // in the defence, Shuffle from the item window, then the player's cards tapped in the new order
                battle.Tap("ItemShuffle");
                battle.Tap("OK");
                Assert.True(battle.Wait(() => global::Effect.Shuffle.Defence.ShuffleCards.isRunning));
                foreach (char digit in "312")
                {
                    // Tapping 3, 1, 2 in turn sets the new order.
                    TapCard(battle, Effects.CardEffects.myCards.First(c => c.number == digit - '0'));
                }
                // the next offence, or the result when the CPU's call of this turn is the new number
                battle.WaitOffenceOrResult();
                // the cards on the table and the number sent agree
                Assert.Equal("312", string.Concat(Effects.CardEffects.myCards.Select(c => c.number)));
                Assert.Equal("312", battle.App.GameInfo.PlayerNumber);
                // the CPU's call of this turn (the last one; an earlier one predates the shuffle) is answered by the new number
                string last = CpuCalls().Last();
                // The 3 and 4 split holds because this battle is three digits long.
                Assert.Equal(BattleSceneTests.EatBite("312", last.Substring(0, 3)), last.Substring(4));
                GiveUp(battle);
            }
        }

        [Fact]
        public void Change_ADigitSwappedForAnUnusedOneOfItsHalf_AndTheCpusCallsAreAnsweredByTheNewNumber()
        {
            using (CpuBattle battle = new CpuBattle(0, "5000"))
            {
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_CHANGE_BUTTON");
                if (!UntilDefenceWindowOffers(battle, "ItemLevelShift"))
                {
                    return;
                }

                // in the defence, Change from the item window: the player's 2 tapped, then the 4 from the unused low digits laid out
                battle.Tap("ItemLevelShift");
                battle.Tap("OK");
                Assert.True(battle.Wait(() => global::Effect.Change.Defence.SelectChangeCard.isRunning));
                TapCard(battle, Effects.CardEffects.myCards.First(c => c.number == 2));
                Transform offered = Effects.CardEffects.viewCardPosition;
                Func<Card_Object[]> choices = () => Enumerable.Range(0, offered.childCount).Select(i => offered.GetChild(i).GetComponent<Card_Object>()).Where(c => c != null).ToArray();
                Assert.True(battle.Wait(() => choices().Length > 0 && choices().All(c => !c.move.isRunning)));
                // The old 2 is low. With 1 and 3 still held, the unused low digits are 0 and 4.
                Assert.Equal(new[] { 0, 4 }, choices().Select(c => c.number).OrderBy(n => n));
                battle.Player.Frames(6);   // the choice loop starts a few frames after the cards stop
                TapCard(battle, choices().First(c => c.number == 4));

                // the next offence, or the result when the CPU's call of this turn is the new number
                battle.WaitOffenceOrResult();
                // The 4 takes the 2's place, so "123" becomes "143".
                Assert.Equal("143", battle.App.GameInfo.PlayerNumber);
                // the player's change in the opponent's column: the changed place marked low, as the old 2 was
                Assert.Equal(new[] { "record/card", "record/icon_low", "record/card" }, LogRow("record/change", false));
                // the CPU's call of this turn is answered by the new number
                string last = CpuCalls().Last();
                Assert.Equal(BattleSceneTests.EatBite("143", last.Substring(0, 3)), last.Substring(4));
                GiveUp(battle);
            }
        }

        [Fact]
        public void ChangeLeftToTimeOut_ThenTheCpusShuffle_ThePlayersNextTurnComes()
        {
            using (CpuBattle battle = new CpuBattle(0, "5000"))
            {
                // the beginner CPU holds a Shuffle and uses it once a call of the player's comes close (0 EAT 3 BITE)
                Start(battle, "SE_CPU_LEVEL_0", "123", "USEITEM_CHANGE_BUTTON");
                if (!Offence(battle))
                {
                    return;
                }
                string cpu = battle.App.GameInfo.OpponentNumber;
                CallWrong(battle);
                if (!UntilDefenceWindowOffers(battle, "ItemLevelShift"))
                {
                    return;
                }
                battle.Tap("ItemLevelShift");
                battle.Tap("OK");
                // no card chosen: the choice times out, the CPU calls, then shuffles; from its call's "Your turn" until the pad shows locked,
                // a frame only every 1.5 s (as on a busy phone), while the battle's messages come on their own thread
                Assert.True(battle.Wait(() => battle.Player.Shows("Your turn") || battle.Find("I174") != null));
                // The loop steps one frame every 1.5 s. It ends when the pad locks or I174 shows.
                while (battle.Find("BattleSetNumber_Lock") == null && battle.Find("I174") == null)
                {
                    System.Threading.Thread.Sleep(1500);
                    battle.Player.Step();
                }
                if (!Offence(battle))
                {
                    return;
                }
                // The CPU's Shuffle has changed its number.
                Assert.NotEqual(cpu, battle.App.GameInfo.OpponentNumber);
                GiveUp(battle);
            }
        }

        [Fact]
        public void TheCpusHighAndLowAndSlash_ReachTheScreenWithThePlayersNumber()
        {
            // the top CPU (level 6, open from user level 25) uses High&Low, then Slash, in its first offences (4 digits, so that it can't win by then)
            using (CpuBattle battle = new CpuBattle(25))
            {
                Start(battle, "SE_CPU_LEVEL_5", "1942");
                // wrong calls until the CPU's Slash row shows in its column (left-hand), its High&Low row above it;
                // or until the CPU calls the player's number first: then the rows of the items it used by then
                Func<bool> slashRow = () => Engine.Drawn.Any(d => d.Texture == "record/slash_and_slash_enemy");
                while (true)
                {
                    Assert.True(battle.Wait(() => slashRow() || battle.Find("BattleSetNumber_Disable") != null || battle.Find("I174") != null), "no CPU slash:\n" + battle.Player.Screen());
                    // The || short-circuits, so the result is checked only when no slash row is
                    // shown yet. A result ends the loop.
                    if (slashRow() || !battle.WaitOffenceOrResult())
                    {
                        break;
                    }
                    CallWrong(battle);
                }
                // The High&Low row can show without the Slash row when the battle ended between
                // them.
                if (slashRow() || Engine.Drawn.Any(d => d.Texture == "record/highlow_enemy_lv4"))
                {
                    // From the player's "1942": 1, 4 and 2 are below 5 (low) and 9 is high.
                    Assert.Equal(new[] { "record/icon_low", "record/icon_high", "record/icon_low", "record/icon_low" }, LogRow("record/highlow_enemy_lv4", false));
                }
                if (slashRow())
                {
                    // The spread of "1942" is 9 - 1 = 8.
                    Assert.Equal(new[] { "record/card_8" }, LogRow("record/slash_and_slash_enemy", false));
                }
                // the CPU may win in the turn of its Slash
                GiveUp(battle);
            }
        }
    }
}
