/*
 * Represents one game log entry and provides static factories that build the entry for each action
 * by either side. LogClass records whose entry it is and LogType records which kind. Each factory
 * fills only the detail object for its kind and leaves the others null, and the Time factories
 * fill none. Several factories derive data from a secret number: JadgeNumber scores calls into eat
 * and bite counts, HighAndLow maps each digit to 0 or 1, and Slash stores the largest digit minus
 * the smallest. All detail values, counts included, are kept as strings, and only call entries can
 * carry a turn.
 */
using System;

namespace Numer0n.Core.App
{
    /// <summary>
    /// ゲームログ情報。
    /// </summary>
    public class Numer0nLog
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public Numer0nLog() { }

        
        // プロパティ

        /// <summary>
        /// ログ種別。
        /// </summary>
        public LogClass LogClass { get; set; }
        /// <summary>
        /// ターン数。
        /// </summary>
        public string Turn { get; set; }
        /// <summary>
        /// ログ情報種別。
        /// </summary>
        public Numer0nLogType LogType { get; set; }
        /// <summary>
        /// 数字コール情報。
        /// </summary>
        public NumberInfo NumberInfo { get; set; }
        /// <summary>
        /// シャッフル情報。
        /// </summary>
        public ShuffleInfo ShuffleInfo { get; set; }
        /// <summary>
        /// チェンジ情報。
        /// </summary>
        public ChangeInfo ChangeInfo { get; set; }
        /// <summary>
        /// ハイアンドロー情報。
        /// </summary>
        public HighAndLowInfo HighAndLowInfo { get; set; }
        /// <summary>
        /// ダブル情報。
        /// </summary>
        public DoubleInfo DoubleInfo { get; set; }
        /// <summary>
        /// ターゲット情報。
        /// </summary>
        public TargetInfo TargetInfo { get; set; }
        /// <summary>
        /// スラッシュ情報。
        /// </summary>
        public SlashInfo SlashInfo { get; set; }


        // メソッド

        /// <summary>
        /// プレイヤーログ情報（コール）を作成する。
        /// </summary>
        /// <param name="intTurn">ターン。</param>
        /// <param name="strOpponentAnser">対戦相手の答え。</param>
        /// <param name="strNumber">コールした数字。</param>
        /// <param name="bolShowTurn">ターンを表示するかどうか。</param>
        /// <returns>プレイヤーログ情報（コール）。</returns>
        public static Numer0nLog CreatePlayerCallNumber(
                                                        int intTurn,
                                                        string strOpponentAnser,
                                                        string strNumber,
                                                        bool bolShowTurn
                                                        )
        {
            // プレイヤーログ情報（コール）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Player marks the caller's side; NumberInfo is the only detail object filled for a
            // call.
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.Number;
            // When bolShowTurn is false the turn is stored as null instead of its string form; for
            // example, turn 3 becomes "3" only when it is shown.
            ngLog.Turn = bolShowTurn ? intTurn.ToString() : null;
            int intEat = 0;
            int intBite = 0;
            // strOpponentAnser is the secret number and strNumber is the guess. The order matters
            // because JadgeNumber looks up each guessed character in the answer, not the other way
            // round.
            JadgeNumber(strOpponentAnser, strNumber, out intEat, out intBite);
            ngLog.NumberInfo = new NumberInfo();
            ngLog.NumberInfo.Number = strNumber;
            // The counts are converted to strings, so 1 eat and 2 bite are stored as "1" and "2".
            ngLog.NumberInfo.Eat = intEat.ToString();
            ngLog.NumberInfo.Bite = intBite.ToString();
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（コール）を作成する。
        /// </summary>
        /// <param name="intTurn">ターン。</param>
        /// <param name="strPlayerAnser">プレイヤーの答え。</param>
        /// <param name="strNumber">コールした数字。</param>
        /// <param name="bolShowTurn">ターンを表示するかどうか。</param>
        /// <returns>対戦相手ログ情報（コール）。</returns>
        public static Numer0nLog CreateOpponentCallNumber(
                                                        int intTurn,
                                                        string strPlayerAnser,
                                                        string strNumber,
                                                        bool bolShowTurn
                                                        )
        {
            // 対戦相手ログ情報（コール）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Built exactly like CreatePlayerCallNumber except that LogClass is Opponent.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.Number;
            ngLog.Turn = bolShowTurn ? intTurn.ToString() : null;
            int intEat = 0;
            int intBite = 0;
            // Here the player's number is the answer, so the opponent's guess is scored against
            // it.
            JadgeNumber(strPlayerAnser, strNumber, out intEat, out intBite);
            ngLog.NumberInfo = new NumberInfo();
            ngLog.NumberInfo.Number = strNumber;
            ngLog.NumberInfo.Eat = intEat.ToString();
            ngLog.NumberInfo.Bite = intBite.ToString();
            return ngLog;
        }

        /// <summary>
        /// 数字を判定する。
        /// </summary>
        /// <param name="strAnser">判定する正解の数字。</param>
        /// <param name="strCallNumber">判定する数字。</param>
        /// <param name="intEat">一致した数字数格納先。</param>
        /// <param name="intBite">場所は違うが一致した数字数格納先。</param>
        private static void JadgeNumber(string strAnser, string strCallNumber, out int intEat, out int intBite)
        {
            // out parameters must be assigned before returning. These zeros are the result when no
            // guessed character appears in the answer or the guess is empty.
            intEat = 0;
            intBite = 0;
            // The loop runs over the guess, not the answer, so the number of counted positions
            // equals the guess length; strAnser must be non-null whenever the guess is non-empty.
            for (int i = 0; i < strCallNumber.Length; i++ )
            {
                // IndexOf returns only the first position of the character. Example: answer "123",
                // call "132": '1' is found at 0 while i is 0 (eat), '3' is found at 2 while i is 1
                // (bite), and '2' is found at 1 while i is 2 (bite), giving eat 1 and bite 2.
                int intIndex = strAnser.IndexOf(strCallNumber[i]);
                if (intIndex == -1)
                {
                    // A character absent from the answer adds to neither count.
                    continue;
                }
                // Eat requires the same index in both strings, and any other found index counts as
                // bite. A guess that repeats a character counts each copy, so answer "123" with
                // call "111" gives eat 1 and bite 2.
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
        /// 対戦相手ログ情報（シャッフル）を作成する。
        /// </summary>
        /// <param name="strOldNumber">シャッフル前の数字。</param>
        /// <param name="strNewNumber">シャッフル後の数字。</param>
        /// <returns>対戦相手ログ情報（シャッフル）。</returns>
        public static Numer0nLog CreateOpponentShuffle(string strOldNumber, string strNewNumber)
        {
            // 対戦相手ログ情報（シャッフル）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // The opponent shuffle entry records both numbers as given and computes nothing.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.Shuffle;
            // Entries other than calls always store a null turn.
            ngLog.Turn = null;
            ngLog.ShuffleInfo = new ShuffleInfo();
            ngLog.ShuffleInfo.OldNumber = strOldNumber;
            ngLog.ShuffleInfo.NewNumber = strNewNumber;
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（チェンジ）を作成する。
        /// </summary>
        /// <param name="strChangeDigit">チェンジする桁。</param>
        /// <param name="strOldValue">チェンジ前の値。</param>
        /// <param name="strNewValue">チェンジ後の値。</param>
        /// <returns>対戦相手ログ情報（チェンジ）。</returns>
        public static Numer0nLog CreateOpponentChange(string strChangeDigit, string strOldValue, string strNewValue)
        {
            // 対戦相手ログ情報（チェンジ）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Change entries keep the digit position with its old and new values exactly as the
            // caller passes them.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.Change;
            ngLog.Turn = null;
            ngLog.ChangeInfo = new ChangeInfo();
            ngLog.ChangeInfo.ChangeDigit = strChangeDigit;
            ngLog.ChangeInfo.OldValue = strOldValue;
            ngLog.ChangeInfo.NewValue = strNewValue;
            return ngLog;
        }

        /// <summary>
        /// プレイヤーログ情報（ハイアンドロー）を作成する。
        /// </summary>
        /// <param name="strOpponentAnser">対戦相手の数字。</param>
        /// <returns>プレイヤーログ情報（ハイアンドロー）。</returns>
        public static Numer0nLog CreatePlayerHighAndLow(string strOpponentAnser)
        {
            // プレイヤーログ情報（ハイアンドロー）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.HighAndLow;
            ngLog.Turn = null;
            ngLog.HighAndLowInfo = new HighAndLowInfo();
            // One character is appended per character of the number, so the result has the same
            // length as the number.
            string strHigh_LowInfo = string.Empty;
            foreach (char c in strOpponentAnser)
            {
                // The characters 0 to 4 map to "0", and every other character, non-digits
                // included, maps to "1"; for example, "358" becomes "011".
                if (c == '0' || c == '1' || c == '2' || c == '3' || c == '4')
                {
                    strHigh_LowInfo += "0";
                }
                else
                {
                    strHigh_LowInfo += "1";
                }
            }
            // The pattern is stored as one string rather than per digit.
            ngLog.HighAndLowInfo.HighAndLow = strHigh_LowInfo;
            return ngLog;
        }

        /// <summary>
        /// プレイヤーログ情報（スラッシュ）を作成する。
        /// </summary>
        /// <param name="strOpponentAnser">対戦相手の数字。</param>
        /// <returns>プレイヤーログ情報（スラッシュ）。</returns>
        public static Numer0nLog CreatePlayerSlash(string strOpponentAnser)
        {
            // プレイヤーログ情報（スラッシュ）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.Slash;
            ngLog.Turn = null;
            ngLog.SlashInfo = new SlashInfo();
            // The seeds lie outside 0–9, so the first parsed digit replaces both of them.
            int intHigh = -1;
            int intLow = 999;
            // Trim removes surrounding whitespace, and any other non-digit character fails
            // TryParse and is skipped.
            foreach (char c in strOpponentAnser.Trim())
            {
                int intValue = 0;
                if (int.TryParse(c.ToString(), out intValue))
                {
                    if (intHigh < intValue)
                    {
                        intHigh = intValue;
                    }
                    if (intLow > intValue)
                    {
                        intLow = intValue;
                    }
                }
            }
            // Example: "358" gives 8 − 3, stored as "5". If no digit is parsed, the seeds remain
            // and the stored value is "-1000".
            ngLog.SlashInfo.SlashNumber = (intHigh - intLow).ToString();
            return ngLog;
        }

        /// <summary>
        /// プレイヤーログ情報（ダブル）を作成する。
        /// </summary>
        /// <returns>プレイヤーログ情報（ダブル）。</returns>
        public static Numer0nLog CreatePlayerDouble()
        {
            // プレイヤーログ情報（ダブル）を作成する。
            return new Numer0nLog()
            {
                LogClass = LogClass.Player,
                LogType = Numer0nLogType.Double,
                Turn = null,
                DoubleInfo = new DoubleInfo(),
            };
        }

        /// <summary>
        /// プレイヤーログ情報（ダブル開示情報）を作成する。
        /// </summary>
        /// <param name="strOpenDigit">開示対象桁。</param>
        /// <param name="strOpenValue">開示後の値。</param>
        /// <returns>プレイヤーログ情報（ダブル開示情報）。</returns>
        public static Numer0nLog CreatePlayerDoubleForOpponent(string strOpenDigit, string strOpenValue)
        {
            // プレイヤーログ情報（ダブル開示情報）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Uses the same LogClass and LogType as CreatePlayerDouble but fills the revealed
            // digit.
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.Double;
            ngLog.Turn = null;
            // Unlike CreatePlayerDouble's empty DoubleInfo, this one carries the opened digit and
            // value supplied by the caller.
            ngLog.DoubleInfo = new DoubleInfo();
            ngLog.DoubleInfo.OpenDigit = strOpenDigit;
            ngLog.DoubleInfo.OpenValue = strOpenValue;
            return ngLog;
        }

        /// <summary>
        /// プレイヤーログ情報（ターゲット開示情報）を作成する。
        /// </summary>
        /// <param name="strValue">開示対象の値。</param>
        /// <param name="strDigit">開示した桁数。</param>
        /// <returns>プレイヤーログ情報（ターゲット開示情報）。</returns>
        public static Numer0nLog CreatePlayerTarget(string strValue, string strDigit)
        {
            // プレイヤーログ情報（ターゲット開示情報）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // The caller supplies both the value asked for and the digit found, so nothing is
            // computed here.
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.Target;
            ngLog.Turn = null;
            ngLog.TargetInfo = new TargetInfo();
            ngLog.TargetInfo.TargetValue = strValue;
            // The digit is stored exactly as passed; GameInfo fills it from
            // Numer0nCommon.GetValueDigit.
            ngLog.TargetInfo.TargetDigit = strDigit;
            return ngLog;
        }

        /// <summary>
        /// プレイヤーログ情報（タイム）を作成する。
        /// </summary>
        /// <returns>プレイヤーログ情報（タイム）。</returns>
        public static Numer0nLog CreatePlayerTime()
        {
            // プレイヤーログ情報（タイム）を作成する。
            return new Numer0nLog()
            {
                LogClass = LogClass.Player,
                LogType = Numer0nLogType.Time,
                Turn = null,
            };
        }

        /// <summary>
        /// プレイヤーログ情報（シャッフル）を作成する。
        /// </summary>
        /// <param name="strOldNumber">シャッフル前の数字。</param>
        /// <param name="strNewNumber">シャッフル後の数字。</param>
        /// <returns>プレイヤーログ情報（シャッフル）。</returns>
        public static Numer0nLog CreatePlayerShuffle(string strOldNumber, string strNewNumber)
        {
            // プレイヤーログ情報（シャッフル）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Same shape as CreateOpponentShuffle but marked Player; GameInfo files this entry in
            // OpponentLog.
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.Shuffle;
            ngLog.Turn = null;
            ngLog.ShuffleInfo = new ShuffleInfo();
            ngLog.ShuffleInfo.OldNumber = strOldNumber;
            ngLog.ShuffleInfo.NewNumber = strNewNumber;
            return ngLog;
        }

        /// <summary>
        /// プレイヤーログ情報（チェンジ）を作成する。
        /// </summary>
        /// <param name="strChangeDigit">チェンジする桁。</param>
        /// <param name="strOldValue">チェンジ前の値。</param>
        /// <param name="strNewValue">チェンジ後の値。</param>
        /// <returns>プレイヤーログ情報（チェンジ）。</returns>
        public static Numer0nLog CreatePlayerChange(string strChangeDigit, string strOldValue, string strNewValue)
        {
            // プレイヤーログ情報（チェンジ）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Same fields as CreateOpponentChange with LogClass Player.
            ngLog.LogClass = LogClass.Player;
            ngLog.LogType = Numer0nLogType.Change;
            ngLog.Turn = null;
            ngLog.ChangeInfo = new ChangeInfo();
            ngLog.ChangeInfo.ChangeDigit = strChangeDigit;
            ngLog.ChangeInfo.OldValue = strOldValue;
            ngLog.ChangeInfo.NewValue = strNewValue;
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（ハイアンドロー）を作成する。
        /// </summary>
        /// <param name="strPlayerAnser">プレイヤーの数字。</param>
        /// <returns>対戦相手ログ情報（ハイアンドロー）。</returns>
        public static Numer0nLog CreateOpponentHighAndLow(string strPlayerAnser)
        {
            // 対戦相手ログ情報（ハイアンドロー）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Same construction as CreatePlayerHighAndLow, marked Opponent and computed from the
            // player's number.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.HighAndLow;
            ngLog.Turn = null;
            ngLog.HighAndLowInfo = new HighAndLowInfo();
            string strHigh_LowInfo = string.Empty;
            // Same mapping as the player version: characters 0 to 4 give "0" and all others give
            // "1".
            foreach (char c in strPlayerAnser)
            {
                if (c == '0' || c == '1' || c == '2' || c == '3' || c == '4')
                {
                    strHigh_LowInfo += "0";
                }
                else
                {
                    strHigh_LowInfo += "1";
                }
            }
            ngLog.HighAndLowInfo.HighAndLow = strHigh_LowInfo;
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（スラッシュ）を作成する。
        /// </summary>
        /// <param name="strPlayerAnser">プレイヤーの数字。</param>
        /// <returns>対戦相手ログ情報（スラッシュ）。</returns>
        public static Numer0nLog CreateOpponentSlash(string strPlayerAnser)
        {
            // 対戦相手ログ情報（スラッシュ）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Same digit scan as CreatePlayerSlash, marked Opponent and applied to the player's
            // number.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.Slash;
            ngLog.Turn = null;
            ngLog.SlashInfo = new SlashInfo();
            int intHigh = -1;
            int intLow = 999;
            foreach (char c in strPlayerAnser.Trim())
            {
                int intValue = 0;
                if (int.TryParse(c.ToString(), out intValue))
                {
                    if (intHigh < intValue)
                    {
                        intHigh = intValue;
                    }
                    if (intLow > intValue)
                    {
                        intLow = intValue;
                    }
                }
            }
            // As in CreatePlayerSlash, a number with no digits yields "-1000".
            ngLog.SlashInfo.SlashNumber = (intHigh - intLow).ToString();
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（ダブル）を作成する。
        /// </summary>
        /// <returns>対戦相手ログ情報（ダブル）。</returns>
        public static Numer0nLog CreateOpponentDouble()
        {
            // 対戦相手ログ情報（ダブル）を作成する。
            return new Numer0nLog()
            {
                LogClass = LogClass.Opponent,
                LogType = Numer0nLogType.Double,
                Turn = null,
                DoubleInfo = new DoubleInfo(),
            };
        }

        /// <summary>
        /// 対戦相手ログ情報（ダブル開示情報）を作成する。
        /// </summary>
        /// <param name="strOpenDigit">開示対象桁。</param>
        /// <param name="strOpenValue">開示後の値。</param>
        /// <returns>対戦相手ログ情報（ダブル開示情報）。</returns>
        public static Numer0nLog CreateOpponentDoubleForPlayer(string strOpenDigit, string strOpenValue)
        {
            // 対戦相手ログ情報（ダブル開示情報）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Marked Opponent; otherwise built like CreatePlayerDoubleForOpponent, with the opened
            // digit and value passed through.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.Double;
            ngLog.Turn = null;
            ngLog.DoubleInfo = new DoubleInfo();
            ngLog.DoubleInfo.OpenDigit = strOpenDigit;
            ngLog.DoubleInfo.OpenValue = strOpenValue;
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（ターゲット開示情報）を作成する。
        /// </summary>
        /// <param name="strValue">開示対象の値。</param>
        /// <param name="strDigit">開示した桁。</param>
        /// <returns>対戦相手ログ情報（ターゲット開示情報）。</returns>
        public static Numer0nLog CreateOpponentTarget(string strValue, string strDigit)
        {
            // 対戦相手ログ情報（ターゲット開示情報）を作成する。
            Numer0nLog ngLog = new Numer0nLog();
            // Marked Opponent; stores the value and digit as given, like CreatePlayerTarget.
            ngLog.LogClass = LogClass.Opponent;
            ngLog.LogType = Numer0nLogType.Target;
            ngLog.Turn = null;
            ngLog.TargetInfo = new TargetInfo();
            ngLog.TargetInfo.TargetValue = strValue;
            ngLog.TargetInfo.TargetDigit = strDigit;
            return ngLog;
        }

        /// <summary>
        /// 対戦相手ログ情報（タイム）を作成する。
        /// </summary>
        /// <returns>対戦相手ログ情報（タイム）。</returns>
        public static Numer0nLog CreateOpponentTime()
        {
            // 対戦相手ログ情報（タイム）を作成する。
            return new Numer0nLog()
            {
                LogClass = LogClass.Opponent,
                LogType = Numer0nLogType.Time,
                Turn = null,
            };
        }
    }

    /// <summary>
    /// ハイアンドロー情報。
    /// </summary>
    public class HighAndLowInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public HighAndLowInfo() { }


        /// <summary>
        /// ハイアンドロー。
        /// </summary>
        public string HighAndLow { get; set; }
    }

    /// <summary>
    /// チェンジ情報。
    /// </summary>
    public class ChangeInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public ChangeInfo() { }


        /// <summary>
        /// チェンジする桁。
        /// </summary>
        public string ChangeDigit { get; set; }
        /// <summary>
        /// チェンジした後の値。
        /// </summary>
        public string NewValue { get; set; }
        /// <summary>
        /// チェンジする前の値。
        /// </summary>
        public string OldValue { get; set; }
    }

    /// <summary>
    /// シャッフル情報。
    /// </summary>
    public class ShuffleInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public ShuffleInfo() { }


        /// <summary>
        /// シャッフル前の数字。
        /// </summary>
        public string OldNumber { get; set; }
        /// <summary>
        /// シャッフル後の数字。
        /// </summary>
        public string NewNumber { get; set; }
    }

    /// <summary>
    /// 数字情報。
    /// </summary>
    public class NumberInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public NumberInfo() { }

        
        /// <summary>
        /// コールした数字。
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// イートで一致した数字数。
        /// </summary>
        public string Eat { get; set; }
        /// <summary>
        /// バイトで一致した数字数。
        /// </summary>
        public string Bite { get; set; }
    }

    /// <summary>
    /// ダブル情報。
    /// </summary>
    public class DoubleInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public DoubleInfo() { }


        /// <summary>
        /// ダブルを使って開示する数字の桁。
        /// </summary>
        public string OpenDigit { get; set; }
        /// <summary>
        /// ダブルを使って開示する数字の値。
        /// </summary>
        public string OpenValue { get; set; }
    }

    /// <summary>
    /// ターゲット情報。
    /// </summary>
    public class TargetInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public TargetInfo() { }


        /// <summary>
        /// ターゲットを使って開示する桁。
        /// </summary>
        public string TargetDigit { get; set; }
        /// <summary>
        /// ターゲットを使って開示する値。
        /// </summary>
        public string TargetValue { get; set; }
    }

    /// <summary>
    /// スラッシュ情報。
    /// </summary>
    public class SlashInfo
    {

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public SlashInfo() { }


        /// <summary>
        /// スラッシュを使って開示する値。
        /// </summary>
        public string SlashNumber { get; set; }
    }
}
