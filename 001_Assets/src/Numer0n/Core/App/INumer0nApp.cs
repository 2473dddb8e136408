/*
 * Declares what the app object exposes to the rest of the game: delegate-typed properties that
 * callers set as callbacks, state properties, and request methods. Most requests return bool,
 * while Connect, BuyGold, Disconnect, CleanUpPractice, SetOfflineNumer0nMode and
 * StartConnectionRetryProcess return nothing. Game status changes are carried by
 * AppChangeGameStatusNotify as a GameStatus plus two strings.
 */
using System;
using System.Collections.Generic;

using Numer0n.Core.Login;

namespace Numer0n.Core.App
{
    //----------------------------------------
    // イベントハンドラの型定義
    //----------------------------------------
    /// <summary>要求の成否返却</summary>
    public delegate void AppResultDelegate(bool bolResult, string strErrorCode);

    /// <summary>サーバからの通知</summary>
    public delegate void AppNotifyDelegate();

    /// <summary>切断・再接続の通知</summary>
    public delegate void AppDisconnectDelegate();

    /// <summary>ゲーム状態変更の通知</summary>
    public delegate void AppChangeGameStatusNotifyDelegate(GameStatus status, string strParam1, string strParam2);

    //--------------------------------------------
    // アプリケーションインターフェース
    //--------------------------------------------
    /// <summary>
    /// Numer0n アプリケーションインターフェース
    /// </summary>
    public interface INumer0nApp
    {
        #region プロパティ

        /// <summary>
        /// Only the GameStatus summaries hint at what the two string parameters hold, e.g. digit
        /// and new value for ChangeComplate and the new number for ShuffleComplate.
        /// </summary>
        AppChangeGameStatusNotifyDelegate AppChangeGameStatusNotify { get; set; }
        BattleRequestInfo[] BattleRequestInfoList { get; }
        AppResultDelegate BuyGoldResult { get; set; }
        AppResultDelegate BuyItemResult { get; set; }
        AppResultDelegate BuyStampResult { get; set; }
        AppNotifyDelegate CancelSelectRoomNotify { get; set; }
        AppResultDelegate ChangeUserIconResult { get; set; }
        AppResultDelegate ChangeUserNameResult { get; set; }
        AppResultDelegate ConnectResult { get; set; }
        /// <summary>
        /// The difficulty is a plain int whose type sets no range, and SetOfflineNumer0nMode also
        /// takes an int level.
        /// </summary>
        int CPUDifficultyLevel { get; set; }
        CPUTypeInfo CPUTypeInfo { get; }
        List<CPUType> CPUTypeList { get; }
        AppNotifyDelegate DenialFriendBattleNotify { get; set; }
        string[] FacebookFriendsID { get; }
        FriendInfo[] FacebookFriendsInfo { get; }
        AppDisconnectDelegate GameDisconnect { get; set; }
        GameInfo GameInfo { get; set; }
        AppDisconnectDelegate GameReconnect { get; set; }
        AppResultDelegate GetGoldRoomRankingInfoResult { get; set; }
        AppResultDelegate GetRankingInfoResult { get; set; }
        GoldRoomRankingInfo[] GoldRoomRankingInfo { get; }
        bool IsCPU { get; }
        string LastReceivedMsgClass { get; }
        string LastReceivedMsgKind { get; }
        DateTime LastReceivedMsgTime { get; }
        DateTime LastReceivedMsgTimeOpponent { get; }
        /// <summary>
        /// Unlike the other LastSent and LastReceived members, these two have setters, so callers
        /// can write them.
        /// </summary>
        string LastSentDefenceItemUseReClass { get; set; }
        string LastSentDefenceItemUseReID { get; set; }
        string LastSentMsgClass { get; }
        string LastSentMsgKind { get; }
        NewsInfo NewsInfo { get; }
        /// <summary>
        /// The mode flags here can be set by callers, while OfflineServerDisconnect and
        /// PlayerDisconnected are read-only.
        /// </summary>
        bool Numer0nModeOffline { get; set; }
        bool Numer0nPlayCycleMode { get; set; }
        bool Numer0nQuestMode { get; set; }
        bool OfflineServerDisconnect { get; }
        AppNotifyDelegate OnGetUnconfirmedRewardResult { get; set; }
        bool OnlineCPUProxyMode { get; set; }
        int OpponentConnTimeoutLimit { get; }
        AppResultDelegate PlayCycleCompleteResult { get; set; }
        int PlayerConnKeepAliveInterval { get; }
        int PlayerConnTimeoutLimit { get; }
        bool PlayerDisconnected { get; }
        PlayerInfo PlayerInfo { get; }
        bool PractiBattleInfoSynced { get; set; }
        BonusTitleInfo PracticeBattleBonusTitleInfo { get; set; }
        RankingInfo[] RankingInfo { get; }
        FriendInfo[] RegistFriendsInfo { get; }
        RewardInfo RewardInfo { get; }
        RoomInfo[] RoomInfo { get; }
        int RunningQuestNo { get; set; }
        BonusTitleInfo LoginBonusTitleInfo { get; set; }
        AppDisconnectDelegate ServerDisconnect { get; set; }
        ServerInfo ServerInfo { get; }
        AppNotifyDelegate SetNumberBeforeDisconnectNotify { get; set; }
        ShopInfo ShopInfo { get; }
        StampInfo[] StampInfo { get; set; }
        AppNotifyDelegate StartGameNotify { get; set; }
        /// <summary>
        /// Callers using this interface can read the AppStatus but cannot set it.
        /// </summary>
        AppStatus Status { get; }

        #endregion

        #region メソッド

        bool AppBuyStamp(int pkgID, string intendedUserID);
        bool AppPlayCycleComplete(string username, string iconid, bool isSkipped);
        void BuyGold(ShopGoldItem gold);
        bool BuyItem(ShopItem[] item);
        /// <summary>
        /// SelectRoom and CancelSelectRoom take a BattleInfo, which can only be built through its
        /// factory methods because its constructor is private.
        /// </summary>
        bool CancelSelectRoom(BattleInfo info);
        bool ChangeUserIcon(string strNewIconID);
        bool ChangeUserName(string strNewUserName);
        void CleanUpPractice();
        /// <summary>
        /// Connect returns void, so unlike most requests here it gives the caller no immediate
        /// bool.
        /// </summary>
        void Connect(string strUserID, AppServerInfo srv, bool bolTutorialComplete, string[] strFacebookFriendsID);
        bool CpuGameRequest();
        bool DeleteFriend(string strUserID);
        bool DenialFriendBattle();
        void Disconnect();
        bool GameCallNumber(string strNumber);
        bool GameContinue(bool bolContinue);
        bool GameDoubleCallNumber1Sel(string strNumber);
        bool GameDoubleCallNumber2Sel(string strNumber);
        bool GameDoubleOpenDigit(string strOpenDigit);
        bool GameGiveUp();
        bool GameNotUseDefenceItem();
        bool GameSetChangeNumber(string strChangeDigit, string strNewValue);
        /// <summary>
        /// strHaveItems is a params array, so item IDs may be listed one by one or passed as a
        /// single string[], such as the one PlayerHasItemInfo.GetHaveItemArray returns.
        /// </summary>
        bool GameSetNumber(string strNumber, params string[] strHaveItems);
        bool GameSetQuestMode();
        bool GameSetShuffleNumber(string strNewNumber);
        bool GameStartTarget();
        bool GameSyncPracticeData(string battleInfo);
        bool GameUseChange();
        bool GameUseDouble();
        bool GameUseHighAndLow();
        bool GameUseShuffle();
        bool GameUseSlash();
        bool GameUseStamp(int stampIndex);
        bool GameUseTarget(string strValue);
        bool GameUseTime();
        bool GameWin();
        bool GetFacebookFriendsInfo();
        bool GetGoldRoomRankingInfo();
        bool GetRankingInfo();
        bool GetRegistFriendsInfo();
        /// <summary>
        /// This method takes a JSON string and returns a StampInfo array rather than a success
        /// flag.
        /// </summary>
        StampInfo[] GetStampLibraryInfo(string strJSON);
        bool RegistFriend(string strUserID);
        bool SelectRoom(BattleInfo info);
        void SetOfflineNumer0nMode(int level);
        void StartConnectionRetryProcess();
        bool UnconfirmedRewardResult();

        #endregion
    }
}
