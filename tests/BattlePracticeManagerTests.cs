/*
 * Tests for BattlePracticeManager, the CPU guesser, called the way the app calls it: each
 * GetNextCallValue gets the previous call, and that call's answer is folded into PrunedSet only on
 * the following turn. After each step the tests rebuild the expected candidate set by brute force.
 * They start from every distinct-digit number, filter it with the file's own Judge and item
 * helpers, and compare the result with PrunedSet in ordinal order. Other tests check call counts
 * per CPU level, the reveal, shuffle and change items, and which offence items each level
 * schedules.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Numer0n.Core.App;
using Xunit;

namespace Numer0n.Tests
{
    /// <summary>
    /// BattlePracticeManager（CPU の思考）のテスト。呼び出し方は Numer0nApp と同じ。
    /// </summary>
    public class BattlePracticeManagerTests
    {
        /// <summary>
        /// 3 桁の部屋のルームID。
        /// </summary>
        private const string Room3 = "0001";
        /// <summary>
        /// 4 桁の部屋のルームID。
        /// </summary>
        private const string Room4 = "4001";

        [Theory]
        [InlineData(Room3, 1)]
        [InlineData(Room3, 3)]
        [InlineData(Room3, 6)]
        [InlineData(Room4, 2)]
        [InlineData(Room4, 6)]
        public void AfterEachAnswer_CandidatesAreExactlyTheNumbersAgreeingWithAllAnswers(string roomID, int level)
        {
            // Room IDs starting with "4" are four-digit rooms. AllNumbers then yields 5040
            // candidates instead of 720, which the expected-set filter walks every turn, so only 6
            // games run there against 40.
            int intDigits = roomID.StartsWith("4") ? 4 : 3;
            List<string> lstAll = AllNumbers(intDigits);
            Random rnd = new Random(level * 31 + intDigits);
            int intGames = intDigits == 3 ? 40 : 6;

            for (int g = 0; g < intGames; g++)
            {
                // Each game gets its own seed, so any failing game can be replayed exactly.
                BattlePracticeManager manager = new BattlePracticeManager(1000 + g);
                manager.InitSet(roomID, true, level);
                // The CPU's own number doubles as the secret it has to find.
                string strSecret = manager.GetCPUNumber();
                Assert.True(IsDistinctNumber(strSecret, intDigits), strSecret);

                List<Tuple<string, int, int>> lstAnswers = new List<Tuple<string, int, int>>();
                // On turn 1 the last call is empty, so there is no answer yet to record or prune
                // by.
                string strLastCall = string.Empty;

                for (int turn = 1; turn <= 30; turn++)
                {
                    // The answer to strCall itself is recorded only on the next turn, matching the
                    // one-turn lag.
                    string strCall = manager.GetNextCallValue(strSecret, strLastCall, turn, true);
                    if (strLastCall.Length > 0)
                    {
                        int intEat;
                        int intBite;
                        // Judge takes the secret as the answer and the previous call as the call.
                        Judge(strSecret, strLastCall, out intEat, out intBite);
                        lstAnswers.Add(Tuple.Create(strLastCall, intEat, intBite));
                    }

                    // AllNumbers is built in ascending numeric order with zero padding, which
                    // matches ordinal string order, so it compares directly with the sorted
                    // PrunedSet.
                    List<string> lstExpected = lstAll.Where(c => lstAnswers.All(a => Agrees(c, a))).ToList();
                    // The true number must survive every pruning step.
                    Assert.Contains(strSecret, manager.PrunedSet);
                    Assert.Equal(lstExpected, manager.PrunedSet.OrderBy(c => c, StringComparer.Ordinal).ToList());
                    Assert.True(IsDistinctNumber(strCall, intDigits), strCall);

                    // A correct call ends the game; otherwise at most 30 turns are played.
                    if (strCall == strSecret)
                    {
                        break;
                    }

                    strLastCall = strCall;
                }
            }
        }

        /// <summary>
        /// Every one of the 720 three-digit secrets is played at level 6 with a fresh seed.
        /// </summary>
        [Fact]
        public void Master_FindsEveryThreeDigitNumberWithinSevenCalls()
        {
            int intSeed = 0;
            foreach (string strSecret in AllNumbers(3))
            {
                int intCalls = PlayGame(new BattlePracticeManager(intSeed++), Room3, 6, strSecret);
                Assert.True(intCalls <= 7, string.Format("{0}: {1} calls", strSecret, intCalls));
            }
        }

        [Fact]
        public void EveryLevel_FindsTheNumber_AndLowerLevelsNeedMoreCalls()
        {
            // Call limits for levels 1 to 6. For example, level 1 may take up to 16 calls and
            // level 6 at most 7.
            int[] arrMaxCalls = { 16, 13, 10, 10, 9, 7 };
            double[] arrAverage = new double[arrMaxCalls.Length];
            List<string> lstSecrets = AllNumbers(3);

            for (int level = 1; level <= arrMaxCalls.Length; level++)
            {
                int intTotal = 0;
                for (int i = 0; i < lstSecrets.Count; i++)
                {
                    int intCalls = PlayGame(new BattlePracticeManager(level * 10000 + i), Room3, level, lstSecrets[i]);
                    Assert.True(intCalls <= arrMaxCalls[level - 1], string.Format("level {0}, {1}: {2} calls", level, lstSecrets[i], intCalls));
                    intTotal += intCalls;
                }

                arrAverage[level - 1] = (double)intTotal / lstSecrets.Count;
            }

            // Averages must fall strictly from level 1 to 2 to 3, and level 3 must stay above
            // level 6. Levels 4 and 5 are held only to their caps.
            Assert.True(arrAverage[0] > arrAverage[1] && arrAverage[1] > arrAverage[2] && arrAverage[2] > arrAverage[5],
                string.Join(", ", arrAverage.Select(a => a.ToString("F2"))));

            Random rnd = new Random(4);
            for (int g = 0; g < 30; g++)
            {
                // The ten digit characters are ordered by random keys and the first four are
                // taken, so the digits are distinct and a leading 0 is possible.
                string strSecret = new string("0123456789".OrderBy(c => rnd.Next()).Take(4).ToArray());
                Assert.True(PlayGame(new BattlePracticeManager(g), Room4, 6, strSecret) <= 8, strSecret);
            }
        }

        [Fact]
        public void RevealItems_KeepTheTrueNumberAndRemoveOnlyNumbersGivingAnotherAnswer()
        {
            Random rnd = new Random(7);
            foreach (string strRoom in new[] { Room3, Room4 })
            {
                for (int g = 0; g < 20; g++)
                {
                    BattlePracticeManager manager = new BattlePracticeManager(g);
                    manager.InitSet(strRoom, true, 6);
                    string strSecret = manager.GetCPUNumber();
                    // Two calls are made, so the first call's answer is already applied and the
                    // set is narrowed before any item is tested.
                    string strCall = manager.GetNextCallValue(strSecret, string.Empty, 1, true);
                    manager.GetNextCallValue(strSecret, strCall, 2, true);

                    // ハイ＆ロー（Numer0nApp.cs:2244, 5256）
                    List<string> lstBefore = new List<string>(manager.PrunedSet);
                    // The result is assigned back because the method returns the reduced list.
                    manager.PrunedSet = manager.ApplyHighAndLow(manager.PrunedSet, strSecret);
                    AssertKeepsExactly(lstBefore, manager.PrunedSet, strSecret, c => HighAndLow(c) == HighAndLow(strSecret));

                    // スラッシュ（Numer0nApp.cs:2478, 5265）
                    lstBefore = new List<string>(manager.PrunedSet);
                    manager.PrunedSet = manager.ApplySlash(manager.PrunedSet, strSecret);
                    AssertKeepsExactly(lstBefore, manager.PrunedSet, strSecret, c => Slash(c) == Slash(strSecret));

                    // ターゲット：CPU が選んだ数字と、答えにない数字（Numer0nApp.cs:5269-5276）
                    string strAbsent = "0123456789".First(c => strSecret.IndexOf(c) < 0).ToString();
                    foreach (string strTarget in new[] { manager.GetTargetDigit(), strAbsent })
                    {
                        lstBefore = new List<string>(manager.PrunedSet);
                        // The return value is not assigned here; the check reads manager.PrunedSet
                        // afterwards.
                        manager.ApplyTarget(manager.PrunedSet, strSecret, strTarget, true);
                        AssertKeepsExactly(lstBefore, manager.PrunedSet, strSecret, c => TargetMask(c, strTarget) == TargetMask(strSecret, strTarget));
                    }

                    // ダブル（Numer0nApp.cs:5176-5177）
                    int intIndex = rnd.Next(strSecret.Length);
                    lstBefore = new List<string>(manager.PrunedSet);
                    manager.PrunedSet = manager.ApplyDouble(manager.PrunedSet, intIndex, strSecret, true);
                    AssertKeepsExactly(lstBefore, manager.PrunedSet, strSecret, c => c[intIndex] == strSecret[intIndex]);
                }
            }
        }

        [Fact]
        public void Shuffle_KeepsTheShuffledNumber_UsesOnlyDigitCountsOfEarlierCalls_AndTheCpuStillFindsIt()
        {
            List<string> lstAll = AllNumbers(3);
            for (int g = 0; g < 60; g++)
            {
                BattlePracticeManager manager = new BattlePracticeManager(g);
                // The game runs at level 4.
                manager.InitSet(Room3, true, 4);
                string strSecret = manager.GetCPUNumber();
                List<Tuple<string, int, int>> lstAnswers = new List<Tuple<string, int, int>>();
                // Three calls are made: the answers to the first two are in lstAnswers, and the
                // third call's answer is still pending.
                string strLastCall = PlayCalls(manager, strSecret, 3, lstAnswers);
                // If the secret was already found there is nothing to shuffle, and the game is
                // skipped.
                if (strLastCall == strSecret)
                {
                    continue;
                }

                // CPU のシャッフル（Numer0nApp.cs:5505-5507）は前の数字で、プレイヤーのシャッフル受信（:1796）は新しい数字で呼ぶ
                string strShuffled = manager.GetShuffledCallValue(strSecret);
                // A shuffle keeps the digits but moves every one of them, so "123" can only become
                // "231" or "312".
                Assert.Equal(SortDigits(strSecret), SortDigits(strShuffled));
                Assert.True(Enumerable.Range(0, 3).All(i => strShuffled[i] != strSecret[i]), strShuffled);
                // Even games pass the old number and odd games the new one, as the CPU-side and
                // player-side callers do. Both must leave the shuffled number in the set.
                manager.ApplyShuffle(g % 2 == 0 ? strSecret : strShuffled);
                Assert.Contains(strShuffled, manager.PrunedSet);

                // 次の番：シャッフル前の最後のコールの答えも、数字の組み合わせ（EAT＋BITE）としてだけ使われる
                int intEat;
                int intBite;
                Judge(strSecret, strLastCall, out intEat, out intBite);
                lstAnswers.Add(Tuple.Create(strLastCall, intEat, intBite));
                // The turn-4 call is judged against the shuffled number, which is now the one to
                // find.
                string strCall = manager.GetNextCallValue(strShuffled, strLastCall, 4, true);
                // For every answer, a candidate must share exactly EAT plus BITE digits with that
                // call, since digit counts survive a shuffle. Some rearrangement of the candidate
                // must also agree fully with all answers except the last, because the last was
                // given to the pre-shuffle number.
                List<string> lstExpected = lstAll.Where(c => lstAnswers.All(a => CommonDigits(c, a.Item1) == a.Item2 + a.Item3)
                                                          && Permutations(c).Any(p => lstAnswers.Take(lstAnswers.Count - 1).All(a => Agrees(p, a)))).ToList();
                Assert.Equal(lstExpected, manager.PrunedSet.OrderBy(c => c, StringComparer.Ordinal).ToList());

                // Passing a null room skips InitSet and continues this manager's game, counting
                // calls from 1 after the shuffle. The limit is 9.
                Assert.True(strCall == strShuffled || PlayGame(manager, null, 0, strShuffled, strCall) <= 9, strShuffled);
            }
        }

        [Fact]
        public void Change_KeepsTheChangedNumber_IgnoresTheCallMadeBeforeIt_AndTheCpuStillFindsIt()
        {
            Random rnd = new Random(11);
            for (int g = 0; g < 60; g++)
            {
                BattlePracticeManager manager = new BattlePracticeManager(g);
                manager.InitSet(Room3, true, 4);
                string strSecret = manager.GetCPUNumber();
                string strLastCall = PlayCalls(manager, strSecret, 3, new List<Tuple<string, int, int>>());
                if (strLastCall == strSecret)
                {
                    continue;
                }

                // Numer0nApp.UseOfflineDefenseItemChange（:5518-5553）と同じ作り方
                int intIndex = rnd.Next(strSecret.Length);
                int intOld = strSecret[intIndex] - '0';
                // The new digit is drawn from the same half as the old one (0-4 or 5-9) and must
                // be unused. For secret "127" at index 2, old 7 can become 5, 6, 8 or 9.
                int intNew = Enumerable.Range(intOld < 5 ? 0 : 5, 5).Where(d => strSecret.IndexOf((char)('0' + d)) < 0).OrderBy(d => rnd.Next()).First();
                // Replace hits only one position because the secret's digits are distinct.
                string strChanged = strSecret.Replace(intOld.ToString(), intNew.ToString());
                char[] arrMask = "00000".ToCharArray();
                // The mask is five characters wide and right-aligned, so index 0 of a three-digit
                // number sets the third character: "00100".
                arrMask[intIndex + (5 - strSecret.Length)] = '1';

                // CPU のチェンジは前の数字で（:5553）、プレイヤーのチェンジ受信は新しい数字で（:1816）呼ぶ
                manager.ApplyChange(g % 2 == 0 ? strSecret : strChanged, new string(arrMask), intOld.ToString());
                Assert.Contains(strChanged, manager.PrunedSet);
                // Every remaining candidate keeps the changed position in the old digit's half.
                Assert.All(manager.PrunedSet, c => Assert.Equal(intOld < 5, c[intIndex] < '5'));

                // チェンジ前のコールの答えは前の数字に対するものなので、次の番では絞り込みに使わない
                List<string> lstAfterChange = new List<string>(manager.PrunedSet);
                string strCall = manager.GetNextCallValue(strChanged, strLastCall, 4, true);
                // The set must be unchanged, because strLastCall was answered for the old number.
                Assert.Equal(lstAfterChange, manager.PrunedSet);

                // The game continues on the same manager after the change and must finish within
                // 10 calls.
                Assert.True(strCall == strChanged || PlayGame(manager, null, 0, strChanged, strCall) <= 10, strChanged);
            }
        }

        /// <summary>
        /// These are the expected offence item IDs per level; levels 1 and 2 schedule none.
        /// </summary>
        [Theory]
        [InlineData(1, new string[0])]
        [InlineData(2, new string[0])]
        [InlineData(3, new[] { "00120" })]
        [InlineData(4, new[] { "00120", "00130" })]
        [InlineData(5, new[] { "00110", "00170" })]
        [InlineData(6, new[] { "00110", "00130", "00170" })]
        public void OffenceItemTurns_UseOnlyTheItemsOfTheCpuTypeOnceAfterTheGivenTurn(int level, string[] expectedItems)
        {
            foreach (int intTurn in new[] { 0, 5 })
            {
                for (int seed = 0; seed < 10; seed++)
                {
                    BattlePracticeManager manager = new BattlePracticeManager(seed);
                    manager.InitSet(Room3, true, level);
                    Dictionary<int, string> dicTurns = manager.GetOffenceItemSelectionTurns(intTurn);

                    // Sorting the values makes the check independent of order, and a duplicated
                    // item would make the arrays differ.
                    Assert.Equal(expectedItems, dicTurns.Values.OrderBy(v => v, StringComparer.Ordinal).ToArray());
                    // Every scheduled turn falls within the six turns after the given one.
                    Assert.All(dicTurns.Keys, k => Assert.True(k > intTurn && k <= intTurn + 6, k.ToString()));
                }
            }
        }

        /// <summary>
        /// Numer0nApp と同じ順（前回のコールを渡して次のコールをもらう）で対戦し、当てるまでのコール数を返す。
        /// </summary>
        private static int PlayGame(BattlePracticeManager manager, string roomID, int level, string secret, string lastCall = "")
        {
            // A null room continues an existing game without resetting the manager.
            if (roomID != null)
            {
                manager.InitSet(roomID, true, level);
            }

            // If the number is not found within 50 turns, int.MaxValue is returned, which fails
            // every limit check.
            for (int turn = 1; turn <= 50; turn++)
            {
                // The turn counter restarts at 1 even when continuing a game.
                string strCall = manager.GetNextCallValue(secret, lastCall, turn, true);
                if (strCall == secret)
                {
                    return turn;
                }

                lastCall = strCall;
            }

            return int.MaxValue;
        }

        /// <summary>
        /// 決まった回数だけコールし、最後のコールを返す（その答えはまだ反映されていない。Numer0nApp と同じく次の番に反映される）。
        /// answers には反映済みのコールの答えを入れる。
        /// </summary>
        private static string PlayCalls(BattlePracticeManager manager, string secret, int calls, List<Tuple<string, int, int>> answers)
        {
            string strLastCall = string.Empty;
            for (int turn = 1; turn <= calls; turn++)
            {
                string strCall = manager.GetNextCallValue(secret, strLastCall, turn, true);
                if (strLastCall.Length > 0)
                {
                    int intEat;
                    int intBite;
                    Judge(secret, strLastCall, out intEat, out intBite);
                    answers.Add(Tuple.Create(strLastCall, intEat, intBite));
                }

                // When the secret is hit, the call is returned, so callers detect a finished game
                // by comparing it with the secret.
                if (strCall == secret)
                {
                    return strCall;
                }

                strLastCall = strCall;
            }

            return strLastCall;
        }

        /// <summary>
        /// Recursive: each character in turn is prefixed to every arrangement of the rest, giving
        /// n! strings. "123" yields 6.
        /// </summary>
        private static IEnumerable<string> Permutations(string number)
        {
            if (number.Length <= 1)
            {
                return new[] { number };
            }

            return Enumerable.Range(0, number.Length).SelectMany(i => Permutations(number.Remove(i, 1)).Select(t => number[i] + t));
        }

        private static void AssertKeepsExactly(List<string> before, List<string> after, string secret, Func<string, bool> sameAnswer)
        {
            Assert.Contains(secret, after);
            // The kept candidates must match the filtered list exactly, in the same order.
            Assert.Equal(before.Where(sameAnswer).ToList(), after);
        }

        private static bool Agrees(string candidate, Tuple<string, int, int> answer)
        {
            int intEat;
            int intBite;
            Judge(candidate, answer.Item1, out intEat, out intBite);
            return intEat == answer.Item2 && intBite == answer.Item3;
        }

        /// <summary>
        /// Numer0nLog.JadgeNumber と同じ判定。
        /// </summary>
        private static void Judge(string answer, string call, out int eat, out int bite)
        {
            eat = 0;
            bite = 0;
            for (int i = 0; i < call.Length; i++)
            {
                // Relies on the answer having distinct digits: a call digit found at its own index
                // is an EAT, and found elsewhere is a BITE. Answer "123" with call "132" gives 1
                // EAT, 2 BITE.
                int intIndex = answer.IndexOf(call[i]);
                if (intIndex == i)
                {
                    eat++;
                }
                else if (intIndex >= 0)
                {
                    bite++;
                }
            }
        }

        /// <summary>
        /// Numer0nLog.CreatePlayerHighAndLow と同じ結果。
        /// </summary>
        private static string HighAndLow(string number)
        {
            // Digits 0-4 map to '0' and 5-9 to '1', so "153" becomes "010".
            return new string(number.Select(c => c <= '4' ? '0' : '1').ToArray());
        }

        /// <summary>
        /// Numer0nLog.CreatePlayerSlash と同じ結果。
        /// </summary>
        private static int Slash(string number)
        {
            // Character codes subtract like digits, so "153" gives 5 - 1 = 4.
            return number.Max() - number.Min();
        }

        /// <summary>
        /// Numer0nCommon.GetValueDigit と同じ結果（"00000" 形式、右詰め）。
        /// </summary>
        private static string TargetMask(string number, string value)
        {
            // Left padding to five makes positions count from the right. "153" with "5" is found
            // at index 3 of "  153", so the mask is "00010".
            int intIndex = number.PadLeft(5).IndexOf(value, StringComparison.Ordinal);
            return intIndex < 0 ? "00000" : "0000".Insert(intIndex, "1");
        }

        private static int CommonDigits(string a, string b)
        {
            // Counts the digits of a that also appear anywhere in b.
            return a.Count(c => b.IndexOf(c) >= 0);
        }

        private static string SortDigits(string number)
        {
            return new string(number.OrderBy(c => c).ToArray());
        }

        private static bool IsDistinctNumber(string number, int digits)
        {
            return number != null && number.Length == digits && number.All(char.IsDigit) && number.Distinct().Count() == digits;
        }

        private static List<string> AllNumbers(int digits)
        {
            List<string> lstResult = new List<string>();
            int intMax = (int)Math.Pow(10, digits);
            for (int i = 0; i < intMax; i++)
            {
                // The D format zero-pads, so 12 with 3 digits becomes "012". Only numbers with all
                // digits distinct are kept.
                string strNumber = i.ToString("D" + digits);
                if (strNumber.Distinct().Count() == digits)
                {
                    lstResult.Add(strNumber);
                }
            }

            return lstResult;
        }
    }
}
