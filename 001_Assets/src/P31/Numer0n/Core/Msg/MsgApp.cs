/*
 * Declares the fixed-format messages exchanged between the app and the server side. Each class has
 * only a constructor, which hands a name, a four-digit code and a kind (RQ, CF, NT, IN or RE) to
 * MsgNumer0nBase. It then builds its body as a tree of NmMessageTemplate groups and named
 * NmMessageTemplateItem fields and passes the root "Body" group to CreateNm, or null when there is
 * no body. Fields sit in the order AddItem is called, so that call order is the layout. A
 * repeating group names a count field, and every layout here places that field just before the
 * group.
 */
using Numer0n.Lib.Msg;

namespace Numer0n.Core.Msg
{
    //----------------------
    /// <summary>App→Web Connectリクエスト電文</summary>
    public class MsgAppConnectRq : MsgNumer0nBase
    {
        /// <summary>
        /// Three flat fields and nothing repeating; code 1001 is shared with MsgAppConnectCf, which
        /// carries the matching reply with kind CF instead of RQ.
        /// </summary>
        public MsgAppConnectRq()
            : base("MsgAppConnect",
                   "1001",
                   "RQ")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("UserID", 10))
                .AddItem(new NmMessageTemplateItem("ServerID", 3))
                .AddItem(new NmMessageTemplateItem("TutorialFlag", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→Web Connect確認電文</summary>
    public class MsgAppConnectCf : MsgNumer0nBase
    {
        /// <summary>
        /// Builds the largest body in this file from the inside out. Inner groups are made first so
        /// they can be passed to their parents. Body is then assembled from Result, GetTitle and
        /// the bonus, user and item sections. More sections are appended to the same Body before
        /// CreateNm runs, and ClearNm follows CreateNm.
        /// </summary>
        public MsgAppConnectCf()
            : base("MsgAppConnectCf",
                   "1001",
                   "CF")
        {
            #region 本文
            //ボーナス情報
            var bonusItemDet = new NmMessageTemplate("BonusItem")
                .AddItem(new NmMessageTemplateItem("ItemID1", 5))
                .AddItem(new NmMessageTemplateItem("Num1", 9))
                .AddItem(new NmMessageTemplateItem("ItemID2", 5))
                .AddItem(new NmMessageTemplateItem("Num2", 9))
                .AddItem(new NmMessageTemplateItem("ItemID3", 5))
                .AddItem(new NmMessageTemplateItem("Num3", 9))
                .AddItem(new NmMessageTemplateItem("ItemID4", 5))
                .AddItem(new NmMessageTemplateItem("Num4", 9))
                .AddItem(new NmMessageTemplateItem("ItemID5", 5))
                .AddItem(new NmMessageTemplateItem("Num5", 9))
                .AddItem(new NmMessageTemplateItem("ItemID6", 5))
                .AddItem(new NmMessageTemplateItem("Num6", 9))
                .AddItem(new NmMessageTemplateItem("ItemID7", 5))
                .AddItem(new NmMessageTemplateItem("Num7", 9))
                .AddItem(new NmMessageTemplateItem("ItemID8", 5))
                .AddItem(new NmMessageTemplateItem("Num8", 9));

            // Bounded by 99 and tied by name to BonusNum; BonusItem has no count argument, unlike
            // this group, so it is laid out as eight fixed ItemID/Num slots, with an ItemNum field
            // beside it.
            var bonusInfoDet = new NmMessageTemplate("BonusDet", 99, "BonusNum")
                .AddItem(new NmMessageTemplateItem("BonusClass", 2))
                .AddItem(new NmMessageTemplateItem("BonusID", 6))
                .AddItem(new NmMessageTemplateItem("ItemNum", 2))
                .AddItem(bonusItemDet);
            // BonusNum is added ahead of bonusInfoDet, whose constructor names it as the count
            // field, keeping the count-then-group order used throughout these layouts.
            var bonusInfo = new NmMessageTemplate("BonusInfo")
                .AddItem(new NmMessageTemplateItem("BonusNum", 2))
                .AddItem(bonusInfoDet);//最大99

            //ユーザ情報
            var userInfo = new NmMessageTemplate("UserInfo")
                .AddItem(new NmMessageTemplateItem("UserName", 10))
                .AddItem(new NmMessageTemplateItem("FacebookID", 20))
                .AddItem(new NmMessageTemplateItem("Title", 512))
                .AddItem(new NmMessageTemplateItem("ConfrontCount", 9))
                .AddItem(new NmMessageTemplateItem("WinCount", 9))
                .AddItem(new NmMessageTemplateItem("LostCount", 9))
                .AddItem(new NmMessageTemplateItem("Exp", 9))
                .AddItem(new NmMessageTemplateItem("AuthorityID", 1))
                .AddItem(new NmMessageTemplateItem("InviteNum", 9))
                .AddItem(new NmMessageTemplateItem("TotalChip", 9))
                .AddItem(new NmMessageTemplateItem("Ticket", 9))
                .AddItem(new NmMessageTemplateItem("Chip", 9))
                .AddItem(new NmMessageTemplateItem("Gold", 9))
                .AddItem(new NmMessageTemplateItem("Level", 3))
                .AddItem(new NmMessageTemplateItem("IconImage", 3))
                .AddItem(new NmMessageTemplateItem("LastTitle", 3))
                .AddItem(new NmMessageTemplateItem("FirstLoginFlag", 1))
                .AddItem(new NmMessageTemplateItem("Ranking", 9))
                .AddItem(new NmMessageTemplateItem("PlayerQuestLevel", 2))
                .AddItem(new NmMessageTemplateItem("PlayerQuestPoint", 9));

            //保有アイテム情報
            var itemInfoDet = new NmMessageTemplate("ItemInfoDet", 300, "ItemNum")
                .AddItem(new NmMessageTemplateItem("ItemID", 5))
                .AddItem(new NmMessageTemplateItem("ItemClass", 2))
                .AddItem(new NmMessageTemplateItem("Num", 9));
            // Same count-then-group shape as BonusInfo, but the limit is 300 and ItemNum is sized
            // 5 where BonusNum was sized 2; MsgAppStartGameNt reuses these fields with a limit of
            // 20.
            var itemInfo = new NmMessageTemplate("ItemInfo")
                .AddItem(new NmMessageTemplateItem("ItemNum", 5))
                .AddItem(itemInfoDet);//最大300

            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("Result", 2))
                .AddItem(new NmMessageTemplateItem("GetTitle", 512))
                .AddItem(bonusInfo)
                .AddItem(userInfo)
                .AddItem(itemInfo)
                .AddItem(new NmMessageTemplateItem("RewardItemKind", 1))
                .AddItem(new NmMessageTemplateItem("StampShopVersion", 5));

            //スタンプ商品情報
            var stampPkgInfo = new NmMessageTemplate("StampPkgInfo")
                .AddItem(new NmMessageTemplateItem("PkgNum", 2))
                .AddItem(new NmMessageTemplateItem("PkgIDArray", 50 * 4));
            // These sections are appended to Body after the chained fields, so they follow
            // StampShopVersion in the layout, and they come before the CreateNm call. PkgIDArray
            // is one flat item sized 50 * 4 = 200 rather than a repeating group, so PkgNum is not
            // tied to it by name the way ItemNum is tied to its group.
            template.AddItem(stampPkgInfo);

            //特殊スタンプ情報
            var specialStampInfo = new NmMessageTemplate("SpecialStampInfo")
                .AddItem(new NmMessageTemplateItem("StampNum", 3))
                .AddItem(new NmMessageTemplateItem("StampIDArray", 100 * 6));
            // StampIDArray is likewise one flat item, sized 100 * 6 = 600, with StampNum placed
            // before it but not named as its count.
            template.AddItem(specialStampInfo);

            //メニューバナー情報
            var msMenuBanner = new NmMessageTemplate("MsMenuBanner")
                .AddItem(new NmMessageTemplateItem("MsMenuBannerNum", 3))
                .AddItem(new NmMessageTemplateItem("MsMenuBannerDet", 69 * 100));
            // MsMenuBannerDet is one flat item sized 69 * 100 = 6900, the largest single size in
            // any layout here; MsMenuBannerNum sits before it without a link by name.
            template.AddItem(msMenuBanner);

            // サーバ通信タイムアウト値
            template.AddItem(new NmMessageTemplateItem("KeepAliveInterval", 5))
                .AddItem(new NmMessageTemplateItem("PlayerTimeout", 5))
                .AddItem(new NmMessageTemplateItem("OpponentTimeout", 5))
                .AddItem(new NmMessageTemplateItem("PlayerRetryTimeout", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);

            // The only ClearNm call among these classes, made after CreateNm has been given the
            // finished Body, timeout fields included.
            ClearNm();
        }
    }
    //----------------------
    /// <summary>App→ApConnect切断通知電文</summary>
    public class MsgAppDisconnectNt : MsgNumer0nBase
    {
        /// <summary>
        /// Kind NT under code 1002, one past the connect pair; CreateNm gets null because the
        /// message has no body.
        /// </summary>
        public MsgAppDisconnectNt()
            : base("MsgAppDisconnectNt",
                   "1002",
                   "NT")
        {

            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //----------------------
    /// <summary>App→Web 部屋選択リクエスト電文</summary>
    public class MsgAppSelectRoomRq : MsgNumer0nBase
    {
        /// <summary>
        /// Five flat fields; RoomID and Bet share their names with the properties of MsRoomItem,
        /// and code 1021 is shared with MsgAppSelectRoomCf.
        /// </summary>
        public MsgAppSelectRoomRq()
            : base("MsgAppSelectRoomRq",
                   "1021",
                   "RQ")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("RoomID", 4))
                .AddItem(new NmMessageTemplateItem("Bet", 9))
                .AddItem(new NmMessageTemplateItem("OpponentUserID", 10))
                .AddItem(new NmMessageTemplateItem("BattleType", 1))
                .AddItem(new NmMessageTemplateItem("TreatMode", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //----------------------
    /// <summary>App→Web 部屋選択確認電文</summary>
    public class MsgAppSelectRoomCf : MsgNumer0nBase
    {
        /// <summary>
        /// Reply under the 1021 code: it carries RoomID again, alongside a Result field and the
        /// same StampShopVersion field found in the connect confirm.
        /// </summary>
        public MsgAppSelectRoomCf()
            : base("MsgAppSelectRoomCf",
                   "1021",
                   "CF")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("RoomID", 4))
                .AddItem(new NmMessageTemplateItem("Result", 2))
                .AddItem(new NmMessageTemplateItem("StampShopVersion", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //----------------------
    /// <summary>App→Web 部屋選択キャンセルリクエスト電文</summary>
    public class MsgAppCancelSelectRoomRq : MsgNumer0nBase
    {
        /// <summary>
        /// Takes RoomID and OpponentUserID, with the same names and sizes as in the select-room
        /// request, under its own code 1024.
        /// </summary>
        public MsgAppCancelSelectRoomRq()
            : base("MsgAppCancelSelectRoomRq",
                   "1024",
                   "RQ")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("RoomID", 4))
                .AddItem(new NmMessageTemplateItem("OpponentUserID", 10));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //----------------------
    /// <summary>App→WebApp 入室キャンセル確認電文</summary>
    public class MsgAppCancelSelectRoomCf : MsgNumer0nBase
    {
        /// <summary>
        /// Confirm side of code 1024: RoomID plus Result, the same pair that opens
        /// MsgAppSelectRoomCf, but without StampShopVersion.
        /// </summary>
        public MsgAppCancelSelectRoomCf()
            : base("MsgAppCancelSelectRoomCf",
                   "1024",
                   "CF")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("RoomID", 4))
                .AddItem(new NmMessageTemplateItem("Result", 2));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //----------------------
    /// <summary>App→WebApp 対戦キャンセルを通知するために事前に送る電文</summary>
    public class MsgAppSetNumberBeforeDisconnectNt : MsgNumer0nBase
    {
        /// <summary>
        /// Code 1025 with kind NT and no body, so CreateNm is given null.
        /// </summary>
        public MsgAppSetNumberBeforeDisconnectNt()
            : base("MsgAppSetNumberBeforeDisconnectNt",
                   "1025",
                   "NT")
        {
            // 本文なし
            CreateNm(null);
        }
    }
    //----------------------
    /// <summary>アプリ→WebApp アイテム情報クライアント通知電文</summary>
    public class MsgAppSelectItemNt : MsgNumer0nBase
    {
        /// <summary>
        /// The count field ItemNum is added before the ItemInfo group that names it; the group
        /// allows up to 10 entries, each holding only an ItemID.
        /// </summary>
        public MsgAppSelectItemNt()
            : base("MsgAppSelectItemNt",
                   "1026",
                   "NT")
        {
            #region 本文
            //使用アイテム情報
            var itemInfo = new NmMessageTemplate("ItemInfo", 10, "ItemNum")
                .AddItem(new NmMessageTemplateItem("ItemID", 5));
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("ItemNum", 2))
                .AddItem(itemInfo);
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App ゲーム開始クライアント通知電文</summary>
    public class MsgAppStartGameNt : MsgNumer0nBase
    {
        /// <summary>
        /// Builds the opponent's profile from the UserInfo field list of the connect confirm.
        /// UserID is added at the front, and the two PlayerQuest fields are left out. The body then
        /// adds an item list capped at 20, a BookmarkInfo flag of size 1 and an AppVersion field of
        /// size 8.
        /// </summary>
        public MsgAppStartGameNt()
            : base("MsgAppStartGameNt",
                   "1022",
                   "NT")
        {
            #region 本文
            //対戦者ユーザ情報
            var opponentInfo = new NmMessageTemplate("OpponentInfo")
                .AddItem(new NmMessageTemplateItem("UserID", 10))
                .AddItem(new NmMessageTemplateItem("UserName", 10))
                .AddItem(new NmMessageTemplateItem("FacebookID", 20))
                .AddItem(new NmMessageTemplateItem("Title", 512))
                .AddItem(new NmMessageTemplateItem("ConfrontCount", 9))
                .AddItem(new NmMessageTemplateItem("WinCount", 9))
                .AddItem(new NmMessageTemplateItem("LostCount", 9))
                .AddItem(new NmMessageTemplateItem("Exp", 9))
                .AddItem(new NmMessageTemplateItem("AuthorityID", 1))
                .AddItem(new NmMessageTemplateItem("InviteNum", 9))
                .AddItem(new NmMessageTemplateItem("TotalChip", 9))
                .AddItem(new NmMessageTemplateItem("Ticket", 9))
                .AddItem(new NmMessageTemplateItem("Chip", 9))
                .AddItem(new NmMessageTemplateItem("Gold", 9))
                .AddItem(new NmMessageTemplateItem("Level", 3))
                .AddItem(new NmMessageTemplateItem("IconImage", 3))
                .AddItem(new NmMessageTemplateItem("LastTitle", 3))
                .AddItem(new NmMessageTemplateItem("FirstLoginFlag", 1))
                .AddItem(new NmMessageTemplateItem("Ranking", 9));

            //保有アイテム情報
            var itemInfoDet = new NmMessageTemplate("ItemInfoDet", 20, "ItemNum")
                .AddItem(new NmMessageTemplateItem("ItemID", 5))
                .AddItem(new NmMessageTemplateItem("ItemClass", 2))
                .AddItem(new NmMessageTemplateItem("Num", 9));
            // ItemNum is added before itemInfoDet, which names it as its count; the cap of 20 is
            // the only difference from the connect confirm's item list.
            var itemInfo = new NmMessageTemplate("ItemInfo")
                .AddItem(new NmMessageTemplateItem("ItemNum", 5))
                .AddItem(itemInfoDet);//最大20


            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(opponentInfo)
                .AddItem(itemInfo)
                .AddItem(new NmMessageTemplateItem("BookmarkInfo", 1))
                .AddItem(new NmMessageTemplateItem("AppVersion", 8));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→Web 数字選択通知電文</summary>
    public class MsgAppSetNumberNt : MsgNumer0nBase
    {
        /// <summary>
        /// The chosen Number comes first, then the same ItemNum-plus-ItemInfo shape as
        /// MsgAppSelectItemNt, capped at 10 entries of one ItemID each.
        /// </summary>
        public MsgAppSetNumberNt()
            : base("MsgAppSelectNumberNt",
                   "1023",
                   "NT")
        {
            #region 本文
            //使用アイテム情報
            var itemInfo = new NmMessageTemplate("ItemInfo", 10, "ItemNum")
                .AddItem(new NmMessageTemplateItem("ItemID", 5));
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("Number", 5))
                .AddItem(new NmMessageTemplateItem("ItemNum", 2))
                .AddItem(itemInfo);
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp 防御用アイテム使用待ち電文</summary>
    public class MsgAppDefenceItemUseWaitNt : MsgNumer0nBase
    {
        /// <summary>
        /// Four flat fields under code 1031; MsgAppDefenceItemUseIn under 1033 carries the same set
        /// without OpponentCall.
        /// </summary>
        public MsgAppDefenceItemUseWaitNt()
            : base("MsgAppDefenceItemUseWaitNt",
                   "1031",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("OpponentAnser", 5))
                .AddItem(new NmMessageTemplateItem("OpponentCall", 5))
                .AddItem(new NmMessageTemplateItem("Turn", 5))
                .AddItem(new NmMessageTemplateItem("LogTurn", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp 攻撃用アイテム使用通知電文</summary>
    public class MsgAppStartOffenceNt : MsgNumer0nBase
    {
        /// <summary>
        /// After OpponentAnser, names the item in use by UseItemID and UseItemClass, then adds
        /// three generic Param fields sized 16 each, the widest plain fields in this message.
        /// </summary>
        public MsgAppStartOffenceNt()
            : base("MsgAppStartOffenceNt",
                   "1032",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("OpponentAnser", 5))
                .AddItem(new NmMessageTemplateItem("UseItemID", 5))
                .AddItem(new NmMessageTemplateItem("UseItemClass", 2))
                .AddItem(new NmMessageTemplateItem("Param1", 16))
                .AddItem(new NmMessageTemplateItem("Param2", 16))
                .AddItem(new NmMessageTemplateItem("Param3", 16));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App 防御用アイテム使用時電文</summary>
    public class MsgAppDefenceItemUseIn : MsgNumer0nBase
    {
        /// <summary>
        /// Kind IN under code 1033, the code also used by MsgAppDefenceItemUseRe, which carries
        /// kind RE.
        /// </summary>
        public MsgAppDefenceItemUseIn()
            : base("MsgAppDefenceItemUseIn",
                   "1033",
                   "IN")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("OpponentAnser", 5))
                .AddItem(new NmMessageTemplateItem("Turn", 5))
                .AddItem(new NmMessageTemplateItem("LogTurn", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //----------------------
    /// <summary>App→WebApp 防御用アイテム使用応答電文</summary>
    public class MsgAppDefenceItemUseRe : MsgNumer0nBase
    {
        /// <summary>
        /// Reply under 1033 naming an item by ItemID and ItemClass, the same two fields
        /// MsgAppDefenceItemUseCf uses under code 1034.
        /// </summary>
        public MsgAppDefenceItemUseRe()
            : base("MsgAppDefenceItemUseRe",
                   "1033",
                   "RE")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("ItemID", 5))
                .AddItem(new NmMessageTemplateItem("ItemClass", 2));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App 防御用アイテムの使用を通知する電文</summary>
    public class MsgAppDefenceItemUseCf : MsgNumer0nBase
    {
        /// <summary>
        /// Same ItemID and ItemClass body as the 1033 response, but under its own code 1034 with
        /// kind CF.
        /// </summary>
        public MsgAppDefenceItemUseCf()
            : base("MsgAppDefenceItemUseCf",
                   "1034",
                   "CF")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("ItemID", 5))
                .AddItem(new NmMessageTemplateItem("ItemClass", 2));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp シャッフル使用通知電文</summary>
    public class MsgAppShuffleSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// PlayerAnser is the only field; code 1035 has no Use counterpart among these classes.
        /// </summary>
        public MsgAppShuffleSelNt()
            : base("MsgAppShuffleSelNt",
                   "1035",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("PlayerAnser", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp 入替え使用通知電文</summary>
    public class MsgAppChangeSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// PlayerAnser is followed by the ChangeDigit field and by the old and new values; the last
        /// two are sized 1, against 5 for the first two.
        /// </summary>
        public MsgAppChangeSelNt()
            : base("MsgAppChangeSelNt",
                   "1036",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("PlayerAnser", 5))
                .AddItem(new NmMessageTemplateItem("ChangeDigit", 5))
                .AddItem(new NmMessageTemplateItem("OldValue", 1))
                .AddItem(new NmMessageTemplateItem("NewValue", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp ハイアンドロウ使用通知電文</summary>
    public class MsgAppHighAndLowSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// Empty body under code 1037; its use counterpart MsgAppHighAndLowUseNt takes the next
        /// code, 1038, a pattern every Sel/Use pair in these classes follows.
        /// </summary>
        public MsgAppHighAndLowSelNt()
            : base("MsgAppHighAndLowSelNt",
                   "1037",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>WebApp→App ハイアンドロウ使用時通知電文</summary>
    public class MsgAppHighAndLowUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Has no body, like its 1037 counterpart, so both carry only their name, code and kind.
        /// </summary>
        public MsgAppHighAndLowUseNt()
            : base("MsgAppHighAndLowUseNt",
                   "1038",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>App→WebApp ダブル使用通知電文</summary>
    public class MsgAppDoubleSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// Code 1039 with no body; it is paired with MsgAppDoubleUseNt at 1040.
        /// </summary>
        public MsgAppDoubleSelNt()
            : base("MsgAppDoubleSelNt",
                   "1039",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>WebApp→App ダブル使用時通知電文</summary>
    public class MsgAppDoubleUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Null body, as in the 1039 message; only the name and code differ.
        /// </summary>
        public MsgAppDoubleUseNt()
            : base("MsgAppDoubleUseNt",
                   "1040",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>App→WebApp ダブルオープン使用通知電文</summary>
    public class MsgAppDoubleOpenSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// Single OpenDigit field; MsgAppDoubleOpenUseNt at 1042 uses the identical layout.
        /// </summary>
        public MsgAppDoubleOpenSelNt()
            : base("MsgAppDoubleOpenSelNt",
                   "1041",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("OpenDigit", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App ダブルオープン使用時通知電文</summary>
    public class MsgAppDoubleOpenUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Same single OpenDigit field as the 1041 message.
        /// </summary>
        public MsgAppDoubleOpenUseNt()
            : base("MsgAppDoubleOpenUseNt",
                   "1042",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("OpenDigit", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp ダブルコール1使用通知電文</summary>
    public class MsgAppDoubleCall1SelNt : MsgNumer0nBase
    {
        /// <summary>
        /// One CallValue field under 1043; the 1044, 1045 and 1051 messages use the same single
        /// field.
        /// </summary>
        public MsgAppDoubleCall1SelNt()
            : base("MsgAppDoubleCall1SelNt",
                   "1043",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("CallValue", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App ダブルコール1使用時通知電文</summary>
    public class MsgAppDoubleCall1UseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Same CallValue layout as its 1043 counterpart.
        /// </summary>
        public MsgAppDoubleCall1UseNt()
            : base("MsgAppDoubleCall1UseNt",
                   "1044",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("CallValue", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp ダブルコール2使用通知電文</summary>
    public class MsgAppDoubleCall2SelNt : MsgNumer0nBase
    {
        /// <summary>
        /// CallValue again, under code 1045; unlike the DoubleCall1 pair, its use message adds a
        /// field.
        /// </summary>
        public MsgAppDoubleCall2SelNt()
            : base("MsgAppDoubleCall2SelNt",
                   "1045",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("CallValue", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App ダブルコール2使用時通知電文</summary>
    public class MsgAppDoubleCall2UseNt : MsgNumer0nBase
    {
        /// <summary>
        /// The only use message here whose body extends its select message's body: CallValue is
        /// followed by Turn.
        /// </summary>
        public MsgAppDoubleCall2UseNt()
            : base("MsgAppDoubleCall2UseNt",
                   "1046",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("CallValue", 5))
                .AddItem(new NmMessageTemplateItem("Turn", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp ターゲット開始使用通知電文</summary>
    public class MsgAppTargetStartSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// The body is a single Filler item of size 1 rather than null, unlike the messages that
        /// pass null; its use message at 1054 does the same.
        /// </summary>
        public MsgAppTargetStartSelNt()
            : base("MsgAppTargetStartSelNt",
                   "1053",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("Filler", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App ターゲット開始時通知電文</summary>
    public class MsgAppTargetStartUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Mirror of the 1053 message, with the same lone Filler item.
        /// </summary>
        public MsgAppTargetStartUseNt()
            : base("MsgAppTargetStartUseNt",
                   "1054",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("Filler", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp ターゲット使用通知電文</summary>
    public class MsgAppTargetSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// Single TargetNumber item sized 1 under code 1047, paired with 1048.
        /// </summary>
        public MsgAppTargetSelNt()
            : base("MsgAppTargetSelNt",
                   "1047",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("TargetNumber", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App ターゲット使用時通知電文</summary>
    public class MsgAppTargetUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Same TargetNumber layout as the 1047 message.
        /// </summary>
        public MsgAppTargetUseNt()
            : base("MsgAppTargetUseNt",
                   "1048",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("TargetNumber", 1));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp 追撃 使用通知電文</summary>
    public class MsgAppTimeSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// Code 1049 with no body; MsgAppTimeUseNt at 1050 is likewise empty.
        /// </summary>
        public MsgAppTimeSelNt()
            : base("MsgAppTimeSelNt",
                   "1049",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>WebApp→App 追撃 使用時通知電文</summary>
    public class MsgAppTimeUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Null body, like its 1049 counterpart.
        /// </summary>
        public MsgAppTimeUseNt()
            : base("MsgAppTimeUseNt",
                   "1050",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>App→WebApp コール使用通知電文</summary>
    public class MsgAppCallSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// CallValue alone under 1051, the same field the DoubleCall messages use; no message with
        /// code 1052 is declared here.
        /// </summary>
        public MsgAppCallSelNt()
            : base("MsgAppCallSelNt",
                   "1051",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("CallValue", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>WebApp→App CPU切替用ターン通知電文</summary>
    public class MsgAppChangeCpuNt : MsgNumer0nBase
    {
        /// <summary>
        /// Kind NT under code 1061 with no body, so the base receives only the name, code and kind.
        /// </summary>
        public MsgAppChangeCpuNt()
            : base("MsgAppChangeCpuNt",
                   "1061",
                   "NT")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //------------------------
    /// <summary>App→WebApp CPU対戦リクエスト電文</summary>
    public class MsgAppCpuGameRq : MsgNumer0nBase
    {
        /// <summary>
        /// Request kind RQ under 1062 with no body; no CF class with that code is declared among
        /// these classes.
        /// </summary>
        public MsgAppCpuGameRq()
            : base("MsgAppCpuGameRq",
                   "1062",
                   "RQ")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
    //----------------------
    /// <summary>WebApp→App 1 STEPアイテムクライアント通知電文</summary>
    public class MsgApp1StepItemSelNt : MsgNumer0nBase
    {
        /// <summary>
        /// One ItemID field under 1065; the 1066 message carries the same single field.
        /// </summary>
        public MsgApp1StepItemSelNt()
            : base("MsgApp1StepItemSelNt",
                   "1065",
                   "NT")
        {
            #region 本文
            //使用アイテム情報
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("ItemID", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp 1 STEPアイテム使用通知電文</summary>
    public class MsgApp1StepItemUseNt : MsgNumer0nBase
    {
        /// <summary>
        /// Same single ItemID field as the 1065 message, under code 1066.
        /// </summary>
        public MsgApp1StepItemUseNt()
            : base(string.Empty,
                   "1066",
                   "NT")
        {
            #region 本文
            //本文
            var template = new NmMessageTemplate("Body")
                .AddItem(new NmMessageTemplateItem("ItemID", 5));
            #endregion

            //電文クリエイト
            CreateNm(template);
        }
    }
    //------------------------
    /// <summary>App→WebApp Winリクエスト電文</summary>
    public class MsgAppWinRq : MsgNumer0nBase
    {
        /// <summary>
        /// Request under 1071 with no body, so CreateNm receives null.
        /// </summary>
        public MsgAppWinRq()
            : base("MsgAppWinRq",
                   "1071",
                   "RQ")
        {
            //本文なし

            //電文クリエイト
            CreateNm(null);
        }
    }
}
