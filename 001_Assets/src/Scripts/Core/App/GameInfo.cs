/*
 * Keeps the state of one match between the player and an opponent: both secret numbers, a log list
 * per side, item-availability flags per side, the turn counter and result data. Each action method
 * builds one entry with a Numer0nLog factory and appends it to PlayerLog or OpponentLog. Item
 * methods, except the two DoubleFor ones, then clear the matching PlayerHasItemInfo or
 * OpponentHasItemInfo flag. The opponent's item methods also decrement the same-named count in
 * OpponentInfo.Item. PlayerNumber and OpponentNumber must be set before any call that scores or
 * reveals digits, and OpponentInfo must be assigned before any opponent item method.
 */
using System;
using System.Collections.Generic;

using Numer0n.Core.Common;

namespace Numer0n.Core.App
{
    /// <summary>
    /// ゲーム情報。
    /// </summary>
    public class GameInfo
    {
        /// <summary>
        /// プレイヤーのログ。
        /// </summary>
        private List<Numer0nLog> lstPlayerLog;
        /// <summary>
        /// 相手のログ。
        /// </summary>
        private List<Numer0nLog> lstOpponentLog;
        /// <summary>
        /// プレイヤーの先行コール数字キュー。
        /// </summary>
        private Queue<string> playerPendingCallQueue;
        /// <summary>
        /// ターン。
        /// </summary>
        private int intTurn;

        /// <summary>
        /// コンストラクター。
        /// </summary>
        public GameInfo()
        {
            // Both logs start empty and are never replaced, so the PlayerLog and OpponentLog
            // getters always return these same instances.
            this.lstPlayerLog = new List<Numer0nLog>();
            this.lstOpponentLog = new List<Numer0nLog>();
            // Assigned through the property setter, which only stores the reference; callers may
            // swap in another queue later.
            this.PlayerPendingCallQueue = new Queue<string>();
            // Both flag sets start as fresh objects. OpponentInfo is not created here and stays
            // null until assigned, so every opponent item method that decrements a count would
            // throw before then.
            this.PlayerHasItemInfo = new PlayerHasItemInfo();
            this.OpponentHasItemInfo = new PlayerHasItemInfo();
            // Starting as Pending makes Turn read 0 no matter what intTurn holds, until GameOrder
            // is changed.
            this.GameOrder = GameOrder.Pending;
            this.intTurn = 0;
        }


        /// <summary>
        /// 対戦相手情報。
        /// </summary>
        public PlayerInfo OpponentInfo { get; set; }
        /// <summary>
        /// ゲームの順番。
        /// </summary>
        public GameOrder GameOrder { get; set; }
        /// <summary>
        /// ターン。
        /// </summary>
        public int Turn
        {
            get
            {
                // Example: with GameOrder Pending and intTurn 5 this returns 0; with any other
                // GameOrder it returns 5.
                return this.GameOrder == App.GameOrder.Pending ? 0 : this.intTurn;
            }
            set
            {
                // Values of 100 or more wrap to 1, so Turn = 100 and Turn = 250 both store 1.
                // Values below 100, including negatives, are stored as given.
                if (value >= 100)
                {
                    this.intTurn = 1;
                }
                else
                {
                    this.intTurn = value;
                }
            }
        }
        /// <summary>
        /// 相手の手札を推測するデータ。
        /// </summary>
        public OpponentBookmark OpponentBookmark { get; set; }
        /// <summary>
        /// プレイヤーの数字。
        /// </summary>
        public string PlayerNumber { get; set; }
        /// <summary>
        /// 対戦相手の数字。
        /// </summary>
        public string OpponentNumber { get; set; }
        /// <summary>
        /// プレイヤーのアイテム所有情報。
        /// </summary>
        public PlayerHasItemInfo PlayerHasItemInfo { get; set; }
        /// <summary>
        /// 対戦相手のアイテム所有情報。
        /// </summary>
        public PlayerHasItemInfo OpponentHasItemInfo { get; private set; }
        /// <summary>
        /// プレイヤーのログ情報。
        /// </summary>
        public List<Numer0nLog> PlayerLog
        {
            get
            {
                // Returns the backing list itself, so entries added through this property are part
                // of this object's log.
                return this.lstPlayerLog;
            }
        }
        /// <summary>
        /// 対戦相手のログ情報。
        /// </summary>
        public List<Numer0nLog> OpponentLog
        {
            get
            {
                return this.lstOpponentLog;
            }
        }
        /// <summary>
        /// プレイヤーの先行コールキュー。
        /// </summary>
        public Queue<string> PlayerPendingCallQueue
        {
            get
            {
                return this.playerPendingCallQueue;
            }
            set
            {
                this.playerPendingCallQueue = value;
            }
        }
        /// <summary>
        /// 勝敗リザルト情報。
        /// </summary>
        public BonusTitleInfo ResultInfo { get; set; }



        // ゲーム進行

        /// <summary>
        /// プレイヤーが数字をコールする。
        /// </summary>
        /// <param name="strNumber">コールした数字。</param>
        /// <param name="bolShowTurn">ターンを表示するかどうか。</param>
        public void PlayerCallNumber(string strNumber, bool bolShowTurn)
        {
            // Scores the guess against OpponentNumber. Turn is read through its getter, so a call
            // made while GameOrder is Pending is logged with turn 0, and bolShowTurn false leaves
            // the entry's turn null.
            Numer0nLog ngLog = Numer0nLog.CreatePlayerCallNumber(
                                                                this.Turn,
                                                                this.OpponentNumber,
                                                                strNumber,
                                                                bolShowTurn
                                                                );
            this.PlayerLog.Add(ngLog);
        }

        /// <summary>
        /// 対戦相手が数字をコールする。
        /// </summary>
        /// <param name="strNumber">コールした数字。</param>
        /// <param name="bolShowTurn">ターンを表示するかどうか。</param>
        public void OpponentCallNumber(string strNumber, bool bolShowTurn)
        {
            // Mirror of PlayerCallNumber: the opponent's guess is scored against PlayerNumber and
            // stored in OpponentLog.
            Numer0nLog ngLog = Numer0nLog.CreateOpponentCallNumber(
                                                                this.Turn,
                                                                this.PlayerNumber,
                                                                strNumber,
                                                                bolShowTurn
                                                                );
            this.OpponentLog.Add(ngLog);
        }

        /// <summary>
        /// 対戦相手がシャッフルする。
        /// </summary>
        /// <param name="strOldNumber">シャッフル前の数字。</param>
        /// <param name="strNewNumber">シャッフル後の数字。</param>
        public void OpponentShuffle(string strOldNumber, string strNewNumber)
        {
            Numer0nLog ngLog = Numer0nLog.CreateOpponentShuffle(strOldNumber, strNewNumber);
            // The opponent's shuffle entry is appended to PlayerLog, while the player's own
            // shuffle and change entries go to OpponentLog.
            this.PlayerLog.Add(ngLog);
            this.OpponentHasItemInfo.Shuffle = false;
            // OpponentInfo must be non-null here. The count is decremented with no lower bound, so
            // repeated use keeps going below zero.
            this.OpponentInfo.Item.Shuffle--;
        }

        /// <summary>
        /// 対戦相手がチェンジをする。
        /// </summary>
        /// <param name="strChangeDigit">チェンジする桁。</param>
        /// <param name="strOldValue">チェンジ前の値。</param>
        /// <param name="strNewValue">チェンジ後の値。</param>
        public void OpponentChange(string strChangeDigit, string strOldValue, string strNewValue)
        {
            Numer0nLog ngLog = Numer0nLog.CreateOpponentChange(strChangeDigit, strOldValue, strNewValue);
            // Like OpponentShuffle, the opponent's change entry is stored in PlayerLog, with the
            // digit and both values passed through unchanged.
            this.PlayerLog.Add(ngLog);
            this.OpponentHasItemInfo.Change = false;
            this.OpponentInfo.Item.Change--;
        }

        /// <summary>
        /// プレイヤーがハイアンドローをする。
        /// </summary>
        public void PlayerHighAndLow()
        {
            // The high/low pattern is computed from OpponentNumber inside the factory, so
            // OpponentNumber must be set before this call.
            Numer0nLog ngLog = Numer0nLog.CreatePlayerHighAndLow(this.OpponentNumber);
            this.PlayerLog.Add(ngLog);
            // Player item methods only clear a flag; unlike the opponent methods, they change no
            // count in a PlayerInfo.
            this.PlayerHasItemInfo.HighAndLow = false;
        }

        /// <summary>
        /// プレイヤーがダブルをする。
        /// </summary>
        public void PlayerDouble()
        {
            // The entry carries an empty DoubleInfo; the revealed digit is logged separately by
            // the DoubleFor methods.
            Numer0nLog ngLog = Numer0nLog.CreatePlayerDouble();
            this.PlayerLog.Add(ngLog);
            this.PlayerHasItemInfo.Double = false;
        }

        /// <summary>
        /// プレイヤーがダブルをして対戦相手から桁情報を引き出す。
        /// </summary>
        /// <param name="strOpenDigit">引き出す桁。</param>
        public void PlayerDoubleForOpponent(string strOpenDigit)
        {
            // Looks up the digit in the player's own number and logs it in OpponentLog. No flag is
            // cleared here; clearing the Double flag is left to PlayerDouble.
            string strValue = Numer0nCommon.GetDigitValue(strOpenDigit, this.PlayerNumber);
            Numer0nLog ngLog = Numer0nLog.CreatePlayerDoubleForOpponent(strOpenDigit, strValue);
            this.OpponentLog.Add(ngLog);
        }

        /// <summary>
        /// プレイヤーがターゲットをして対戦相手から値情報を引き出す。
        /// </summary>
        /// <param name="strTargetValue">引き出す値。</param>
        public void PlayerTarget(string strTargetValue)
        {
            // Passes OpponentNumber and the requested value to Numer0nCommon.GetValueDigit, and
            // records its result as the revealed digit.
            string strDigit = Numer0nCommon.GetValueDigit(this.OpponentNumber, strTargetValue);
            Numer0nLog ngLog = Numer0nLog.CreatePlayerTarget(strTargetValue, strDigit);
            this.PlayerLog.Add(ngLog);
            this.PlayerHasItemInfo.Target = false;
        }

        /// <summary>
        /// プレイヤーが自分の時間を戻す。
        /// </summary>
        public void PlayerTime()
        {
            // A time entry carries no detail object; only the Time flag is cleared.
            Numer0nLog ngLog = Numer0nLog.CreatePlayerTime();
            this.PlayerLog.Add(ngLog);
            this.PlayerHasItemInfo.Time = false;
        }

        /// <summary>
        /// プレイヤーがスラッシュをして対戦相手から値の差を引き出す。
        /// </summary>
        public void PlayerSlash()
        {
            // The largest-minus-smallest digit value of OpponentNumber is computed inside the
            // factory.
            Numer0nLog ngLog = Numer0nLog.CreatePlayerSlash(this.OpponentNumber);
            this.PlayerLog.Add(ngLog);
            this.PlayerHasItemInfo.Slash = false;
        }

        /// <summary>
        /// プレイヤーがシャッフルをする。
        /// </summary>
        /// <param name="strOldNumber">シャッフル前の正しい数字。</param>
        /// <param name="strNewNumber">シャッフル後の数字。</param>
        public void PlayerShuffle(string strOldNumber, string strNewNumber)
        {
            Numer0nLog ngLog = Numer0nLog.CreatePlayerShuffle(strOldNumber, strNewNumber);
            // The player's shuffle is written to OpponentLog with both the old and the new number.
            this.OpponentLog.Add(ngLog);
            this.PlayerHasItemInfo.Shuffle = false;
        }

        /// <summary>
        /// プレイヤーがチェンジをする。
        /// </summary>
        /// <param name="strChangeDigit">チェンジする桁。</param>
        /// <param name="strOldValue">チェンジ前の値。</param>
        /// <param name="strNewValue">チェンジ後の値。</param>
        public void PlayerChange(string strChangeDigit, string strOldValue, string strNewValue)
        {
            Numer0nLog ngLog = Numer0nLog.CreatePlayerChange(strChangeDigit, strOldValue, strNewValue);
            this.OpponentLog.Add(ngLog);
            this.PlayerHasItemInfo.Change = false;
        }

        /// <summary>
        /// 対戦相手がハイアンドローをする。
        /// </summary>
        public void OpponentHighAndLow()
        {
            Numer0nLog ngLog = Numer0nLog.CreateOpponentHighAndLow(this.PlayerNumber);
            this.OpponentLog.Add(ngLog);
            this.OpponentHasItemInfo.HighAndLow = false;
            // HighAndLow, Double, Target, Time and Slash each clear the opponent's flag and then
            // decrement the same-named count, in that order.
            this.OpponentInfo.Item.HighAndLow--;
        }

        /// <summary>
        /// 対戦相手がダブルをする。
        /// </summary>
        public void OpponentDouble()
        {
            Numer0nLog ngLog = Numer0nLog.CreateOpponentDouble();
            this.OpponentLog.Add(ngLog);
            this.OpponentHasItemInfo.Double = false;
            this.OpponentInfo.Item.Double--;
        }

        /// <summary>
        /// 対戦相手がダブルをして対戦相手から桁情報を引き出す。
        /// </summary>
        /// <param name="strOpenDigit">引き出す桁。</param>
        public void OpponentDoubleForPlayer(string strOpenDigit)
        {
            // Mirror of PlayerDoubleForOpponent: reads from OpponentNumber, logs into PlayerLog,
            // and clears no flag.
            string strValue = Numer0nCommon.GetDigitValue(strOpenDigit, this.OpponentNumber);
            Numer0nLog ngLog = Numer0nLog.CreateOpponentDoubleForPlayer(strOpenDigit, strValue);
            this.PlayerLog.Add(ngLog);
        }

        /// <summary>
        /// 対戦相手がターゲットをして対戦相手から値情報を引き出す。
        /// </summary>
        /// <param name="strTargetValue">引き出す値。</param>
        public void OpponentTarget(string strTargetValue)
        {
            // Uses PlayerNumber, so the opponent's target reveals the digit for a value within the
            // player's number.
            string strDigit = Numer0nCommon.GetValueDigit(this.PlayerNumber, strTargetValue);
            Numer0nLog ngLog = Numer0nLog.CreateOpponentTarget(strTargetValue, strDigit);
            this.OpponentLog.Add(ngLog);
            this.OpponentHasItemInfo.Target = false;
            this.OpponentInfo.Item.Target--;
        }

        /// <summary>
        /// 対戦相手が自分の時間を戻す。
        /// </summary>
        public void OpponentTime()
        {
            Numer0nLog ngLog = Numer0nLog.CreateOpponentTime();
            this.OpponentLog.Add(ngLog);
            this.OpponentHasItemInfo.Time = false;
            this.OpponentInfo.Item.Time--;
        }

        /// <summary>
        /// 対戦相手がスラッシュをして対戦相手から値の差を引き出す。
        /// </summary>
        public void OpponentSlash()
        {
            // The slash value is taken from PlayerNumber and stored in OpponentLog before the flag
            // and count are updated.
            Numer0nLog ngLog = Numer0nLog.CreateOpponentSlash(this.PlayerNumber);
            this.OpponentLog.Add(ngLog);
            this.OpponentHasItemInfo.Slash = false;
            this.OpponentInfo.Item.Slash--;
        }
    }

    /// <summary>
    /// ゲーム結果情報。
    /// </summary>
    public class GameResultInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public GameResultInfo() { }

        /// <summary>
        /// 経験値。
        /// </summary>
        public int GetExp { get; set; }
        /// <summary>
        /// 所有チップ。
        /// </summary>
        public int GetChip { get; set; }
        /// <summary>
        /// 失ったチップ。
        /// </summary>
        public int LostChip { get; set; }
    }
}
