/*
 * Keeps a list of every repeat-free digit string that could still be the opponent's number, and
 * picks the next call from that list. GetNextCallValue judges the last call against the defender's
 * real number, filters the list with that EAT/BITE, rebuilds the list if the real number has
 * dropped out, and then picks a call according to the level. The Apply methods narrow the list
 * (high & low, slash, target, double) or widen it (shuffle, change). ApplyShuffle and ApplyChange
 * mark the latest calls as stale, so that the next filter trusts their answers only partly or not
 * at all. Candidates, called numbers, stale calls and the last-call owner are changed under
 * syncRoot. Until InitSet runs, the constructor's 3-digit, level-1, CPU-side state is used.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Numer0n.Core.App
{
    /// <summary>
    /// 練習（CPU）対戦の思考処理。
    /// 相手の数字の候補（PrunedSet）を EAT/BITE とアイテムの結果で絞り込み、次のコールを決める。
    /// Numer0nApp は CPU 側の推理（practiceManager）とプレイヤー側の推理（practicePlayerManager）に 1 つずつ持つ。
    /// </summary>
    public class BattlePracticeManager
    {
        /// <summary>
        /// 3 桁の部屋の桁数。
        /// </summary>
        private const int DefaultDigitCount = 3;
        /// <summary>
        /// 4 桁の部屋の桁数（ルームIDが "4" で始まる部屋）。
        /// </summary>
        private const int FourDigitCount = 4;
        /// <summary>
        /// CPUレベルの最小値（BEGINNER）。
        /// </summary>
        private const int MinLevel = 1;
        /// <summary>
        /// CPUレベルの最大値（MASTER）。
        /// </summary>
        private const int MaxLevel = 6;
        /// <summary>
        /// 最善手を探すときに評価する候補数の上限。
        /// </summary>
        private const int MaxScoredCandidates = 400;
        /// <summary>
        /// 前の数字に対するコールはない。
        /// </summary>
        private const int StaleNone = 0;
        /// <summary>
        /// シャッフル前のコール（共通の数字の数だけが今の数字でも正しい）。
        /// </summary>
        private const int StaleShuffle = 1;
        /// <summary>
        /// チェンジ前のコール（今の数字には使えない）。
        /// </summary>
        private const int StaleChange = 2;
        /// <summary>
        /// アイテムID：ハイ＆ロー。
        /// </summary>
        private const string ItemHighAndLow = "00110";
        /// <summary>
        /// アイテムID：ダブル。
        /// </summary>
        private const string ItemDouble = "00120";
        /// <summary>
        /// アイテムID：ターゲット。
        /// </summary>
        private const string ItemTarget = "00130";
        /// <summary>
        /// アイテムID：スラッシュ。
        /// </summary>
        private const string ItemSlash = "00170";

        /// <summary>
        /// 排他用オブジェクト（オフラインメッセージは別スレッドで処理されるため）。
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// 乱数。
        /// </summary>
        private readonly Random random;
        /// <summary>
        /// 桁数。
        /// </summary>
        private int digitCount;
        /// <summary>
        /// CPUレベル（1～6）。
        /// </summary>
        private int level;
        /// <summary>
        /// CPU 側の推理かどうか（InitSet の isCPU）。
        /// </summary>
        private bool isCpuSide;
        /// <summary>
        /// 最後に記録したコールが CPU 側のものか（null はまだコールがない）。
        /// </summary>
        private bool? lastCallByCpu;
        /// <summary>
        /// これまでにコールした数字。
        /// </summary>
        private HashSet<string> calledNumbers;
        /// <summary>
        /// 候補の数字。
        /// </summary>
        private List<string> prunedSet;
        /// <summary>
        /// 最後に返したコール。
        /// </summary>
        private string lastReturnedCall;
        /// <summary>
        /// 最後に答えで絞り込んだコール。
        /// </summary>
        private string lastRecordedCall;
        /// <summary>
        /// シャッフル・チェンジの前にしたコール（答えは前の数字に対するもの）。
        /// </summary>
        private HashSet<string> staleCalls;
        /// <summary>
        /// staleCalls の答えの扱い（StaleNone / StaleShuffle / StaleChange）。
        /// </summary>
        private int staleKind;

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public BattlePracticeManager()
            : this(new Random())
        {
        }

        /// <summary>
        /// コンストラクター（乱数の種を指定する。再現用）。
        /// </summary>
        /// <param name="seed">乱数の種。</param>
        public BattlePracticeManager(int seed)
            : this(new Random(seed))
        {
        }

        /// <summary>
        /// コンストラクター。
        /// </summary>
        /// <param name="rnd">乱数。</param>
        private BattlePracticeManager(Random rnd)
        {
            // The same Random is used for every random choice, so with the seeded constructor the
            // CPU numbers, calls and item turns repeat for the same sequence of calls.
            this.random = rnd;
            this.level = MinLevel;
            this.isCpuSide = true;
            // Builds the full 3-digit candidate list (10 × 9 × 8 = 720 numbers) so that the object
            // can be used even before InitSet.
            this.Reset(DefaultDigitCount);
        }


        // プロパティ

        /// <summary>
        /// まだ答えの可能性がある数字（全ての EAT/BITE・アイテムの結果と矛盾しない数字）。
        /// </summary>
        public List<string> PrunedSet
        {
            get { return this.prunedSet; }
            // A null value is stored as an empty list, so later Count and Contains calls never see
            // null. Any other list is stored by reference, so the caller and this object share it.
            set { this.prunedSet = value ?? new List<string>(); }
        }
        /// <summary>
        /// 攻撃アイテムを使うターン（ターン → アイテムID）。
        /// </summary>
        public Dictionary<int, string> ItemTurns { get; set; }
        /// <summary>
        /// ハイ＆ローを使用済みか。
        /// </summary>
        public bool HighLowUsed { get; set; }
        /// <summary>
        /// スラッシュを使用済みか。
        /// </summary>
        public bool SlashUsed { get; set; }
        /// <summary>
        /// ターゲットを使用済みか。
        /// </summary>
        public bool TargetUsed { get; set; }
        /// <summary>
        /// ダブルを使用済みか。
        /// </summary>
        public bool DoubleUsed { get; set; }
        /// <summary>
        /// ダブルで開示された数字（1 文字）。
        /// </summary>
        public string DoubleOpenDigit { get; set; }
        /// <summary>
        /// ターゲットで指定した数字（1 文字）。
        /// </summary>
        public string TargetDigit { get; set; }


        // メソッド

        /// <summary>
        /// 対戦の開始時に候補とアイテムの状態を初期化する。
        /// </summary>
        /// <param name="roomID">ルームID（"4" で始まる部屋は 4 桁、それ以外は 3 桁）。</param>
        /// <param name="isCPU">CPU 側の推理なら true、プレイヤー側の推理なら false。</param>
        /// <param name="difficultyLevel">CPUレベル（1～6、範囲外は丸める）。</param>
        public void InitSet(string roomID, bool isCPU, int difficultyLevel)
        {
            lock (this.syncRoot)
            {
                this.isCpuSide = isCPU;
                // Clamps the level into 1..6. For example, 0 becomes 1 and 9 becomes 6.
                this.level = Math.Max(MinLevel, Math.Min(MaxLevel, difficultyLevel));

                string strRoomID = roomID == null ? string.Empty : roomID.Trim();
                // Only the first character after trimming decides the length. "4…" gives 4 digits
                // (5040 candidates), and anything else, including null or empty, gives 3 (720).
                // Reset also clears the item flags and ItemTurns.
                this.Reset(strRoomID.StartsWith("4") ? FourDigitCount : DefaultDigitCount);
            }
        }

        /// <summary>
        /// CPU の答えの数字（重複なし）を作成する。
        /// </summary>
        /// <returns>CPU の数字。</returns>
        public string GetCPUNumber()
        {
            lock (this.syncRoot)
            {
                // Uses the current digitCount, so the number only has the room's length after
                // InitSet has run.
                return this.CreateRandomNumber();
            }
        }

        /// <summary>
        /// 前回のコールの EAT/BITE で候補を絞り込み、次のコールを決める。
        /// シャッフル・チェンジの前にしたコールは、シャッフルなら EAT＋BITE だけで絞り込み、チェンジなら絞り込まない。
        /// 絞り込んだ候補に今の数字がなければ（知らない間に数字が変わった）、候補を作り直す。
        /// </summary>
        /// <param name="number">守る側の今の数字（EAT/BITE の判定に使う）。</param>
        /// <param name="lastCall">前回のコール（空・"*****"・不正な値なら絞り込まない）。</param>
        /// <param name="turn">ターン数（低レベルの CPU はこのターンまで迷う）。</param>
        /// <param name="isCPU">CPU のコールなら true（レベルに応じて選ぶ）、プレイヤーのコールなら false。</param>
        /// <returns>次のコール。</returns>
        public string GetNextCallValue(string number, string lastCall, int turn, bool isCPU)
        {
            lock (this.syncRoot)
            {
                string strNumber = Normalize(number);
                // A valid number of another length, such as a 4-digit number while still in the
                // default 3-digit state, resets the candidates and called numbers but keeps the
                // item state.
                if (IsValidNumber(strNumber) && strNumber.Length != this.digitCount)
                {
                    // 桁数が違う（InitSet 前など）ときは候補を作り直す
                    this.ResetCandidates(strNumber.Length);
                }

                string strCall = Normalize(lastCall);
                // Judging needs both strings to be repeat-free digit strings and the call to match
                // the current length. Placeholders such as "*****" fail because '*' is not a
                // digit.
                bool bolJudge = IsValidNumber(strNumber) && IsValidNumber(strCall) && strCall.Length == this.digitCount;
                int intEat = 0;
                int intBite = 0;
                int intStaleKind = StaleNone;

                if (bolJudge)
                {
                    // The answer is computed here from the defender's real number rather than
                    // received from outside. Example: number 123 and call 132 give EAT 1 (the 1)
                    // and BITE 2.
                    JudgeNumber(strNumber, strCall, out intEat, out intBite);

                    // For a call made before a shuffle, EAT+BITE against the current number equals
                    // that against the old number, because the digit set is unchanged. That is why
                    // only the sum is kept for StaleShuffle.
                    if (this.staleCalls.Contains(strCall))
                    {
                        // シャッフル・チェンジの前にしたコール。その答えは前の数字に対するものなので、今の数字では位置を使わない
                        intStaleKind = this.staleKind;
                    }
                    else
                    {
                        // A fresh call ends the stale window, so this call and every later call
                        // are filtered with the full EAT/BITE again.
                        this.staleCalls.Clear();
                        this.staleKind = StaleNone;
                    }

                    // FilterByAnswer builds a new list, so a list handed in through the PrunedSet
                    // setter is not changed here.
                    this.prunedSet = FilterByAnswer(this.prunedSet, strCall, intEat, intBite, intStaleKind);
                    this.calledNumbers.Add(strCall);
                    // This owner flag is what IsPlayerTurn returns.
                    this.lastCallByCpu = isCPU;
                    this.lastRecordedCall = strCall;
                }

                // The real number must always stay a candidate. If it is missing, the earlier
                // answers contradict it, so they are all discarded and only this call's answer is
                // applied again. That answer was judged against the same number, so afterwards the
                // list always contains it.
                if (IsValidNumber(strNumber) && !this.prunedSet.Contains(strNumber))
                {
                    // 知らない間に数字が変わった（通知漏れのシャッフル・チェンジ、再戦など）。知識を捨てて作り直す
                    this.prunedSet = CreateAllNumbers(this.digitCount);
                    if (bolJudge)
                    {
                        this.prunedSet = FilterByAnswer(this.prunedSet, strCall, intEat, intBite, intStaleKind);
                    }
                }

                // CPU calls depend on level and turn. Player-side calls are a random pick from the
                // candidates. The returned call is remembered so that a following shuffle or
                // change can mark it stale.
                string strNext = isCPU ? this.SelectCpuCall(turn) : this.SelectConsistentCall();
                this.lastReturnedCall = strNext;
                return strNext;
            }
        }

        /// <summary>
        /// 候補を絞り込まずにコールを 1 つ選ぶ。
        /// </summary>
        /// <param name="isCPU">true ならレベルに応じて選ぶ、false なら候補から無作為に選ぶ。</param>
        /// <returns>コール。</returns>
        public string GetRandomCall(bool isCPU)
        {
            lock (this.syncRoot)
            {
                // Passing turn 0 means levels 1–3 may still pick a non-candidate, because 0 is
                // below each of their sure turns.
                return isCPU ? this.SelectCpuCall(0) : this.SelectConsistentCall();
            }
        }

        /// <summary>
        /// シャッフル後の数字を作る（同じ数字の並べ替えで、できるだけどの桁も元の位置に残さない）。
        /// </summary>
        /// <param name="number">シャッフル前の数字。</param>
        /// <returns>シャッフル後の数字。</returns>
        public string GetShuffledCallValue(string number)
        {
            lock (this.syncRoot)
            {
                string strNumber = Normalize(number);
                // A string of 0 or 1 characters has no other arrangement and is returned
                // unchanged.
                if (strNumber.Length < 2)
                {
                    return strNumber;
                }

                List<string> lstAll = new List<string>();
                List<string> lstDerangement = new List<string>();
                // GetPermutations yields n! strings, so 6 for 3 digits and 24 for 4. The input
                // itself is skipped, so a shuffle always changes the number when it can.
                foreach (string strPermutation in GetPermutations(strNumber))
                {
                    if (strPermutation == strNumber)
                    {
                        continue;
                    }

                    lstAll.Add(strPermutation);

                    // A permutation counts as moved only if no position keeps its digit. For 123
                    // only 231 and 312 qualify, while 132 keeps the 1 in place.
                    bool bolMoved = true;
                    for (int i = 0; i < strNumber.Length; i++)
                    {
                        if (strPermutation[i] == strNumber[i])
                        {
                            bolMoved = false;
                            break;
                        }
                    }

                    if (bolMoved)
                    {
                        lstDerangement.Add(strPermutation);
                    }
                }

                // Prefers arrangements where every digit moved, then falls back to any other
                // arrangement. The input is returned only when every arrangement equals it.
                List<string> lstChoice = lstDerangement.Count > 0 ? lstDerangement : lstAll;
                return lstChoice.Count > 0 ? lstChoice[this.random.Next(lstChoice.Count)] : strNumber;
            }
        }

        /// <summary>
        /// ハイ＆ローの結果（各桁が 0～4 か 5～9 か）で候補を絞り込む。
        /// </summary>
        /// <param name="set">絞り込む候補（変更しない）。</param>
        /// <param name="number">守る側の数字。</param>
        /// <returns>絞り込んだ候補。</returns>
        public List<string> ApplyHighAndLow(List<string> set, string number)
        {
            string strNumber = Normalize(number);
            // The pattern puts '0' for 0–4 and '1' otherwise, so 381 becomes "010". This method
            // neither locks nor touches PrunedSet; the caller decides where the result goes.
            string strPattern = GetHighAndLow(strNumber);

            List<string> lstResult = new List<string>();
            if (set == null)
            {
                // A null set gives an empty result rather than an exception.
                return lstResult;
            }

            foreach (string strCandidate in set)
            {
                // Candidates of another length are dropped, because their pattern can never equal
                // a pattern of a different length.
                if (strCandidate.Length == strNumber.Length && GetHighAndLow(strCandidate) == strPattern)
                {
                    lstResult.Add(strCandidate);
                }
            }

            return lstResult;
        }

        /// <summary>
        /// スラッシュの結果（最大の数字 － 最小の数字）で候補を絞り込む。
        /// </summary>
        /// <param name="set">絞り込む候補（変更しない）。</param>
        /// <param name="number">守る側の数字。</param>
        /// <returns>絞り込んだ候補。</returns>
        public List<string> ApplySlash(List<string> set, string number)
        {
            string strNumber = Normalize(number);
            // Example: 381 gives 8 − 1 = 7. Every candidate with the same spread survives, such as
            // 029 or 613.
            int intSlash = GetSlash(strNumber);

            List<string> lstResult = new List<string>();
            if (set == null)
            {
                return lstResult;
            }

            foreach (string strCandidate in set)
            {
                if (strCandidate.Length == strNumber.Length && GetSlash(strCandidate) == intSlash)
                {
                    lstResult.Add(strCandidate);
                }
            }

            return lstResult;
        }

        /// <summary>
        /// ターゲットの結果（指定した数字がどの桁にあるか、またはないか）で候補を絞り込む。
        /// </summary>
        /// <param name="set">絞り込む候補。</param>
        /// <param name="number">守る側の数字。</param>
        /// <param name="value">ターゲットで指定した数字（1 文字）。</param>
        /// <param name="updatePrunedSet">true なら結果を PrunedSet に入れる（set は変更しない）。false なら set 自体を絞り込む。</param>
        public void ApplyTarget(List<string> set, string number, string value, bool updatePrunedSet)
        {
            string strNumber = Normalize(number);
            string strValue = Normalize(value);
            List<string> lstSource = set ?? new List<string>();
            List<string> lstResult = new List<string>(lstSource);

            // The list is filtered only for a single digit and a non-empty number. Otherwise
            // lstResult stays an unfiltered copy of set.
            if (strValue.Length == 1 && char.IsDigit(strValue[0]) && strNumber.Length > 0)
            {
                // IndexOf gives the 0-based position, or -1 when the digit is absent, and each
                // candidate must give the same value. Example: number 381 with value 8 gives
                // position 1, so only "?8?" candidates remain; value 5 gives -1, so only
                // candidates without a 5 remain.
                int intPosition = strNumber.IndexOf(strValue[0]);
                lstResult = lstSource.FindAll(
                    strCandidate => strCandidate.Length == strNumber.Length && strCandidate.IndexOf(strValue[0]) == intPosition);
            }

            // With updatePrunedSet the filtered copy replaces PrunedSet under the lock and set is
            // left as it was. Otherwise set itself is cleared and refilled, and a null set is left
            // alone.
            if (updatePrunedSet)
            {
                lock (this.syncRoot)
                {
                    this.prunedSet = lstResult;
                }
            }
            else if (set != null)
            {
                set.Clear();
                set.AddRange(lstResult);
            }
        }

        /// <summary>
        /// ダブルで開示された桁（その桁の数字）で候補を絞り込む。
        /// </summary>
        /// <param name="set">絞り込む候補（変更しない）。</param>
        /// <param name="index">開示された桁の位置（0 始まり、左から）。</param>
        /// <param name="number">守る側の数字。</param>
        /// <param name="updatePrunedSet">true なら結果を PrunedSet にも入れる。</param>
        /// <returns>絞り込んだ候補。</returns>
        public List<string> ApplyDouble(List<string> set, int index, string number, bool updatePrunedSet)
        {
            string strNumber = Normalize(number);
            List<string> lstSource = set ?? new List<string>();
            List<string> lstResult = new List<string>(lstSource);

            // An index outside the number leaves the copy unfiltered. Example: number 381 with
            // index 2 keeps only candidates whose last character is '1'.
            if (index >= 0 && index < strNumber.Length)
            {
                char chrOpen = strNumber[index];
                lstResult = lstSource.FindAll(
                    strCandidate => strCandidate.Length == strNumber.Length && strCandidate[index] == chrOpen);
            }

            // Unlike ApplyTarget, the result is always returned as well, and set is never changed.
            if (updatePrunedSet)
            {
                lock (this.syncRoot)
                {
                    this.prunedSet = lstResult;
                }
            }

            return lstResult;
        }

        /// <summary>
        /// シャッフルされたので、候補をそれぞれの並べ替え全てに広げる（数字の組み合わせの情報だけが残る）。
        /// </summary>
        /// <param name="number">守る側の数字（シャッフル前でも後でもよい）。</param>
        public void ApplyShuffle(string number)
        {
            lock (this.syncRoot)
            {
                // Marks the calls just made, so that their next answer, judged against the
                // shuffled number, is filtered by the count of shared digits only.
                this.MarkStaleCalls(StaleShuffle);

                HashSet<string> setSeen = new HashSet<string>();
                List<string> lstResult = new List<string>();

                foreach (string strCandidate in this.prunedSet)
                {
                    // Candidates with the same digit set expand to the same permutations, so each
                    // sorted-digit key is expanded once and the result has no duplicates. Example:
                    // 123 and 321 share the key "123", and only the first one adds its six
                    // arrangements.
                    string strKey = SortDigits(strCandidate);
                    if (!setSeen.Add(strKey))
                    {
                        continue;
                    }

                    lstResult.AddRange(GetPermutations(strCandidate));
                }

                string strNumber = Normalize(number);
                // If the real number's digit set is not among the candidates' keys, the candidates
                // cannot be right, so every number of this length becomes a candidate again.
                if (IsValidNumber(strNumber) && strNumber.Length == this.digitCount && !setSeen.Contains(SortDigits(strNumber)))
                {
                    // 候補に答えの数字の組み合わせがない（同期ずれ）。知識を捨てる
                    lstResult = CreateAllNumbers(this.digitCount);
                }

                this.prunedSet = lstResult;
            }
        }

        /// <summary>
        /// チェンジされたので、指定の桁を同じ側（0～4 か 5～9）の使っていない数字に替えた数字に候補を広げる。
        /// </summary>
        /// <param name="number">守る側の数字（チェンジ前でも後でもよい。替えた桁の High/Low を知るのに使う）。</param>
        /// <param name="changeDigit">替えた桁（"00000" 形式、右詰め。例：3 桁の左端は "00100"）。</param>
        /// <param name="oldValue">替える前の数字（High/Low だけを使う）。</param>
        public void ApplyChange(string number, string changeDigit, string oldValue)
        {
            lock (this.syncRoot)
            {
                // Marks the calls just made, so that their next answer is not used for filtering
                // at all.
                this.MarkStaleCalls(StaleChange);

                string strNumber = Normalize(number);
                string strDigit = Normalize(changeDigit);
                string strOld = Normalize(oldValue);

                int intPosition = -1;
                int intMark = strDigit.IndexOf('1');
                if (intMark >= 0)
                {
                    // changeDigit is read right-aligned to the number. For 3 digits, "00100" has
                    // its first '1' at index 2, and the offset 5 − 3 = 2 gives position 0
                    // (leftmost); "00001" gives 4 − 2 = 2 (rightmost). Only the first '1' counts.
                    intPosition = intMark - (strDigit.Length - this.digitCount);
                }

                // Without a usable position, the result is the union of the unchanged candidates
                // and each single-position change. The half is passed as -1, so every candidate
                // expands within its own side.
                if (intPosition < 0 || intPosition >= this.digitCount)
                {
                    // 桁が分からないときはどの桁が替わってもよいことにする（替わっていない場合も残す）
                    HashSet<string> setAll = new HashSet<string>(this.prunedSet);
                    for (int i = 0; i < this.digitCount; i++)
                    {
                        setAll.UnionWith(ExpandChange(this.prunedSet, i, -1));
                    }

                    this.prunedSet = new List<string>(setAll);
                    return;
                }

                int intHalf = -1;
                if (strOld.Length == 1 && char.IsDigit(strOld[0]))
                {
                    // A change keeps the 0–4 or 5–9 side, so the old digit's side is used when it
                    // is known. Otherwise the current number's digit at that position gives the
                    // same side.
                    intHalf = GetHalf(strOld[0]);
                }
                else if (IsValidNumber(strNumber) && intPosition < strNumber.Length)
                {
                    intHalf = GetHalf(strNumber[intPosition]);
                }

                // Each candidate is replaced only by numbers that differ from it at that position.
                // When no side is known (-1), no candidate is dropped for its side.
                this.prunedSet = ExpandChange(this.prunedSet, intPosition, intHalf);
            }
        }

        /// <summary>
        /// ターゲットで指定する数字を選ぶ。
        /// 強い CPU（とプレイヤー側の推理）は候補を一番細かく分ける数字を、弱い CPU はまだ分からない数字から無作為に選ぶ。
        /// </summary>
        /// <returns>数字（1 文字）。</returns>
        public string GetTargetDigit()
        {
            lock (this.syncRoot)
            {
                List<char> lstDigits = new List<char>();
                for (char c = '0'; c <= '9'; c++)
                {
                    // Digits already revealed by a double or already targeted are skipped. They
                    // are compared as one-character strings.
                    if (this.DoubleUsed && this.DoubleOpenDigit == c.ToString())
                    {
                        continue;
                    }

                    if (this.TargetUsed && this.TargetDigit == c.ToString())
                    {
                        continue;
                    }

                    lstDigits.Add(c);
                }

                if (lstDigits.Count == 0)
                {
                    // Fallback when no digit is left: any digit from 0 to 9.
                    return this.random.Next(10).ToString();
                }

                // CPU levels 1–3 pick blindly. Player-side reasoning and levels 4–6 use the
                // scoring below.
                if (this.isCpuSide && this.level <= 3)
                {
                    return lstDigits[this.random.Next(lstDigits.Count)].ToString();
                }

                // 結果（桁の位置 or なし）ごとの候補数の二乗和が一番小さい数字を選ぶ
                long lngBest = long.MaxValue;
                List<char> lstBest = new List<char>();
                foreach (char c in lstDigits)
                {
                    // Slot 0 counts candidates without the digit (IndexOf returns -1), and slot
                    // k+1 counts those with it at position k. On the full 3-digit list each digit
                    // scores 504² + 3 × 72² = 269568, because 504 candidates lack it and 72 have
                    // it at each position.
                    int[] arrCount = new int[this.digitCount + 1];
                    foreach (string strCandidate in this.prunedSet)
                    {
                        arrCount[strCandidate.IndexOf(c) + 1]++;
                    }

                    long lngScore = 0;
                    foreach (int intCount in arrCount)
                    {
                        // A smaller sum of squares means the expected group left after the answer
                        // is smaller.
                        lngScore += (long)intCount * intCount;
                    }

                    // A strictly lower score clears the tie list, and the equality check right
                    // after then adds that same digit as its first entry.
                    if (lngScore < lngBest)
                    {
                        lngBest = lngScore;
                        lstBest.Clear();
                    }

                    if (lngScore == lngBest)
                    {
                        lstBest.Add(c);
                    }
                }

                // Ties are broken at random.
                return lstBest[this.random.Next(lstBest.Count)].ToString();
            }
        }

        /// <summary>
        /// CPU の攻撃アイテムを使うターンを決める（CPUレベルのタイプが持つ攻撃アイテムのみ。Numer0nApp.SetCPUTypeList と同じ組み合わせ）。
        /// </summary>
        /// <param name="turn">今のターン（これより後のターンに割り当てる）。</param>
        /// <returns>ターン → アイテムID。</returns>
        public Dictionary<int, string> GetOffenceItemSelectionTurns(int turn)
        {
            lock (this.syncRoot)
            {
                Dictionary<int, string> dicTurns = new Dictionary<int, string>();
                // A negative turn counts as 0. Random.Next(a, b) excludes b, so Next(3, 5) gives 3
                // or 4.
                int intBase = Math.Max(0, turn);

                switch (this.level)
                {
                    case 3:
                        // ダブル：候補が減ってから 2 回コールする
                        dicTurns.Add(intBase + this.random.Next(3, 5), ItemDouble);
                        break;

                    case 4:
                        // ターゲットで絞ってから、ダブル
                        int intTarget = intBase + this.random.Next(1, 3);
                        // Example at turn 5: the target goes on turn 6 or 7, and the double 2 or 3
                        // turns after that, so on turn 8 to 10.
                        dicTurns.Add(intTarget, ItemTarget);
                        dicTurns.Add(intTarget + this.random.Next(2, 4), ItemDouble);
                        break;

                    case 5:
                        // 候補が多い序盤ほど効くハイ＆ロー、スラッシュ
                        dicTurns.Add(intBase + 1, ItemHighAndLow);
                        // The offsets 1 and 2–3 never collide, so Add never sees a duplicate key.
                        // The same holds for level 6 with 1, 2 and 3–4.
                        dicTurns.Add(intBase + this.random.Next(2, 4), ItemSlash);
                        break;

                    case 6:
                        dicTurns.Add(intBase + 1, ItemHighAndLow);
                        dicTurns.Add(intBase + 2, ItemSlash);
                        dicTurns.Add(intBase + this.random.Next(3, 5), ItemTarget);
                        break;

                    default:
                        // BEGINNER・EASY は攻撃アイテムを持たない
                        break;
                }

                return dicTurns;
            }
        }

        /// <summary>
        /// プレイヤーの番か（最後に記録したコールが CPU 側のものなら、次はプレイヤーの番）。
        /// まだコールを記録していなければ true を返す。
        /// </summary>
        /// <returns>プレイヤーの番なら true。</returns>
        public bool IsPlayerTurn()
        {
            lock (this.syncRoot)
            {
                // Returns lastCallByCpu itself, so true after a CPU call, false after a player
                // call, and true when nothing has been recorded yet.
                return this.lastCallByCpu ?? true;
            }
        }

        /// <summary>
        /// 指定の桁数で状態を初期化する。
        /// </summary>
        /// <param name="intDigitCount">桁数。</param>
        private void Reset(int intDigitCount)
        {
            // ResetCandidates is separate because a length change alone must keep the item flags,
            // while a new match clears them here.
            this.ResetCandidates(intDigitCount);
            this.lastCallByCpu = null;
            this.ItemTurns = new Dictionary<int, string>();
            this.HighLowUsed = false;
            this.SlashUsed = false;
            this.TargetUsed = false;
            this.DoubleUsed = false;
            this.DoubleOpenDigit = string.Empty;
            this.TargetDigit = string.Empty;
        }

        /// <summary>
        /// 指定の桁数で候補とコール済みの数字だけを初期化する（アイテムの状態は残す）。
        /// </summary>
        /// <param name="intDigitCount">桁数。</param>
        private void ResetCandidates(int intDigitCount)
        {
            this.digitCount = intDigitCount;
            // For 4 digits this builds 5040 strings.
            this.prunedSet = CreateAllNumbers(intDigitCount);
            this.calledNumbers = new HashSet<string>();
            this.lastReturnedCall = string.Empty;
            this.lastRecordedCall = string.Empty;
            this.staleCalls = new HashSet<string>();
            this.staleKind = StaleNone;
        }

        /// <summary>
        /// シャッフル・チェンジの前にしたコールを記録する（その答えは次の GetNextCallValue で前の数字のものとして扱う）。
        /// </summary>
        /// <param name="intKind">StaleShuffle または StaleChange。</param>
        private void MarkStaleCalls(int intKind)
        {
            // The last suggested call and the last filtered call are both marked, so whichever one
            // is reported next is treated as stale.
            if (!string.IsNullOrEmpty(this.lastReturnedCall))
            {
                this.staleCalls.Add(this.lastReturnedCall);
            }

            if (!string.IsNullOrEmpty(this.lastRecordedCall))
            {
                this.staleCalls.Add(this.lastRecordedCall);
            }

            // Math.Max lets a change outrank a shuffle. If both happen before the next answer,
            // that answer is ignored entirely. The stale set keeps growing until a non-stale call
            // clears it.
            this.staleKind = Math.Max(this.staleKind, intKind);
        }

        /// <summary>
        /// CPU のコールをレベルに応じて選ぶ。
        /// BEGINNER～NORMAL はある確率で候補以外（まだコールしていない数字）を選ぶが、決まったターンからは候補だけを選ぶ。
        /// HARD は候補から無作為に、ADVANCED は候補の一部から、MASTER は候補全体から一番絞り込めるものを選ぶ。
        /// </summary>
        /// <param name="turn">ターン数。</param>
        /// <returns>コール。</returns>
        private string SelectCpuCall(int turn)
        {
            double dblConsistentRate;
            int intSureTurn;

            switch (this.level)
            {
                case 1:
                    // For each of levels 1–3, the first value is the chance of picking a candidate
                    // while turn is below the second value. Levels 4–6 use 1.0 and 0, so they
                    // never pick a non-candidate.
                    dblConsistentRate = 0.4;
                    intSureTurn = 12;
                    break;
                case 2:
                    dblConsistentRate = 0.6;
                    intSureTurn = 9;
                    break;
                case 3:
                    dblConsistentRate = 0.85;
                    intSureTurn = 6;
                    break;
                default:
                    dblConsistentRate = 1.0;
                    intSureTurn = 0;
                    break;
            }

            // Example: level 2 at turn 3 picks an uncalled number whenever NextDouble is at least
            // 0.6, about 40% of the time. From turn 9 on it always takes a candidate.
            if (turn < intSureTurn && this.random.NextDouble() >= dblConsistentRate)
            {
                return this.SelectUncalledCall();
            }

            switch (this.level)
            {
                case 5:
                    // Level 5 scores only 8 sampled candidates and no probes. Level 6 scores up to
                    // 400 candidates, plus probes when few remain.
                    return this.SelectBestCall(8, false);
                case 6:
                    return this.SelectBestCall(MaxScoredCandidates, true);
                default:
                    return this.SelectConsistentCall();
            }
        }

        /// <summary>
        /// 候補から無作為に選ぶ。
        /// </summary>
        /// <returns>コール。</returns>
        private string SelectConsistentCall()
        {
            if (this.prunedSet.Count == 0)
            {
                // An empty candidate list still yields a valid call instead of failing.
                return this.CreateRandomNumber();
            }

            return this.prunedSet[this.random.Next(this.prunedSet.Count)];
        }

        /// <summary>
        /// まだコールしていない数字から無作為に選ぶ（候補かどうかは見ない）。
        /// </summary>
        /// <returns>コール。</returns>
        private string SelectUncalledCall()
        {
            // Tries up to 100 random numbers. If every draw was already called, it falls back to a
            // candidate.
            for (int i = 0; i < 100; i++)
            {
                string strNumber = this.CreateRandomNumber();
                if (!this.calledNumbers.Contains(strNumber))
                {
                    return strNumber;
                }
            }

            return this.SelectConsistentCall();
        }

        /// <summary>
        /// 答えの EAT/BITE で候補を一番細かく分けるコールを選ぶ。
        /// 分かれる組の数が多いもの、同じなら残る候補数の二乗和（当たりの組は除く）が小さいもの、同じなら候補（当たる可能性がある）を選ぶ。
        /// </summary>
        /// <param name="intSample">評価する候補数の上限。</param>
        /// <param name="bolAllowProbe">候補が少ないとき、候補以外の数字（探りのコール）も評価するか。</param>
        /// <returns>コール。</returns>
        private string SelectBestCall(int intSample, bool bolAllowProbe)
        {
            int intCount = this.prunedSet.Count;
            // On the full list every call splits the candidates the same way, and with two or
            // fewer left scoring gains nothing, so a random candidate is taken.
            if (intCount <= 2 || intCount == CountAllNumbers(this.digitCount))
            {
                // 残り 2 つ以下、または何も分かっていない（どれを選んでも同じ）
                return this.SelectConsistentCall();
            }

            // Shuffling before trimming makes the sample random. Because only a strictly better
            // score replaces the best, ties also go to whichever came first in this random order.
            List<string> lstCalls = this.Shuffle(this.prunedSet);
            if (lstCalls.Count > intSample)
            {
                lstCalls.RemoveRange(intSample, lstCalls.Count - intSample);
            }

            HashSet<string> setConsistent = new HashSet<string>(this.prunedSet);
            // Non-candidate probes are added only when at most 150 candidates remain. Each scored
            // call is judged against every candidate, so this keeps the work bounded while a probe
            // can split the last few better than any candidate.
            if (bolAllowProbe && intCount <= 150)
            {
                foreach (string strProbe in this.Shuffle(CreateAllNumbers(this.digitCount)))
                {
                    if (!setConsistent.Contains(strProbe))
                    {
                        lstCalls.Add(strProbe);
                    }
                }
            }

            int intSize = this.digitCount + 1;
            // Answers are stored at index EAT × (n+1) + BITE. intHit is the slot for EAT n, BITE
            // 0, the winning answer, and it is left out of the square sum because that group ends
            // the game. For 3 digits the size is 4 and the hit slot is 12.
            int intHit = this.digitCount * intSize;
            string strBest = lstCalls[0];
            int intBestParts = -1;
            long lngBestSquares = long.MaxValue;
            bool bolBestConsistent = false;

            foreach (string strCall in lstCalls)
            {
                int[] arrCount = new int[intSize * intSize];
                foreach (string strCandidate in this.prunedSet)
                {
                    int intEat;
                    int intBite;
                    JudgeNumber(strCandidate, strCall, out intEat, out intBite);
                    arrCount[intEat * intSize + intBite]++;
                }

                int intParts = 0;
                long lngSquares = 0;
                for (int i = 0; i < arrCount.Length; i++)
                {
                    if (arrCount[i] > 0)
                    {
                        intParts++;
                    }

                    if (i != intHit)
                    {
                        lngSquares += (long)arrCount[i] * arrCount[i];
                    }
                }

                bool bolConsistent = setConsistent.Contains(strCall);
                // Ranking: more distinct answer groups first, then a smaller square sum, then a
                // call that is itself a candidate and could win outright.
                bool bolBetter = intParts > intBestParts
                    || (intParts == intBestParts && lngSquares < lngBestSquares)
                    || (intParts == intBestParts && lngSquares == lngBestSquares && bolConsistent && !bolBestConsistent);

                if (bolBetter)
                {
                    strBest = strCall;
                    intBestParts = intParts;
                    lngBestSquares = lngSquares;
                    bolBestConsistent = bolConsistent;
                }
            }

            return strBest;
        }

        /// <summary>
        /// 一覧を無作為に並べ替えた複製を作る。
        /// </summary>
        /// <param name="lstSource">一覧。</param>
        /// <returns>並べ替えた複製。</returns>
        private List<string> Shuffle(List<string> lstSource)
        {
            // Fisher–Yates shuffle on a copy, so the order of prunedSet is left as it was.
            List<string> lstResult = new List<string>(lstSource);
            for (int i = lstResult.Count - 1; i > 0; i--)
            {
                int j = this.random.Next(i + 1);
                string strTemp = lstResult[i];
                lstResult[i] = lstResult[j];
                lstResult[j] = strTemp;
            }

            return lstResult;
        }

        /// <summary>
        /// 重複のない数字を無作為に作る。
        /// </summary>
        /// <returns>数字。</returns>
        private string CreateRandomNumber()
        {
            // Digits are drawn without replacement, so none repeats. A leading zero is allowed, as
            // in the candidate list.
            List<char> lstDigits = new List<char>("0123456789");
            StringBuilder sbNumber = new StringBuilder();
            for (int i = 0; i < this.digitCount; i++)
            {
                int intIndex = this.random.Next(lstDigits.Count);
                sbNumber.Append(lstDigits[intIndex]);
                lstDigits.RemoveAt(intIndex);
            }

            return sbNumber.ToString();
        }

        /// <summary>
        /// 候補の指定の桁を同じ側（0～4 か 5～9）の使っていない数字に替えた数字を全て作る。
        /// </summary>
        /// <param name="lstSet">候補。</param>
        /// <param name="intPosition">替えた桁。</param>
        /// <param name="intHalf">替えた数字の側（0 = 0～4、1 = 5～9、-1 = 不明）。</param>
        /// <returns>替えた後の候補。</returns>
        private static List<string> ExpandChange(List<string> lstSet, int intPosition, int intHalf)
        {
            HashSet<string> setResult = new HashSet<string>();
            List<string> lstResult = new List<string>();

            foreach (string strCandidate in lstSet)
            {
                if (intPosition >= strCandidate.Length)
                {
                    continue;
                }

                int intCandidateHalf = GetHalf(strCandidate[intPosition]);
                // When the side is known, candidates whose digit at that position is on the other
                // side cannot have been changed, so they are dropped.
                if (intHalf >= 0 && intCandidateHalf != intHalf)
                {
                    continue;
                }

                char[] arrNumber = strCandidate.ToCharArray();
                // Side 0 tries '0'–'4' and side 1 tries '5'–'9', skipping digits the candidate
                // already has, including its own digit there. Example: candidate 381 at position 0
                // gives 081, 281 and 481.
                for (int intDigit = intCandidateHalf * 5; intDigit < intCandidateHalf * 5 + 5; intDigit++)
                {
                    char chrNew = (char)('0' + intDigit);
                    if (strCandidate.IndexOf(chrNew) >= 0)
                    {
                        continue;
                    }

                    arrNumber[intPosition] = chrNew;
                    string strNew = new string(arrNumber);
                    // setResult removes numbers reached from more than one candidate, and
                    // lstResult keeps them in the order first seen.
                    if (setResult.Add(strNew))
                    {
                        lstResult.Add(strNew);
                    }
                }
            }

            return lstResult;
        }

        /// <summary>
        /// EAT/BITE が同じになる候補だけを残す。
        /// </summary>
        /// <param name="lstSet">候補。</param>
        /// <param name="strCall">コールした数字。</param>
        /// <param name="intEat">EAT。</param>
        /// <param name="intBite">BITE。</param>
        /// <param name="intStaleKind">StaleNone は EAT/BITE で、StaleShuffle は EAT＋BITE（共通の数字の数）だけで絞り込む。StaleChange は絞り込まない。</param>
        /// <returns>絞り込んだ候補。</returns>
        private static List<string> FilterByAnswer(List<string> lstSet, string strCall, int intEat, int intBite, int intStaleKind)
        {
            if (intStaleKind == StaleChange)
            {
                // A stale change answer says nothing about the new number, so a copy is returned
                // without any filtering.
                return new List<string>(lstSet);
            }

            List<string> lstResult = new List<string>();
            foreach (string strCandidate in lstSet)
            {
                if (strCandidate.Length != strCall.Length)
                {
                    continue;
                }

                int intCandidateEat;
                int intCandidateBite;
                JudgeNumber(strCandidate, strCall, out intCandidateEat, out intCandidateBite);

                // Example: a stale shuffle answer of EAT 1, BITE 1 keeps each candidate that
                // shares exactly 2 digits with the call, wherever they sit.
                bool bolAgree = intStaleKind == StaleShuffle
                    ? intCandidateEat + intCandidateBite == intEat + intBite
                    : intCandidateEat == intEat && intCandidateBite == intBite;
                if (bolAgree)
                {
                    lstResult.Add(strCandidate);
                }
            }

            return lstResult;
        }

        /// <summary>
        /// 数字を判定する（Numer0nLog.JadgeNumber と同じ規則）。
        /// </summary>
        /// <param name="strAnser">正解の数字。</param>
        /// <param name="strCallNumber">コールした数字。</param>
        /// <param name="intEat">場所も数字も一致した数。</param>
        /// <param name="intBite">場所は違うが数字が一致した数。</param>
        private static void JudgeNumber(string strAnser, string strCallNumber, out int intEat, out int intBite)
        {
            intEat = 0;
            intBite = 0;
            for (int i = 0; i < strCallNumber.Length; i++)
            {
                // Both strings are repeat-free, so each digit of the call can match at most one
                // position, and the first index is the only one.
                int intIndex = strAnser.IndexOf(strCallNumber[i]);
                if (intIndex == -1)
                {
                    continue;
                }

                if (intIndex == i)
                {
                    intEat++;
                }
                else
                {
                    intBite++;
                }
            }
        }

        /// <summary>
        /// ハイ＆ローの結果を作る（Numer0nLog と同じく 0～4 は "0"、それ以外は "1"）。
        /// </summary>
        /// <param name="strNumber">数字。</param>
        /// <returns>桁ごとの "0"/"1"。</returns>
        private static string GetHighAndLow(string strNumber)
        {
            StringBuilder sbPattern = new StringBuilder();
            foreach (char c in strNumber)
            {
                // Same 0–4 → '0', else '1' rule as the item result, so a candidate's pattern can
                // be compared directly.
                sbPattern.Append(c >= '0' && c <= '4' ? '0' : '1');
            }

            return sbPattern.ToString();
        }

        /// <summary>
        /// スラッシュの結果を作る（Numer0nLog と同じく最大の数字 － 最小の数字）。
        /// </summary>
        /// <param name="strNumber">数字。</param>
        /// <returns>スラッシュナンバー。</returns>
        private static int GetSlash(string strNumber)
        {
            int intHigh = -1;
            int intLow = 999;
            foreach (char c in strNumber)
            {
                if (c < '0' || c > '9')
                {
                    continue;
                }

                // Characters other than digits are skipped, so only real digits set the maximum
                // and minimum.
                int intValue = c - '0';
                intHigh = Math.Max(intHigh, intValue);
                intLow = Math.Min(intLow, intValue);
            }

            return intHigh - intLow;
        }

        /// <summary>
        /// 数字が 0～4（0）か 5～9（1）かを返す。
        /// </summary>
        /// <param name="c">数字。</param>
        /// <returns>0 または 1。</returns>
        private static int GetHalf(char c)
        {
            return c >= '0' && c <= '4' ? 0 : 1;
        }

        /// <summary>
        /// 指定の桁数の重複のない数字を全て作る。
        /// </summary>
        /// <param name="intDigitCount">桁数。</param>
        /// <returns>数字の一覧（昇順）。</returns>
        private static List<string> CreateAllNumbers(int intDigitCount)
        {
            List<string> lstResult = new List<string>();
            AddNumbers(lstResult, new StringBuilder(), intDigitCount);
            return lstResult;
        }

        /// <summary>
        /// CreateAllNumbers の再帰処理。
        /// </summary>
        /// <param name="lstResult">結果。</param>
        /// <param name="sbPrefix">作成中の数字。</param>
        /// <param name="intDigitCount">桁数。</param>
        private static void AddNumbers(List<string> lstResult, StringBuilder sbPrefix, int intDigitCount)
        {
            // Depth-first search in ascending digit order, so the list comes out sorted: 012, 013,
            // … 987 for 3 digits.
            if (sbPrefix.Length == intDigitCount)
            {
                lstResult.Add(sbPrefix.ToString());
                return;
            }

            for (char c = '0'; c <= '9'; c++)
            {
                if (sbPrefix.ToString().IndexOf(c) >= 0)
                {
                    continue;
                }

                sbPrefix.Append(c);
                AddNumbers(lstResult, sbPrefix, intDigitCount);
                // Removes the last digit again so that the shared builder can try the next digit
                // at this depth.
                sbPrefix.Length--;
            }
        }

        /// <summary>
        /// 指定の桁数の重複のない数字の数（10 × 9 × …）。
        /// </summary>
        /// <param name="intDigitCount">桁数。</param>
        /// <returns>数。</returns>
        private static int CountAllNumbers(int intDigitCount)
        {
            int intCount = 1;
            for (int i = 0; i < intDigitCount; i++)
            {
                // Example: 3 digits give 10 × 9 × 8 = 720 and 4 give 5040, the same sizes
                // CreateAllNumbers builds.
                intCount *= 10 - i;
            }

            return intCount;
        }

        /// <summary>
        /// 数字の並べ替えを全て作る。
        /// </summary>
        /// <param name="strNumber">数字（重複なし）。</param>
        /// <returns>並べ替えた数字の一覧。</returns>
        private static List<string> GetPermutations(string strNumber)
        {
            List<string> lstResult = new List<string>();
            if (strNumber.Length <= 1)
            {
                lstResult.Add(strNumber);
                return lstResult;
            }

            for (int i = 0; i < strNumber.Length; i++)
            {
                // Each character in turn is put first, followed by every permutation of the rest.
                // So 123 yields 123, 132, 213, 231, 312 and 321.
                string strRest = strNumber.Remove(i, 1);
                foreach (string strTail in GetPermutations(strRest))
                {
                    lstResult.Add(strNumber[i] + strTail);
                }
            }

            return lstResult;
        }

        /// <summary>
        /// 数字を昇順に並べた文字列（数字の組み合わせのキー）。
        /// </summary>
        /// <param name="strNumber">数字。</param>
        /// <returns>昇順の数字。</returns>
        private static string SortDigits(string strNumber)
        {
            char[] arrDigits = strNumber.ToCharArray();
            Array.Sort(arrDigits);
            return new string(arrDigits);
        }

        /// <summary>
        /// メッセージから取り出した値の前後の空白を除く。
        /// </summary>
        /// <param name="strValue">値。</param>
        /// <returns>空白を除いた値（null は空文字）。</returns>
        private static string Normalize(string strValue)
        {
            return strValue == null ? string.Empty : strValue.Trim();
        }

        /// <summary>
        /// 重複のない数字（1～10 桁の 0～9）か。
        /// </summary>
        /// <param name="strNumber">数字。</param>
        /// <returns>正しければ true。</returns>
        private static bool IsValidNumber(string strNumber)
        {
            if (string.IsNullOrEmpty(strNumber) || strNumber.Length > 10)
            {
                return false;
            }

            for (int i = 0; i < strNumber.Length; i++)
            {
                // IndexOf differing from i means the digit appeared earlier, so "112" fails at i =
                // 1. Only ten digits exist, which is why longer strings are rejected above.
                if (strNumber[i] < '0' || strNumber[i] > '9' || strNumber.IndexOf(strNumber[i]) != i)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
