// A plain stand-in for the game's login, app and web servers.
// The app server's answers for the menus: the daily login bonus in 1001 CF, icon and name changes
// (1081, 1082), the chip and gold-room rankings (1083, 1086) and unconfirmed rewards (1201).
using System;
using System.Collections.Generic;
using System.Linq;
using Numer0n.Core;
using Numer0n.Core.Common;
using Numer0n.Core.Msg;

namespace Numer0n.Stubs
{
    public sealed partial class AppServer
    {
        /// <summary>BonusID of the normal (daily) login bonus (AcquistionPopup.DrawBonus).</summary>
        public const string LoginBonusID = "000002";
        /// <summary>The daily login bonus: one ticket (item "00001").</summary>
        public const string LoginBonusItemID = "00001";
        public const int LoginBonusNum = 1;

        /// <summary>Rows the ranking answers carry (RankingDet has 100).</summary>
        public const int RankingRows = 100;

        /// <summary>1082 CF ErrorCode for a name that is empty or held by another user (MessageBox.DUPLICATE_USERNAME_ERR).</summary>
        public const string ErrorUserName = MessageBox.DUPLICATE_USERNAME_ERR;
        /// <summary>1081 CF ErrorCode for an icon ID that is not 3 digits.</summary>
        public const string ErrorIcon = "0002";

        /// <summary>
        /// 1001 CF BonusInfo: the first connect of each day gives the login bonus (one ticket), added to
        /// the user before its UserInfo is written; later connects that day carry no bonus.
        /// </summary>
        private static void WriteLoginBonus(MsgAppConnectCf cf, UserRecord user)
        {
            if (user.LoginBonusDate == DateTime.Today)
            {
                cf.SetStringValue("Body/BonusInfo/BonusNum", "00");
                return;
            }
            user.LoginBonusDate = DateTime.Today;
            user.Ticket += LoginBonusNum;

            const string b = "Body/BonusInfo/BonusDet/0/";
            cf.SetStringValue("Body/BonusInfo/BonusNum", "01");
            cf.SetStringValue(b + "BonusClass", "01");
            cf.SetStringValue(b + "BonusID", LoginBonusID);
            cf.SetStringValue(b + "ItemNum", "01");
            cf.SetStringValue(b + "BonusItem/ItemID1", LoginBonusItemID);
            cf.SetStringValue(b + "BonusItem/Num1", Wire.Num(LoginBonusNum, 9));
        }

        /// <summary>1081 RQ {UserID, IconID} -> 1081 CF: the user's icon becomes IconID (3 digits).</summary>
        private bool OnChangeIcon(AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppChangeIconRq rq = new MsgAppChangeIconRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            string iconID = rq.GetStringValue("Body/IconID").Trim();
            string userID = session.UserID ?? header.UserID;

            bool ok = iconID.Length == 3 && iconID.All(char.IsDigit) && _owner.Users.WithUser(userID, user =>
            {
                if (user == null)
                {
                    return false;
                }
                user.IconImage = iconID;
                return true;
            });
            return SendResult(session, new MsgAppChangeIconCf(), MsgKind.APP_CHANGE_ICON, userID, ok ? null : ErrorIcon, "icon " + iconID);
        }

        /// <summary>1082 RQ {UserID, UserName} -> 1082 CF: the user's name, unless it is empty or another user's.</summary>
        private bool OnChangeUserName(AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppChangeUserNameRq rq = new MsgAppChangeUserNameRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            string name = rq.GetStringValue("Body/UserName").Trim();
            string userID = session.UserID ?? header.UserID;

            bool ok = name.Length > 0 && _owner.Users.WithAll(users =>
            {
                UserRecord self = users.FirstOrDefault(u => u.UserID == userID);
                if (self == null || users.Any(u => u != self && u.UserName == name))
                {
                    return false;
                }
                self.UserName = name;
                return true;
            });
            return SendResult(session, new MsgAppChangeUserNameCf(), MsgKind.APP_CHANGE_USER_NAME, userID, ok ? null : ErrorUserName, "name '" + name + "'");
        }

        /// <summary>A CF with Result and ErrorCode: "OK" when errorCode is null, else "NG" and the code.</summary>
        private bool SendResult(AppSession session, MsgNumer0nBase cf, string kind, string userID, string errorCode, string note)
        {
            Wire.Initialize(cf, kind, userID);
            cf.SetStringValue("Body/Result", errorCode == null ? "OK" : "NG");
            cf.SetStringValue("Body/ErrorCode", errorCode ?? "0000");
            Send(session, kind, MsgClass.CONFIRM, userID, Wire.Finish(cf), (errorCode == null ? "OK: " : "NG " + errorCode + ": ") + note);
            return true;
        }

        /// <summary>
        /// Rank of each user in order of a score (highest first): users with equal scores share a rank,
        /// and the next rank counts all users before it (1, 2, 2, 4).
        /// </summary>
        public static List<KeyValuePair<int, UserRecord>> Rank(IEnumerable<UserRecord> users, Func<UserRecord, long> score)
        {
            List<UserRecord> ordered = users.OrderByDescending(score).ThenBy(u => u.UserID, StringComparer.Ordinal).ToList();
            List<KeyValuePair<int, UserRecord>> ranked = new List<KeyValuePair<int, UserRecord>>();
            for (int i = 0; i < ordered.Count; i++)
            {
                int rank = i > 0 && score(ordered[i]) == score(ordered[i - 1]) ? ranked[i - 1].Key : i + 1;
                ranked.Add(new KeyValuePair<int, UserRecord>(rank, ordered[i]));
            }
            return ranked;
        }

        /// <summary>1083 RQ -> 1083 CF: the top RankingRows users by chips held.</summary>
        private bool OnChipRanking(AppSession session, MsgHeader header)
        {
            string userID = session.UserID ?? header.UserID;
            MsgAppGetRankingInfoCf cf = new MsgAppGetRankingInfoCf();
            Wire.Initialize(cf, MsgKind.APP_GET_RANKING, userID);
            int rows = _owner.Users.WithAll(users =>
            {
                List<KeyValuePair<int, UserRecord>> ranked = Rank(users, u => u.Chip);
                int n = Math.Min(ranked.Count, RankingRows);
                for (int i = 0; i < n; i++)
                {
                    string p = string.Format("Body/RankingDet/{0}/", i);
                    cf.SetStringValue(p + "Ranking", Wire.Num(ranked[i].Key, 3));
                    cf.SetStringValue(p + "UserName", ranked[i].Value.UserName);
                    cf.SetStringValue(p + "ChipNum", Wire.Num(ranked[i].Value.Chip, 9));
                }
                return n;
            });
            Send(session, MsgKind.APP_GET_RANKING, MsgClass.CONFIRM, userID, Wire.Finish(cf), rows + " users");
            return true;
        }

        /// <summary>1086 RQ -> 1086 CF: the users who played in the gold room, by gold-room wins.</summary>
        private bool OnGoldRoomRanking(AppSession session, MsgHeader header)
        {
            string userID = session.UserID ?? header.UserID;
            MsgAppGetGoldRoomRankingInfoCf cf = new MsgAppGetGoldRoomRankingInfoCf();
            Wire.Initialize(cf, MsgKind.APP_GET_GOLD_ROOM_RANKING, userID);
            int rows = _owner.Users.WithAll(users =>
            {
                List<KeyValuePair<int, UserRecord>> ranked = Rank(users.Where(u => u.GoldRoomBattleCount > 0), u => u.GoldRoomWinCount);
                int n = Math.Min(ranked.Count, RankingRows);
                for (int i = 0; i < n; i++)
                {
                    string p = string.Format("Body/RankingDet/{0}/", i);
                    cf.SetStringValue(p + "Ranking", Wire.Num(ranked[i].Key, 3));
                    cf.SetStringValue(p + "UserName", ranked[i].Value.UserName);
                    cf.SetStringValue(p + "WinCount", Wire.Num(ranked[i].Value.GoldRoomWinCount, 9));
                    cf.SetStringValue(p + "TotalCount", Wire.Num(ranked[i].Value.GoldRoomBattleCount, 9));
                }
                return n;
            });
            Send(session, MsgKind.APP_GET_GOLD_ROOM_RANKING, MsgClass.CONFIRM, userID, Wire.Finish(cf), rows + " users");
            return true;
        }

        /// <summary>
        /// 1201 RQ -> 1201 CF: rewards not yet confirmed. They come from the offer wall and invitations,
        /// which the stand-ins never pay, so there are none: zero counts, the user's gold and items.
        /// </summary>
        private bool OnUnconfirmedReward(AppSession session, MsgHeader header)
        {
            string userID = session.UserID ?? header.UserID;
            MsgAppUnconfirmedRewardResultCf cf = new MsgAppUnconfirmedRewardResultCf();
            Wire.Initialize(cf, MsgKind.APP_UNCONFIRMED_REWARD_RESULT, userID);
            cf.SetStringValue("Body/GaveItemKind", RewardItemKind);
            cf.SetStringValue("Body/ItemUnconfirmedNum", Wire.Num(0, 9));
            cf.SetStringValue("Body/ItemGaveNum", Wire.Num(0, 9));
            cf.SetStringValue("Body/GoldUnconfirmedNum", Wire.Num(0, 9));
            cf.SetStringValue("Body/GoldGaveNum", Wire.Num(0, 9));
            _owner.Users.WithUser(userID, user =>
            {
                if (user == null)
                {
                    return false;
                }
                cf.SetStringValue("Body/Gold", Wire.Num(user.Gold, 9));
                int i = 0;
                foreach (KeyValuePair<string, int> item in user.Items.Take(20))
                {
                    string p = string.Format("Body/ItemInfo/ItemInfoDet/{0}/", i++);
                    cf.SetStringValue(p + "ItemID", item.Key);
                    cf.SetStringValue(p + "ItemClass", "01");
                    cf.SetStringValue(p + "Num", Wire.Num(item.Value, 9));
                }
                cf.SetStringValue("Body/ItemInfo/ItemNum", Wire.Num(i, 5));
                return true;
            });
            Send(session, MsgKind.APP_UNCONFIRMED_REWARD_RESULT, MsgClass.CONFIRM, userID, Wire.Finish(cf), "no unconfirmed rewards");
            return true;
        }
    }
}
