// A plain stand-in for the game's login, app and web servers.
// Quests and the first-play cycle: the quest list the server keeps (served as the quest JSON page),
// 2001 RQ play-cycle completion -> 2002, 1801 RQ practice results sync -> 1802, 1901 NT quest mode.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Numer0n.Core;
using Numer0n.Core.App;
using Numer0n.Core.Common;
using Numer0n.Core.Msg;

namespace Numer0n.Stubs
{
    /// <summary>One quest of the server's quest list (the fields of the quest JSON).</summary>
    public sealed class QuestRecord
    {
        public int No;
        public string Name;
        public string Title;
        /// <summary>What clears it: "win" (CPU battles won), "level", "chip", "item".</summary>
        public string Metric;
        public int Value;
        /// <summary>The item a win must have used ("Win using X"), null when any win counts.</summary>
        public string UseItem;
        /// <summary>Prize item ID ("00003" gold, "00001" ticket, "00110".."00170" items) -> number given.</summary>
        public KeyValuePair<string, int>[] Bonus;
    }

    public static class QuestService
    {
        /// <summary>
        /// The quest list. Quests 1-6 are the item lessons, won against the CPU (QuestMenuScript sends
        /// them to a CPU battle in quest mode); the later ones are counted on the user's record.
        /// </summary>
        public static readonly QuestRecord[] Quests =
        {
            Quest(1, "QUEST 1", "Win using Slash", "win", 1, "00170", "00003", 10, "00110", 1),
            Quest(2, "QUEST 2", "Win using High&Low", "win", 1, "00110", "00003", 10, "00130", 1),
            Quest(3, "QUEST 3", "Win using Double", "win", 1, "00120", "00003", 10, "00120", 1),
            Quest(4, "QUEST 4", "Win using Target", "win", 1, "00130", "00003", 10, "00150", 1),
            Quest(5, "QUEST 5", "Win using Shuffle", "win", 1, "00150", "00003", 10, "00160", 1),
            Quest(6, "QUEST 6", "Win using Change", "win", 1, "00160", "00003", 20, "00001", 1),
            Quest(7, "QUEST 7", "Reach level 5", "level", 5, null, "00003", 30, "00001", 1),
            Quest(8, "QUEST 8", "Collect 500 chips", "chip", 500, null, "00003", 50, "00001", 2),
        };

        private static QuestRecord Quest(int no, string name, string title, string metric, int value, string useItem, params object[] bonus)
        {
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            for (int i = 0; i + 1 < bonus.Length; i += 2)
            {
                list.Add(new KeyValuePair<string, int>((string)bonus[i], (int)bonus[i + 1]));
            }
            return new QuestRecord { No = no, Name = name, Title = title, Metric = metric, Value = value, UseItem = useItem, Bonus = list.ToArray() };
        }

        /// <summary>
        /// The quest JSON page (MsQuestJSONWWW), in the shape QuestMenuScript.ParseQuestJSON reads:
        /// {"ms_quest_count":"N","quest_list":[{"quest_details":{...},"quest_bonus":[{"item_id","give_number"}]}]},
        /// every value a string.
        /// </summary>
        public static string QuestJson()
        {
            var list = Quests.Select(q => new Dictionary<string, object>
            {
                { "quest_details", new Dictionary<string, string>
                    {
                        { "quest_no", q.No.ToString() },
                        { "quest_name", q.Name },
                        { "quest_title", q.Title },
                        { "clearing_value", q.Value.ToString() },
                        { "clearing_metric", q.Metric },
                    }
                },
                { "quest_bonus", q.Bonus.Select(b => new Dictionary<string, string>
                    {
                        { "item_id", b.Key },
                        { "give_number", b.Value.ToString() },
                    }).ToArray()
                },
            }).ToArray();
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "ms_quest_count", Quests.Length.ToString() },
                { "quest_list", list },
            });
        }

        /// <summary>
        /// 2001 RQ {UserID, UserName, IconID, Skipped} -> 2002: the user has finished the first-play
        /// cycle (the quest-complete check answers "1" from now on); the name and icon chosen in it are kept.
        /// </summary>
        public static bool OnPlayCycleComplete(AppServer app, GameServer owner, AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppPlayCycleCompleteRq rq = new MsgAppPlayCycleCompleteRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            string userID = session.UserID ?? header.UserID;
            string name = rq.GetStringValue("Body/UserName").Trim();
            string icon = rq.GetStringValue("Body/IconID").Trim();
            // the client sends "0" when the cycle was skipped, "1" when it was played (Numer0nApp.AppPlayCycleComplete)
            string skipped = rq.GetStringValue("Body/Skipped").Trim() == "0" ? "skipped" : "played";

            MsgAppPlayCycleCompleteCf cf = new MsgAppPlayCycleCompleteCf();
            bool known = owner.Users.WithUser(userID, user =>
            {
                if (user == null)
                {
                    return false;
                }
                user.PlayCycleComplete = true;
                if (name.Length > 0)
                {
                    user.UserName = name;
                }
                if (icon.Length == 3)
                {
                    user.IconImage = icon;
                }
                WriteResult(cf, MsgKind.APP_PLAY_CYCLE_COMPLETE_CF, user, 0, 0);
                return true;
            });
            if (!known)
            {
                owner.Log("app: 2001 from unknown user " + userID + "; ignored");
                return true;
            }
            app.Send(session, MsgKind.APP_PLAY_CYCLE_COMPLETE_CF, MsgClass.NOTIFY, userID, Wire.Finish(cf), "play cycle complete (" + skipped + ")");
            return true;
        }

        /// <summary>
        /// 1801 RQ {BattleInfo: yyyyMMddHHmmss + result ("1" win, "2" lost) + place in the batch} -> 1802:
        /// one offline CPU practice battle counted on the user's record (a win +10 chips, a loss -10), with the
        /// ticket the client spent on it (the practice table's bet, BattleScript at the battle's start).
        /// </summary>
        public static bool OnPracticeDataSync(AppServer app, GameServer owner, AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppPracticeDataSyncRq rq = new MsgAppPracticeDataSyncRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            string userID = session.UserID ?? header.UserID;
            string info = rq.GetStringValue("Body/BattleInfo").Trim();
            bool win = info.Length >= 15 && info[14] == '1';

            MsgAppPracticeDataSyncCf cf = new MsgAppPracticeDataSyncCf();
            bool known = owner.Users.WithUser(userID, user =>
            {
                if (user == null)
                {
                    return false;
                }
                user.ConfrontCount++;
                user.Ticket = Math.Max(0, user.Ticket - PracticeRoom.BetTicket);
                if (win)
                {
                    user.WinCount++;
                    user.Chip += PracticeChip;
                    user.TotalChip += PracticeChip;
                }
                else
                {
                    user.LostCount++;
                    user.Chip = Math.Max(0, user.Chip - PracticeChip);
                }
                WriteResult(cf, MsgKind.APP_PRACTICE_DATA_SYNC_CF, user, win ? PracticeChip : 0, win ? 0 : PracticeChip);
                return true;
            });
            if (!known)
            {
                owner.Log("app: 1801 from unknown user " + userID + "; ignored");
                return true;
            }
            app.Send(session, MsgKind.APP_PRACTICE_DATA_SYNC_CF, MsgClass.NOTIFY, userID, Wire.Finish(cf), "practice " + (win ? "win" : "lost") + " synced (" + info + ")");
            return true;
        }

        /// <summary>Chips won or lost by one CPU practice battle (as the client's offline result shows).</summary>
        public const int PracticeChip = PracticeBattleInfo.PracticeBattleBetChip;

        /// <summary>The practice table (CPULevelScript: room "0001" or "4001", a normal room: one ticket a battle).</summary>
        public static readonly RoomInfo PracticeRoom = new RoomInfo("0001", PracticeChip);

        /// <summary>Attack item messages (kind -> item ID); Slash (1065) and the defence items (1033) carry theirs.</summary>
        private static readonly Dictionary<string, string> ItemKinds = new Dictionary<string, string>
        {
            { MsgKind.APP_HIGH_AND_LOW_SEL, "00110" },
            { MsgKind.APP_DOUBLE_SEL, "00120" },
            { MsgKind.APP_TARGET_START_SEL, "00130" },
            { MsgKind.APP_TIME_SEL, "00140" },
        };

        /// <summary>1901 NT (no body): the user's CPU battle is a quest battle.</summary>
        public static bool OnQuestMode(GameServer owner, AppSession session, MsgHeader header)
        {
            session.QuestMode = true;
            session.QuestItems.Clear();
            owner.Log("app: user " + (session.UserID ?? header.UserID) + " plays a quest battle (1901)");
            return true;
        }

        /// <summary>An item message of a session in quest mode: its item is noted for the quest's result.</summary>
        public static void OnQuestItem(AppSession session, string kind, byte[] message)
        {
            if (!session.QuestMode)
            {
                return;
            }
            string itemID;
            if (kind == MsgKind.APP_1STEP_ITEM_SEL || kind == MsgKind.APP_DEFENCE_ITEM_USE)
            {
                MsgNumer0nBase msg = kind == MsgKind.APP_1STEP_ITEM_SEL ? new MsgApp1StepItemSelNt() : new MsgAppDefenceItemUseRe();
                msg.ClearNm();
                msg.SetByteValue(message);
                itemID = msg.GetStringValue("Body/ItemID").Trim();
            }
            else if (!ItemKinds.TryGetValue(kind, out itemID))
            {
                return;
            }
            session.QuestItems.Add(itemID);
        }

        /// <summary>
        /// The result of a quest battle (one after 1901), called under the store's lock before the result's UserInfo is
        /// written: a win counts on the user's current quest (a "win" quest) when the battle used the quest's item, if it
        /// names one; reaching its value clears it: the prize is given, the next quest becomes current (PlayerQuestLevel),
        /// and the result carries the quest clear bonus (BonusID 0005NN, which AcquistionPopup shows with the quest's name).
        /// The mark ends with the battle; the next 1901 starts its list of items anew.
        /// </summary>
        public static void OnQuestBattleResult(AppSession session, UserRecord user, MsgNumer0nBase msg, bool won)
        {
            QuestRecord quest = Quests.FirstOrDefault(q => q.No == user.QuestLevel);
            session.QuestMode = false;
            if (!won || quest == null || quest.Metric != "win" || (quest.UseItem != null && !session.QuestItems.Contains(quest.UseItem)) ||
                ++user.QuestPoint < quest.Value)
            {
                return;
            }
            const string b = "Body/BonusInfo/BonusDet/0/";
            msg.SetStringValue("Body/BonusInfo/BonusNum", "01");
            msg.SetStringValue(b + "BonusClass", "01");
            msg.SetStringValue(b + "BonusID", "0005" + quest.No.ToString("00"));
            msg.SetStringValue(b + "ItemNum", Wire.Num(quest.Bonus.Length, 2));
            for (int i = 0; i < quest.Bonus.Length; i++)
            {
                KeyValuePair<string, int> prize = quest.Bonus[i];
                msg.SetStringValue(b + "BonusItem/ItemID" + (i + 1), prize.Key);
                msg.SetStringValue(b + "BonusItem/Num" + (i + 1), Wire.Num(prize.Value, 9));
                if (prize.Key == "00003")
                {
                    user.Gold += prize.Value;
                }
                else if (prize.Key == "00001")
                {
                    user.Ticket += prize.Value;
                }
                else
                {
                    int had;
                    user.Items.TryGetValue(prize.Key, out had);
                    user.Items[prize.Key] = had + prize.Value;
                }
            }
            user.QuestLevel++;
            user.QuestPoint = 0;
        }

        /// <summary>Fills a result-family body (MsgAppGameResult) with the user's data (called under the store's lock).</summary>
        private static void WriteResult(MsgNumer0nBase msg, string kind, UserRecord user, int getChip, int lostChip)
        {
            Wire.Initialize(msg, kind, user.UserID);
            msg.SetStringValue("Body/GetTitle", new string('0', 512));
            msg.SetStringValue("Body/BonusInfo/BonusNum", "00");

            const string u = "Body/UserInfo/";
            msg.SetStringValue(u + "UserName", user.UserName);
            msg.SetStringValue(u + "FacebookID", user.FacebookID);
            msg.SetStringValue(u + "Title", user.Title);
            msg.SetStringValue(u + "ConfrontCount", Wire.Num(user.ConfrontCount, 9));
            msg.SetStringValue(u + "WinCount", Wire.Num(user.WinCount, 9));
            msg.SetStringValue(u + "LostCount", Wire.Num(user.LostCount, 9));
            msg.SetStringValue(u + "Exp", Wire.Num(user.Exp, 9));
            msg.SetStringValue(u + "AuthorityID", user.AuthorityID);
            msg.SetStringValue(u + "InviteNum", Wire.Num(user.InviteNum, 9));
            msg.SetStringValue(u + "TotalChip", Wire.Num(user.TotalChip, 9));
            msg.SetStringValue(u + "Ticket", Wire.Num(user.Ticket, 9));
            msg.SetStringValue(u + "Chip", Wire.Num(user.Chip, 9));
            msg.SetStringValue(u + "Gold", Wire.Num(user.Gold, 9));
            msg.SetStringValue(u + "Level", Wire.Num(user.Level, 3));
            msg.SetStringValue(u + "IconImage", user.IconImage);
            msg.SetStringValue(u + "LastTitle", user.LastTitle);
            msg.SetStringValue(u + "FirstLoginFlag", "0");
            msg.SetStringValue(u + "Ranking", Wire.Num(user.Ranking, 9));
            msg.SetStringValue(u + "PlayerQuestLevel", Wire.Num(user.QuestLevel, 2));
            msg.SetStringValue(u + "PlayerQuestPoint", Wire.Num(user.QuestPoint, 9));

            int i = 0;
            foreach (KeyValuePair<string, int> item in user.Items)
            {
                string p = string.Format("Body/ItemInfo/ItemInfoDet/{0}/", i);
                msg.SetStringValue(p + "ItemID", item.Key);
                msg.SetStringValue(p + "ItemClass", "01");
                msg.SetStringValue(p + "Num", Wire.Num(item.Value, 9));
                i++;
            }
            msg.SetStringValue("Body/ItemInfo/ItemNum", Wire.Num(i, 5));

            msg.SetStringValue("Body/VsResultInfo/GetExp", Wire.Num(0, 9));
            msg.SetStringValue("Body/VsResultInfo/GetChip", Wire.Num(getChip, 9));
            msg.SetStringValue("Body/VsResultInfo/LostChip", Wire.Num(lostChip, 9));
            msg.SetStringValue("Body/LevelUpInfo/AfterLevel", Wire.Num(user.Level, 3));

            // the client replaces its room master with this list
            Numer0n.Core.Ms.MsRoom rooms = MasterData.Create().MsRoom;
            int count = Math.Min(rooms.Items.Count, 50);
            msg.SetStringValue("Body/MsRoom/MsRoomNum", Wire.Num(count, 3));
            for (int r = 0; r < count; r++)
            {
                string p = string.Format("Body/MsRoom/MsRoomDet/{0}/", r);
                msg.SetStringValue(p + "RoomID", rooms.Items[r].RoomID);
                msg.SetStringValue(p + "Bet", Wire.Num(rooms.Items[r].Bet, 9));
                msg.SetStringValue(p + "StartDate", Wire.Date(rooms.Items[r].StartDate));
                msg.SetStringValue(p + "EndDate", Wire.Date(rooms.Items[r].EndDate));
            }
        }
    }
}
