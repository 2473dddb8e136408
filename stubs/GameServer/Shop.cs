// A plain stand-in for the game's login, app and web servers.
// The shop: buying items (1084) and stamp packs (1401) from the user's balance, the stamp library
// (the JSON that Numer0nApp.GetStampLibraryInfo parses), the stamp pack zips (the files StampCacheManager
// unpacks, blank images).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Numer0n.Core.Common;
using Numer0n.Core.Ms;
using Numer0n.Core.Msg;

namespace Numer0n.Stubs
{
    /// <summary>A stamp pack of the library: its stamps are ID*10+1 ... ID*10+StampCount.</summary>
    public sealed class StampPack
    {
        public int ID;
        public int Version = 1;
        public int Price;
        public int StampCount = 4;
        public const int Size = 128;

        public IEnumerable<int> StampIDs
        {
            get { return Enumerable.Range(ID * 10 + 1, StampCount); }
        }
    }

    public static class Shop
    {
        /// <summary>1084 / 1401 refusal when the balance is short (MessageBox "0007").</summary>
        public const string ErrorShort = MessageBox.CON_INSHUFFICIENCY_GOLD_ERR;
        /// <summary>1401 refusal: unknown pack, unknown user, or the pack is held already.</summary>
        public const string ErrorNotPossible = MessageBox.CON_PURCHASE_NOT_POSSIBLE_ERR;

        /// <summary>The packs sold for gold (type "1"); pack 12 is the one ShopPresentStamp presents.</summary>
        public static readonly StampPack[] Packs = new StampPack[]
        {
            new StampPack { ID = 3, Price = 10 },
            new StampPack { ID = 12, Price = 10 },
        };

        private static readonly string[] Locales = new string[] { "ja", "en", "ko" };

        private static readonly MsManager Master = MasterData.Create();

        /// <summary>
        /// 1084 RQ {UserID, BuyItemInfo{BuyItemNum, BuyItemDet{ItemID, SubID, Priority, ItemClass, Num}}}
        /// -> 1084 CF {Result, ErrorCode}. Each item is priced by MsPrice (ItemID, SubID, ItemClass) in
        /// gold, or in chips for MonetaryUnit "00"; all or nothing: "NG" with ErrorShort when the user
        /// can't pay for the whole basket.
        /// </summary>
        internal static bool BuyItem(GameServer server, AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppBuyItemRq rq = new MsgAppBuyItemRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            int count;
            int.TryParse(rq.GetStringValue("Body/BuyItemInfo/BuyItemNum"), out count);
            List<MsPriceItem> basket = new List<MsPriceItem>();
            for (int i = 0; i < count; i++)
            {
                string p = string.Format("Body/BuyItemInfo/BuyItemDet/{0}/", i);
                string itemID = rq.GetStringValue(p + "ItemID").Trim();
                string subID = rq.GetStringValue(p + "SubID").Trim();
                string itemClass = rq.GetStringValue(p + "ItemClass").Trim();
                MsPriceItem price = Master.MsPrice.Items.FirstOrDefault(x => x.ItemID == itemID && x.SubID == subID && x.ItemClass == itemClass);
                if (price != null)
                {
                    basket.Add(price);
                }
            }

            string error = server.Users.WithUser(header.UserID, user =>
            {
                if (user == null)
                {
                    return ErrorNotPossible;
                }
                int chips = basket.Where(x => x.MonetaryUnit == "00").Sum(x => x.Price);
                int gold = basket.Where(x => x.MonetaryUnit != "00").Sum(x => x.Price);
                if (user.Chip < chips || user.Gold < gold)
                {
                    return ErrorShort;
                }
                user.Chip -= chips;
                user.Gold -= gold;
                foreach (MsPriceItem item in basket)
                {
                    if (item.ItemID == "00001")
                    {
                        user.Ticket += item.Num;
                    }
                    else if (item.ItemID == "00002")
                    {
                        user.Chip += item.Num;
                        user.TotalChip += item.Num;
                    }
                    else
                    {
                        int held;
                        user.Items.TryGetValue(item.ItemID, out held);
                        user.Items[item.ItemID] = held + item.Num;
                    }
                }
                return null;
            });

            string balance = server.Users.WithUser(header.UserID, user => user == null ? string.Empty : string.Format(
                "; user has gold {0}, chips {1}, tickets {2}, items {3}", user.Gold, user.Chip, user.Ticket,
                string.Join(" ", user.Items.Select(x => x.Key + ":" + x.Value))));

            MsgAppBuyItemCf cf = new MsgAppBuyItemCf();
            Wire.Initialize(cf, MsgKind.APP_BUY_ITEM, header.UserID);
            cf.SetStringValue("Body/Result", error == null ? "OK" : "NG");
            cf.SetStringValue("Body/ErrorCode", error ?? "0000");
            server.App.Send(session, MsgKind.APP_BUY_ITEM, MsgClass.CONFIRM, header.UserID, Wire.Finish(cf),
                (error == null ? "OK: " : "NG " + error + ": ") + basket.Count + " item(s)" + balance);
            return true;
        }

        /// <summary>
        /// 1401 RQ {StampPkgID, IntendedUserID} -> 1401 CF {StampPkgID, Result, ErrorCode, GoldLeft}:
        /// the sender pays the pack's price in gold and the intended user (the sender when blank: a
        /// purchase; a friend: a present) gets the pack. GoldLeft is the sender's gold.
        /// </summary>
        internal static bool BuyStamp(GameServer server, AppSession session, MsgHeader header, byte[] message)
        {
            MsgAppBuyStampRq rq = new MsgAppBuyStampRq();
            rq.ClearNm();
            rq.SetByteValue(message);
            int pkgID;
            int.TryParse(rq.GetStringValue("Body/StampPkgID"), out pkgID);
            string intended = rq.GetStringValue("Body/IntendedUserID").Trim();
            if (intended.Length == 0)
            {
                intended = header.UserID;
            }
            StampPack pack = Packs.FirstOrDefault(x => x.ID == pkgID);

            int goldLeft = 0;
            string error = server.Users.WithUser(header.UserID, buyer =>
            {
                UserRecord receiver = server.Users.Find(intended);
                if (buyer == null || receiver == null || pack == null || receiver.StampPkgIDs.Contains(pkgID))
                {
                    return ErrorNotPossible;
                }
                goldLeft = buyer.Gold;
                if (buyer.Gold < pack.Price)
                {
                    return ErrorShort;
                }
                buyer.Gold -= pack.Price;
                goldLeft = buyer.Gold;
                receiver.StampPkgIDs.Add(pkgID);
                return null;
            });

            MsgAppBuyStampCf cf = new MsgAppBuyStampCf();
            Wire.Initialize(cf, MsgKind.APP_BUY_STAMP, header.UserID);
            cf.SetStringValue("Body/StampPkgID", Wire.Num(pkgID, 2));
            cf.SetStringValue("Body/Result", error == null ? "OK" : "NG");
            cf.SetStringValue("Body/ErrorCode", error ?? "0000");
            cf.SetStringValue("Body/GoldLeft", Wire.Num(goldLeft, 9));
            server.App.Send(session, MsgKind.APP_BUY_STAMP, MsgClass.CONFIRM, header.UserID, Wire.Finish(cf),
                (error == null ? "OK" : "NG " + error) + ": pack " + pkgID + " for user " + intended);
            return true;
        }

        /// <summary>The packs a user holds, as 1001 CF's StampPkgInfo/PkgIDArray (two digits each).</summary>
        internal static string PkgIDArray(UserRecord user)
        {
            return string.Concat(user.StampPkgIDs.Select(id => Wire.Num(id, 2)));
        }

        /// <summary>stamp_shop.php: {"result":"0","packList":[...]} as Numer0nApp.GetStampLibraryInfo reads it.</summary>
        internal static string StampLibraryJson()
        {
            StringBuilder sb = new StringBuilder("{\"result\":\"0\",\"packList\":[");
            for (int i = 0; i < Packs.Length; i++)
            {
                StampPack pack = Packs[i];
                sb.AppendFormat("{0}{{\"pack_id\":{1},\"version\":{2},\"type\":\"1\",\"price\":{3},", i == 0 ? "" : ",", pack.ID, pack.Version, pack.Price);
                sb.Append("\"locale\":{\"en\":\"en\",\"ja\":\"ja\",\"ko\":\"ko\"},\"stamp\":[");
                sb.Append(string.Join(",", pack.StampIDs.Select(id => string.Format(
                    "{{\"stamp_id\":{0},\"version\":{1},\"type\":\"1\",\"width\":{2},\"height\":{2}}}", id, pack.Version, StampPack.Size))));
                sb.Append("]}");
            }
            return sb.Append("]}").ToString();
        }

        /// <summary>The zip files StampCacheManager fetches, by path: /~appuser/stamp/stamp_pack/{locale}/pack{id}.zip.</summary>
        internal static Dictionary<string, Func<byte[]>> PackFiles()
        {
            Dictionary<string, Func<byte[]>> files = new Dictionary<string, Func<byte[]>>(StringComparer.Ordinal);
            foreach (string locale in Locales)
            {
                foreach (StampPack pack in Packs)
                {
                    StampPack p = pack;
                    files.Add(string.Format("/~appuser/stamp/stamp_pack/{0}/pack{1}.zip", locale, p.ID), () => PackZip(p));
                }
            }
            return files;
        }

        /// <summary>
        /// A pack's zip: pack_{id:0000}_{version:00}.png and stamp_{id:0000}_{version:00}.png for each stamp,
        /// at the top level (StampCacheManager unpacks it into its locale folder), blank images.
        /// </summary>
        public static byte[] PackZip(StampPack pack)
        {
            byte[] png = WebServer.BlankPng(StampPack.Size, StampPack.Size);
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    Add(zip, string.Format("pack_{0:0000}_{1:00}.png", pack.ID, pack.Version), png);
                    foreach (int id in pack.StampIDs)
                    {
                        Add(zip, string.Format("stamp_{0:0000}_{1:00}.png", id, pack.Version), png);
                    }
                }
                return ms.ToArray();
            }
        }

        private static void Add(ZipArchive zip, string name, byte[] bytes)
        {
            using (Stream s = zip.CreateEntry(name).Open())
            {
                s.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
