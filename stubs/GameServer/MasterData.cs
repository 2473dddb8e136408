// A plain stand-in for the game's login, app and web servers.
// Master data sent with every login answer: MockInfo's tables, written into MsgNumer0nLoginCf's
// loop groups in the formats Numer0nLogin.CreateMsManager parses.
using System;
using Numer0n.Core;
using Numer0n.Core.Common;
using Numer0n.Core.Ms;
using Numer0n.Core.Msg;

namespace Numer0n.Stubs
{
    /// <summary>
    /// Builds the master data from MockInfo. When MockInfo has no game settings, it adds fixed
    /// defaults. When no room ID begins with "4", it adds a copy of each room whose ID begins with
    /// "000", with the first character changed to "4". Write puts each table into the login answer
    /// as a counter written with Wire.Num at a fixed width, followed by one Det row per item. Each
    /// table is cut at its own row limit: 50, 20, 300, 200, 100, 50 and 512, in the order written.
    /// WriteEmpty sets all seven counters to zero for refusals.
    /// </summary>
    public static class MasterData
    {
        /// <summary>
        /// The master data: MockInfo's MsInfo, MsGold, MsPrice, MsLevel, MsRoom and MsTitle,
        /// game settings (MockInfo has none) with the values the client uses by default, and
        /// 4-digit rooms (MockInfo has none) with the bets of 0001-0004.
        /// </summary>
        public static MsManager Create()
        {
            MsManager mgr = new MockInfo().MsManager;
            if (mgr.MsGameSetting.Items.Count == 0)
            {
                AddDefaultGameSettings(mgr.MsGameSetting);
            }
            if (!mgr.MsRoom.Items.Exists(room => room.RoomID.StartsWith("4")))
            {
                AddFourDigitRooms(mgr.MsRoom);
            }
            return mgr;
        }

        /// <summary>
        /// Rooms 4001-4004, copies of the chip rooms 0001-0004 (bets and dates): the client plays 4 digits in
        /// rooms whose ID begins with "4" (RoomScript2.PopulateRoomInfoArray, BattleScript.Start).
        /// </summary>
        private static void AddFourDigitRooms(MsRoom room)
        {
            foreach (MsRoomItem chipRoom in room.Items.FindAll(r => r.RoomID.StartsWith("000")))
            {
                MsRoomItem item = new MsRoomItem();
                item.RoomID = "4" + chipRoom.RoomID.Substring(1);
                item.Bet = chipRoom.Bet;
                item.StartDate = chipRoom.StartDate;
                item.EndDate = chipRoom.EndDate;
                room.Items.Add(item);
            }
        }

        /// <summary>
        /// Category "0001": battle times in milliseconds (BattleScript.Start, RoomScript2, CPULevelScript).
        /// Category "0002": shop upper limits and how many of each battle item a user may hold (ShopScript2.Start).
        /// </summary>
        private static void AddDefaultGameSettings(MsGameSetting setting)
        {
            DateTime start = new DateTime(2012, 1, 1, 0, 0, 0);
            DateTime end = new DateTime(2100, 12, 23, 23, 59, 59);
            string[,] rows = new string[,]
            {
                { "0001", MsSettingConst.SetNumberTime, "10000" },
                { "0001", MsSettingConst.DefenceItemUseTime, "10000" },
                { "0001", MsSettingConst.OffenceTime, "20000" },
                { "0001", MsSettingConst.ShowEatBiteTime, "2000" },
                { "0001", MsSettingConst.TurnNotifyTime, "2000" },
                { "0001", MsSettingConst.ItemThinkTime, "10000" },
                { "0001", MsSettingConst.ContinueWaitTime, "40000" },
                { "0002", MsSettingConst.TicketUpperLimit, "999999999" },
                { "0002", MsSettingConst.ChipUpperLimit, "999999999" },
                { "0002", MsSettingConst.GoldUpperLimit, "999999999" },
                { "0002", MsSettingConst.HighLowLimit, "99" }, // most High&Low a user may hold (the shop checks it)
                { "0002", MsSettingConst.DoubleLimit, "99" },
                { "0002", MsSettingConst.TargetLimit, "99" },
                { "0002", MsSettingConst.TimeLimit, "99" },
                { "0002", MsSettingConst.ShuffleLimit, "99" },
                { "0002", MsSettingConst.ChangeLimit, "99" },
                { "0002", MsSettingConst.SlashLimit, "99" },
            };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                MsGameSettingItem item = new MsGameSettingItem();
                item.CategoryID = rows[i, 0];
                item.SettingID = rows[i, 1];
                item.Priority = 1;
                item.Value = rows[i, 2];
                item.StartDate = start;
                item.EndDate = end;
                setting.Items.Add(item);
            }
        }

        /// <summary>Writes every table into the message (counters, then one Det row per item).</summary>
        public static void Write(MsgNumer0nLoginCf msg, MsManager mgr)
        {
            int count = Math.Min(mgr.MsInfo.Items.Count, 50);
            msg.SetStringValue("Body/MsInfo/MsInfoNum", Wire.Num(count, 2));
            for (int i = 0; i < count; i++)
            {
                MsInfoItem item = mgr.MsInfo.Items[i];
                string p = string.Format("Body/MsInfo/MsInfoDet/{0}/", i);
                msg.SetStringValue(p + "FileName", item.FileName);
                msg.SetStringValue(p + "DetFileName", item.DetFileName);
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }

            count = Math.Min(mgr.MsGold.Items.Count, 20);
            msg.SetStringValue("Body/MsGold/MsGoldNum", Wire.Num(count, 2));
            for (int i = 0; i < count; i++)
            {
                MsGoldItem item = mgr.MsGold.Items[i];
                string p = string.Format("Body/MsGold/MsGoldDet/{0}/", i);
                msg.SetStringValue(p + "ProductID", item.ProductID);
                msg.SetStringValue(p + "Price", Wire.Num(item.Price, 9));
                msg.SetStringValue(p + "Num", Wire.Num(item.Num, 9));
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }

            count = Math.Min(mgr.MsPrice.Items.Count, 300);
            msg.SetStringValue("Body/MsPrice/MsPriceNum", Wire.Num(count, 3));
            for (int i = 0; i < count; i++)
            {
                MsPriceItem item = mgr.MsPrice.Items[i];
                string p = string.Format("Body/MsPrice/MsPriceDet/{0}/", i);
                msg.SetStringValue(p + "ItemID", item.ItemID);
                msg.SetStringValue(p + "SubID", item.SubID);
                msg.SetStringValue(p + "ItemClass", item.ItemClass);
                msg.SetStringValue(p + "Sort", Wire.Num(item.Sort, 4));
                msg.SetStringValue(p + "Priority", Wire.Num(item.Priority, 3));
                msg.SetStringValue(p + "MonetaryUnit", item.MonetaryUnit);
                msg.SetStringValue(p + "Price", Wire.Num(item.Price, 9));
                msg.SetStringValue(p + "Num", Wire.Num(item.Num, 9));
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }

            count = Math.Min(mgr.MsLevel.Items.Count, 200);
            msg.SetStringValue("Body/MsLevel/MsLevelNum", Wire.Num(count, 3));
            for (int i = 0; i < count; i++)
            {
                MsLevelItem item = mgr.MsLevel.Items[i];
                string p = string.Format("Body/MsLevel/MsLevelDet/{0}/", i);
                msg.SetStringValue(p + "Level", Wire.Num(item.Level, 3));
                msg.SetStringValue(p + "Low", Wire.Num(item.Low, 9));
                msg.SetStringValue(p + "High", Wire.Num(item.High, 9));
            }

            count = Math.Min(mgr.MsGameSetting.Items.Count, 100);
            msg.SetStringValue("Body/MsGameSetting/MsGameSettingNum", Wire.Num(count, 3));
            for (int i = 0; i < count; i++)
            {
                MsGameSettingItem item = mgr.MsGameSetting.Items[i];
                string p = string.Format("Body/MsGameSetting/MsGameSettingDet/{0}/", i);
                msg.SetStringValue(p + "CategoryID", item.CategoryID);
                msg.SetStringValue(p + "SettingID", item.SettingID);
                msg.SetStringValue(p + "Priority", Wire.Num(item.Priority, 3));
                msg.SetStringValue(p + "Value", item.Value);
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }

            count = Math.Min(mgr.MsRoom.Items.Count, 50);
            msg.SetStringValue("Body/MsRoom/MsRoomNum", Wire.Num(count, 3));
            for (int i = 0; i < count; i++)
            {
                MsRoomItem item = mgr.MsRoom.Items[i];
                string p = string.Format("Body/MsRoom/MsRoomDet/{0}/", i);
                msg.SetStringValue(p + "RoomID", item.RoomID);
                msg.SetStringValue(p + "Bet", Wire.Num(item.Bet, 9));
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }

            count = Math.Min(mgr.MsTitle.Items.Count, 512);
            msg.SetStringValue("Body/MsTitle/MsTitleNum", Wire.Num(count, 3));
            for (int i = 0; i < count; i++)
            {
                MsTitleItem item = mgr.MsTitle.Items[i];
                string p = string.Format("Body/MsTitle/MsTitleDet/{0}/", i);
                msg.SetStringValue(p + "TitleID", Wire.Num(item.TitleID, 3));
                msg.SetStringValue(p + "Category", Wire.Num(item.Category, 3));
                msg.SetStringValue(p + "StartDate", Wire.Date(item.StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(item.EndDate));
            }
        }

        /// <summary>Sets every master-data counter to zero (for refusals).</summary>
        public static void WriteEmpty(MsgNumer0nLoginCf msg)
        {
            msg.SetStringValue("Body/MsInfo/MsInfoNum", "00");
            msg.SetStringValue("Body/MsGold/MsGoldNum", "00");
            msg.SetStringValue("Body/MsPrice/MsPriceNum", "000");
            msg.SetStringValue("Body/MsLevel/MsLevelNum", "000");
            msg.SetStringValue("Body/MsGameSetting/MsGameSettingNum", "000");
            msg.SetStringValue("Body/MsRoom/MsRoomNum", "000");
            msg.SetStringValue("Body/MsTitle/MsTitleNum", "000");
        }
    }
}
