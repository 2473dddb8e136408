/*
 * Builds a GameInfo already filled with a fixed sample opponent and turn 1, so opponent data and
 * opponent item methods work without assigning OpponentInfo separately.
 */
using System;

namespace Numer0n.Core.App
{
    public class TestGameInfo : GameInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        public TestGameInfo()
            : base()
        {
            // The base constructor leaves OpponentInfo null; creating it here lets the opponent
            // item methods decrement counts.
            this.OpponentInfo = new PlayerInfo();
            this.OpponentInfo.Chip = 1000;
            this.OpponentInfo.ConfrontCount = 100;
            this.OpponentInfo.Exp = 200;
            this.OpponentInfo.FacebookID = null;
            this.OpponentInfo.FirstLogin = false;
            this.OpponentInfo.Gold = 10;
            this.OpponentInfo.IconImage = "001";
            this.OpponentInfo.InvitationNum = 1;
            // Only the Change, Double and HighAndLow counts are set here.
            this.OpponentInfo.Item.Change = 1;
            this.OpponentInfo.Item.Double = 1;
            this.OpponentInfo.Item.HighAndLow = 1;
            this.OpponentInfo.LastTitle = "001";
            this.OpponentInfo.Level = 10;
            this.OpponentInfo.LostCount = 60;
            this.OpponentInfo.PlayerAuth = PlayerAuth.General;
            this.OpponentInfo.PlayerKind = PlayerKind.Numer0n;
            this.OpponentInfo.Ranking = 100;
            this.OpponentInfo.Ticket = 5;
            this.OpponentInfo.Title = new string('0', 512);
            this.OpponentInfo.TotalChipCount = 12345;
            this.OpponentInfo.UserID = "1234567890";
            this.OpponentInfo.UserName = "TestPlayer";
            this.OpponentInfo.WinCount = 40;
            // This stores 1, but Turn still reads 0 because the base constructor leaves GameOrder
            // as Pending.
            this.Turn = 1;
        }
    }
}
