/*
 * Holds the settings for a match about to start and the stake this player pays. A private
 * constructor copies the room's chip, ticket and gold bets. Three factories then adjust those bets
 * by battle type and TreatMode, so every instance comes from CreateNormalBattle,
 * CreateRequestBattle or CreateAcceptBattle.
 */
namespace Numer0n.Core.App
{
    /// <summary>
    /// 開始する対戦の情報。
    /// </summary>
    public class BattleInfo
    {
        /// <summary>
        /// コンストラクター。
        /// </summary>
        /// <param name="roomInfo">ルーム情報。</param>
        /// <param name="battleType">対戦の開始方法。</param>
        /// <param name="treatMode">掛け金の支払い方法。</param>
        /// <param name="strOpponentUserID">対戦相手のユーザID。</param>
        private BattleInfo(RoomInfo roomInfo, BattleType battleType, TreatMode treatMode, string strOpponentUserID)
        {
            this.RoomInfo = roomInfo;
            this.BattleType = battleType;
            this.TreatMode = treatMode;
            this.OpponentUserID = strOpponentUserID;
            // Bets are copied as ints, so the factories below can change them without touching the
            // RoomInfo.
            this.BetChip = roomInfo.BetChip;
            this.BetTicket = roomInfo.BetTicket;
            this.BetGold = roomInfo.BetGold;
        }


        /// <summary>
        /// 対戦の開始方法。
        /// </summary>
        public BattleType BattleType { get; private set; }
        /// <summary>
        /// 掛け金の支払い方法。
        /// </summary>
        public TreatMode TreatMode { get; private set; }
        /// <summary>
        /// ルーム情報。
        /// </summary>
        public RoomInfo RoomInfo { get; private set; }
        /// <summary>
        /// 対戦相手のユーザID（フレンド対戦のみ）。
        /// </summary>
        public string OpponentUserID { get; private set; }
        /// <summary>
        /// 支払う掛け金(チップ)。
        /// </summary>
        public int BetChip { get; private set; }
        /// <summary>
        /// 支払う掛け金(チケット)。
        /// </summary>
        public int BetTicket { get; private set; }
        /// <summary>
        /// 支払う掛け金(ゴールド)。
        /// </summary>
        public int BetGold { get; private set; }


        /// <summary>
        /// 通常の対戦情報を作成する。
        /// </summary>
        /// <param name="roomInfo">ルーム情報。</param>
        /// <returns>対戦情報。</returns>
        public static BattleInfo CreateNormalBattle(RoomInfo roomInfo)
        {
            // A normal match has no named opponent, so OpponentUserID is empty rather than null,
            // and the stake is the room's bet unchanged.
            return new BattleInfo(roomInfo, BattleType.First, TreatMode.Both, string.Empty);
        }

        /// <summary>
        /// フレンド対戦を要求する対戦情報を作成する。
        /// おごりの場合は二人分の掛け金を支払う。
        /// </summary>
        /// <param name="roomInfo">ルーム情報。</param>
        /// <param name="treatMode">掛け金の支払い方法。</param>
        /// <param name="strOpponentUserID">対戦相手のユーザID。</param>
        /// <returns>対戦情報。</returns>
        public static BattleInfo CreateRequestBattle(RoomInfo roomInfo, TreatMode treatMode, string strOpponentUserID)
        {
            BattleInfo info = new BattleInfo(roomInfo, BattleType.Friend_Request, treatMode, strOpponentUserID);

            // With TreatMode.Available the requester pays for two: a room betting 100 chips, 1
            // ticket and 0 gold yields 200, 2 and 0. Any other mode keeps the room's bet.
            if (treatMode == TreatMode.Available)
            {
                info.BetChip *= 2;
                info.BetTicket *= 2;
                info.BetGold *= 2;
            }

            return info;
        }

        /// <summary>
        /// フレンド対戦の要求を受ける対戦情報を作成する。
        /// おごりの場合は掛け金を支払わない。
        /// </summary>
        /// <param name="roomInfo">ルーム情報。</param>
        /// <param name="treatMode">掛け金の支払い方法。</param>
        /// <param name="strOpponentUserID">対戦相手（要求した側）のユーザID。</param>
        /// <returns>対戦情報。</returns>
        public static BattleInfo CreateAcceptBattle(RoomInfo roomInfo, TreatMode treatMode, string strOpponentUserID)
        {
            BattleInfo info = new BattleInfo(roomInfo, BattleType.Friend_Accept, treatMode, strOpponentUserID);

            // The accepting side checks TreatMode.Multi, not Available, and then pays nothing.
            // With any other mode it pays the room's bet as copied.
            if (treatMode == TreatMode.Multi)
            {
                info.BetChip = 0;
                info.BetTicket = 0;
                info.BetGold = 0;
            }

            return info;
        }
    }
}
