/*
 * Runs the client side of a two-player number-calling battle. It connects a socket, builds
 * requests from MsgManager templates, and decodes server replies in sock_AsyncReceive, which
 * routes each header Kind to a handler gated on Status. Handlers update PlayerInfo, GameInfo and
 * the cached lists, then report through the delegate properties. Status moves from Disconnect to
 * Normal, SelectRoom, Game and Result, then back through GameContinueCf or Disconnect. For offline
 * practice and CPU takeover, HandleOfflineMessaging builds the CPU's moves with two
 * BattlePracticeManager models and injects them into sock_AsyncReceive with a null source. A
 * socket lost mid-match starts a reconnect thread that resumes the battle and resends queued
 * calls.
 */
#pragma warning disable 642
#pragma warning disable 168
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

using Numer0n.Core.Login;
using Numer0n.Core.Ms;
using Numer0n.Core.Msg;
using Numer0n.Lib.Msg;
using Numer0n.Lib.Socket;

namespace Numer0n.Core.App
{
    /// <summary>
    /// Numer0nアプリケーションの処理を提供します。
    /// </summary>
    internal class Numer0nApp : INumer0nApp
    {
        /// <summary>
        /// Facebook非連携ユーザのFacebookIDです。
        /// </summary>
        private const string GuestFacebookID = "00000000000000000000";

        /// <summary>
        /// サーバに接続するためのソケットです。
        /// </summary>
        private Numer0nSocketClient _sock = null;
        
        /// <summary>
        /// Keys (Kind + Class + Sysdate) of messages already handled while Status is SelectRoom or
        /// Game. sock_AsyncReceive drops any message whose key is already here. The set is replaced
        /// by an empty one on login, room selection, every result handler and every continue reply,
        /// so keys never carry from one match into the next.
        /// </summary>
        private HashSet<string> receivedMsgSet = new HashSet<string>();

        /// <summary>
        /// サーバと接続するスレッドです。
        /// </summary>
        private Thread _trdConnect = null;

        /// <summary>
        /// サーバ接続時に使用するアプリユーザIDです。
        /// </summary>
        private string strUserID;

        /// <summary>
        /// サーバ接続する先のサーバ情報です。
        /// </summary>
        private AppServerInfo srvInfo;

        /// <summary>
        /// チュートリアルが完了しているかどうかです。
        /// </summary>
        private bool bolTutorialComplete;

        /// <summary>
        /// プレイヤー情報です。
        /// </summary>
        private PlayerInfo playerInfo;

        /// <summary>
        /// ゲストフレイヤーです
        /// </summary>
        private GuestInfo guestInfo;

        /// <summary>
        /// Backing field for the StampInfo property. Only the property setter assigns it;
        /// GetStampLibraryInfo returns the array it builds without storing it here.
        /// </summary>
        private StampInfo[] stampInfo = null;

        public StampInfo[] StampInfo
        {
            get { return this.stampInfo; }
            set { this.stampInfo = value; }
        }

        /// <summary>
        /// Set by GameChangeCPU when the server switches the opponent to a CPU, and cleared by
        /// AppSelectRoom at the next room. While it is true, a socket drop ends the session instead
        /// of retrying, the first attack message turns on proxy mode, and an online opponent call
        /// waits a random 1 to 10 seconds before it is applied.
        /// </summary>
        private Boolean isCPU = false;

        /// <summary>
        /// Kind and class of the last handled message, skipping stamps (1301), the three kinds 1561
        /// to 1563 and the CPU switch (1061). The offline CPU logic reads lastReceivedMsgKind to
        /// tell which step of a turn it is answering after a takeover, so those excluded kinds can
        /// never change that decision.
        /// </summary>
        private string lastReceivedMsgKind;
        /// <summary>
        /// Exposed through LastSentMsgKind and LastSentMsgClass. After the constructor, only those
        /// property setters change them.
        /// </summary>
        private string lastSentMsgKind;
        private string lastReceivedMsgClass;
        private string lastSentMsgClass;
        /// <summary>
        /// Item ID and class of the last defence reply: "00150" or "00160" with class "01", or
        /// empty strings after GameNotUseDefenceItem. The offline CPU also writes them when it
        /// simulates its own shuffle or change.
        /// </summary>
        private string lastSentDefenceItemUseReID;
        private string lastSentDefenceItemUseReClass;
        /// <summary>
        /// Item ID taken from the last defence-item result handled by GameDefenceItemUseCf.
        /// HandleProxyModePlayer1033RE reads it to choose between finishing a shuffle ("00150") and
        /// finishing a change.
        /// </summary>
        private string lastReceiveDefenceItemUseReID;
        /// <summary>
        /// True from the moment StartConnectionRetryProcess begins until ReopenConnection
        /// reconnects. It keeps the retry loop running and makes GameUseStamp and
        /// GameSyncPracticeData refuse to send. It is cleared again by room selection, the continue
        /// reply and the login reply.
        /// </summary>
        private bool playerDisconnected;
        /// <summary>
        /// Raised by ReopenConnection only while it resends the queued calls after a reconnect. It
        /// is exposed through ClearingPendingQueue.
        /// </summary>
        private bool clearingPendingQueue;
        /// <summary>
        /// Start of the current reconnect episode. ReopenConnection measures the elapsed time from
        /// this point against playerConnRetryTimeoutLimit.
        /// </summary>
        private DateTime connectRetryStartTime;
        private Thread trdConnectRetry;
        private Thread trdConnectionCheck;
        /// <summary>
        /// Updated for every message that reaches header parsing in sock_AsyncReceive, including
        /// messages injected with a null source.
        /// </summary>
        private DateTime lastReceivedMsgTime;
        /// <summary>
        /// Last sign of life from the opponent. It is set at game start, on a stamp whose header
        /// user is not this player, and after a successful reconnect.
        /// </summary>
        private DateTime lastReceivedMsgTimeOpponent;
        /// <summary>
        /// Timing settings in milliseconds. The constructor sets defaults, and AppConnect replaces
        /// each one that the login reply carries as a number. Inside this class only
        /// playerConnRetryTimeoutLimit is used, by ReopenConnection; the other three are only
        /// exposed through their properties.
        /// </summary>
        private int playerConnTimeoutLimit;
        private int opponentConnTimeoutLimit;
        private int playerConnRetryTimeoutLimit;
        private int playerConnKeepAliveInterval;
        /// <summary>
        /// True in offline practice mode, set by SetOfflineNumer0nMode. While it is set, several
        /// status guards are skipped and a socket drop only raises offlineServerDisconnect. The
        /// result handlers also take their result from offlineBonusTitleInfo instead of parsing the
        /// message.
        /// </summary>
        private bool numer0nModeOffline;
        /// <summary>
        /// Set when the socket drops in offline mode. It makes GameSyncPracticeData refuse, and it
        /// is the trigger CleanUpPractice checks before tearing the connection down.
        /// </summary>
        private bool offlineServerDisconnect;
        /// <summary>
        /// CPU-side model. It is initialised with true and fed PlayerNumber, produces the CPU's
        /// calls at the player's number, and is narrowed by the CPU's own attack items and by the
        /// player's shuffle, change and double reveals.
        /// </summary>
        private BattlePracticeManager practiceManager;
        /// <summary>
        /// Player-side model. It is initialised with false and fed OpponentNumber, and tracks how
        /// far the player's calls have narrowed the CPU's number. CheckUseOfflineDefenseItem reads
        /// its candidate count to decide when the CPU defends.
        /// </summary>
        private BattlePracticeManager practicePlayerManager;
        /// <summary>
        /// Defaults to 1, and SetOfflineNumer0nMode and GameChangeCPU replace it. The CPU uses
        /// planned attack items only when this is above 0, and it is passed to both practice models
        /// at every InitSet.
        /// </summary>
        private int cpuDifficultyLevel;
        /// <summary>
        /// While true, sock_AsyncReceive drops every message whose source is not null, so only the
        /// CPU messages injected by this class are handled. Several receive handlers also skip
        /// their practice-model updates while it is set. It is turned on when a CPU opponent takes
        /// part in a running match, and cleared by GameWin, GameGiveUp and the online branch of
        /// HandleOfflineCPUWin.
        /// </summary>
        private bool onlineCPUProxyMode;
        private bool numer0nQuestMode;
        private bool numer0nPlayCycleMode;
        /// <summary>
        /// Set by GamePracticeBattleDataSyncCf once the sync reply has been handled, even when
        /// parsing that reply threw.
        /// </summary>
        private bool practiBattleInfoSynced;
        /// <summary>
        /// Every valid banner parsed from the login reply. The MenuBannerInfo property exposes only
        /// those that were active at parse time.
        /// </summary>
        private MenuBannerInfo[] _menuBannerInfo;
        /// <summary>
        /// Name and icon sent by ChangeUserName and ChangeUserIcon. They are applied to PlayerInfo
        /// only when the matching reply reports "OK".
        /// </summary>
        private string strNewUserName;
        private string strNewIconID;
        /// <summary>
        /// Items passed to the last BuyItem whose send succeeded. AppBuyItemCf credits the player
        /// from this array, so a second BuyItem before the first reply arrives replaces what that
        /// reply will apply.
        /// </summary>
        private ShopItem[] buyItems;
        private Thread trdChangeUserIcon;
        private string strUserIconCd;
        private Thread trdBuyGold;
        /// <summary>
        /// Worker thread started for each CreateOfflineMessage call; it runs
        /// HandleOfflineMessaging.
        /// </summary>
        private Thread offlineMsgHandlerThread;
        /// <summary>
        /// Bytes of the outgoing message the CPU logic is working on. CreateOfflineMessage and
        /// UpdateGameStatus store it, the Get... helpers and SetPlayerCurrentCallValue parse it,
        /// and GameChangeCPU replays the last one when the CPU takes over.
        /// </summary>
        private byte[] offlineMessage;
        /// <summary>
        /// Result built by PrepareOfflineGameResultMessage. The win, loss and give-up handlers read
        /// it in offline mode instead of parsing their message.
        /// </summary>
        private BonusTitleInfo offlineBonusTitleInfo;
        /// <summary>
        /// Room ID read from the player's room-selection message. Both practice models are
        /// initialised with it at every new battle and every continue.
        /// </summary>
        private string offlineRoomID;
        /// <summary>
        /// The rc argument of CreateOfflineMessage. It is true when GameChangeCPU replays a
        /// buffered message after a takeover, which sends the CPU logic down its proxy paths and
        /// skips reapplying a shuffle or change.
        /// </summary>
        private bool repeatFunctionCall;
        private int questNo = 1;
        /// <summary>
        /// The CPU's own number, sent as OpponentAnser in the injected messages. It is drawn
        /// through GetRandomCallValue at a new battle, replaced when the CPU shuffles or changes,
        /// and copied from OpponentNumber when a running match is handed to the CPU.
        /// </summary>
        private string CPUCallValue = string.Empty;
        /// <summary>
        /// The CPU's latest call at the player's number. GetNextCallValue receives it as the
        /// previous call, and it is reset to empty whenever a new battle or rematch starts.
        /// </summary>
        private string currentCPUCallValue = string.Empty;
        /// <summary>
        /// The player's latest call, read from the buffered message. CheckUseOfflineDefenseItem
        /// does not consider any defence until this is non-empty.
        /// </summary>
        private string currentPlayerCallValue = string.Empty;

        /// <summary>
        /// Six CPU profiles built by SetCPUTypeList in the constructor.
        /// </summary>
        private List<CPUType> cpuType = new List<CPUType>();

        public List<CPUType> CPUTypeList
        {
            get { return this.cpuType; }
            set { this.cpuType = value; }
        }
        
        /// <summary>
        /// GameChangeCPU asks it for a difficulty level that matches the opponent's level.
        /// </summary>
        public CPUTypeInfo CPUTypeInfo { get; set; }

        /// <summary>
        /// Numer0nアプリケーションの処理を提供するクラスです。
        /// </summary>
        public Numer0nApp()
        {
            // Fallback object that the PlayerInfo getter returns whenever no logged-in player is
            // stored.
            guestInfo = new GuestInfo();

            // Starting as Disconnect means the only status-gated kind sock_AsyncReceive accepts is
            // the login reply (1001), until AppConnect succeeds.
            Status = AppStatus.Disconnect;

            clearingPendingQueue = false;
            lastSentMsgKind = string.Empty;
            lastSentMsgClass = string.Empty;
            lastReceivedMsgKind = string.Empty;
            lastReceivedMsgClass = string.Empty;
            lastSentDefenceItemUseReID = string.Empty;
            lastSentDefenceItemUseReClass = string.Empty;

            playerDisconnected = false;

            receivedMsgSet = new HashSet<string>();

            // Both timestamps start at construction time, so LastReceivedMsgTime and
            // LastReceivedMsgTimeOpponent never return the default DateTime.
            lastReceivedMsgTime = DateTime.Now;
            lastReceivedMsgTimeOpponent = DateTime.Now;

            // Defaults in milliseconds: 15 s for each side's timeout, 65 s for reconnect retries
            // and 10 s for keep-alive. They apply until AppConnect reads values from the login
            // reply.
            playerConnTimeoutLimit = 15000; //15 seconds
            opponentConnTimeoutLimit = 15000; //15 seconds
            playerConnRetryTimeoutLimit = 65000; //65 seconds
            playerConnKeepAliveInterval = 10000; //10 seconds
            
            practiceManager = new BattlePracticeManager();
            practicePlayerManager = new BattlePracticeManager();

            cpuDifficultyLevel = 1;

            onlineCPUProxyMode = false;

            // Builds the CPU profile list once per instance, so the random shuffle-or-change
            // choice for profiles 3 and 5 is fixed for this object's lifetime.
            this.SetCPUTypeList();

            this.CPUTypeInfo = new CPUTypeInfo();
            this.PracticeBattleBonusTitleInfo = null;
        }

        /// <summary>
        /// Read-only outside this class. It is set in sock_AsyncDisconnect during offline mode and
        /// cleared by CleanUpPractice and SetOfflineNumer0nMode.
        /// </summary>
        public Boolean OfflineServerDisconnect {
            get { return offlineServerDisconnect; }
        }

        /// <summary>
        /// Does the app sync with battle info
        /// </summary>
        public Boolean PractiBattleInfoSynced { get { return this.practiBattleInfoSynced; } set { this.practiBattleInfoSynced = value; } }

        public int RunningQuestNo { get { return questNo; } set { questNo = value; } }

        public Boolean OnlineCPUProxyMode { get { return this.onlineCPUProxyMode; } set { this.onlineCPUProxyMode = value; } }

        public Boolean Numer0nQuestMode { get { return this.numer0nQuestMode; } set { this.numer0nQuestMode = value; } }

        public Boolean Numer0nPlayCycleMode { get { return this.numer0nPlayCycleMode; } set { this.numer0nPlayCycleMode = value; } }

        /// <summary>
        /// GameChangeCPU overwrites this from CPUTypeInfo when a running match is handed to the
        /// CPU.
        /// </summary>
        public Int32 CPUDifficultyLevel {
            get { return this.cpuDifficultyLevel; }
            set { this.cpuDifficultyLevel = value; }
        }

        public int PlayerConnTimeoutLimit
        {
            get { return playerConnTimeoutLimit; }
        }

        public Boolean Numer0nModeOffline
        {
            get { return this.numer0nModeOffline; }
            set { this.numer0nModeOffline = value; }
        }

        public int OpponentConnTimeoutLimit
        {
            get { return opponentConnTimeoutLimit; }
        }

        public int PlayerConnRetryTimeoutLimit
        {
            get { return playerConnRetryTimeoutLimit; }
        }

        public int PlayerConnKeepAliveInterval
        {
            get { return playerConnKeepAliveInterval; }
        }

        public DateTime LastReceivedMsgTime
        {
            get { return lastReceivedMsgTime; }
        }

        public DateTime LastReceivedMsgTimeOpponent
        {
            get { return lastReceivedMsgTimeOpponent; }
        }

        public bool IsCPU
        {
            get { return isCPU; }
        }

        public bool ClearingPendingQueue
        {
            get { return clearingPendingQueue; }
            set { clearingPendingQueue = value; }
        }

        public bool PlayerDisconnected
        {
            get { return playerDisconnected; }
            set { playerDisconnected = value; }
        }

        public string LastSentDefenceItemUseReID
        {
            get { return lastSentDefenceItemUseReID; }
            set { lastSentDefenceItemUseReID = value; }
        }

        public string LastSentDefenceItemUseReClass
        {
            get { return lastSentDefenceItemUseReClass; }
            set { lastSentDefenceItemUseReClass = value; }
        }

        public string LastReceivedMsgKind
        {
            get { return lastReceivedMsgKind; }
            set { lastReceivedMsgKind = value; }
        }

        public string LastSentMsgKind
        {
            get { return lastSentMsgKind; }
            set { lastSentMsgKind = value; }
        }

        public string LastReceivedMsgClass
        {
            get { return lastReceivedMsgClass; }
            set { lastReceivedMsgClass = value; }
        }

        public string LastSentMsgClass
        {
            get { return lastSentMsgClass; }
            set { lastSentMsgClass = value; }
        }

        /// <summary>
        /// Created by Connect from the AppServerInfo and set to null by Disconnect.
        /// </summary>
        public ServerInfo ServerInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Changed only inside this class, by the receive handlers, SetOfflineNumer0nMode,
        /// TestGameStart and Disconnect. sock_AsyncReceive reads it before dispatching most kinds,
        /// and most public requests check it before sending.
        /// </summary>
        public AppStatus Status
        {
            get;
            private set;
        }

        /// <summary>
        /// Never returns null. Before login and after Disconnect it returns guestInfo. Code that
        /// reads the playerInfo field directly does not get this fallback.
        /// </summary>
        public PlayerInfo PlayerInfo
        {
            get {
                
                if (this.playerInfo == null){
                    return
                        this.guestInfo;
                }

                return this.playerInfo;
            }
            private set { this.playerInfo = value; }
        }

        /// <summary>
        /// Filled by AppRegistIdListCf. GetRegistFriendsInfo sets it to null when it sends the
        /// request, so it stays null until that reply has been parsed.
        /// </summary>
        public FriendInfo[] RegistFriendsInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by Connect from its caller and sent by GetFacebookFriendsInfo; Disconnect clears it.
        /// </summary>
        public string[] FacebookFriendsID
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled by AppGetFacebookStatusCf. GetFacebookFriendsInfo nulls it first, so it is null
        /// while a request is outstanding.
        /// </summary>
        public FriendInfo[] FacebookFriendsInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Pending friend battle requests. AppIdBattleNt appends to it, AppIdBattleCancelNt removes
        /// by user, and ClearBattleRequestInfoList disposes every entry and nulls the array.
        /// </summary>
        public BattleRequestInfo[] BattleRequestInfoList
        {
            get;
            private set;
        }

        /// <summary>
        /// Current match state. AppStartGame creates it, while SelectRoom and Disconnect set it to
        /// null, and it is also publicly settable.
        /// </summary>
        public GameInfo GameInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt from the MsManager data on every read; nothing is cached.
        /// </summary>
        public NewsInfo NewsInfo
        {
            get { return GetNewsInfo(); }
        }

        /// <summary>
        /// Built by AppConnect from the bonus, title and level-up nodes of the login reply.
        /// </summary>
        public BonusTitleInfo LoginBonusTitleInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Built from the play-cycle and practice sync replies, and reset to null by the
        /// constructor and by Disconnect.
        /// </summary>
        public BonusTitleInfo PracticeBattleBonusTitleInfo
        {
            get;
            set;
        }
        public ShopInfo ShopInfo
        {
            get { return GetShopInfo(); }
        }

        /// <summary>
        /// Replaced by AppGetRankingCf; it holds at most 100 entries because the reply is read as
        /// 100 slots.
        /// </summary>
        public RankingInfo[] RankingInfo
        {
            get;
            private set;
        }

        public GoldRoomRankingInfo[] GoldRoomRankingInfo
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Like ShopInfo and NewsInfo, recomputed on each read. AnalyzeMsRoom rewrites the MsRoom
        /// items this draws from.
        /// </summary>
        public RoomInfo[] RoomInfo
        {
            get { return GetRoomInfo(); }
        }

        /// <summary>
        /// Evaluated for the current PlayerInfo, so it reflects the guest object before login.
        /// </summary>
        public TitleInfo TitleInfo
        {
            get { return GetTitleInfo(this.PlayerInfo); }
        }

        /// <summary>
        /// AppConnect sets only the item kind, while AppUnconfirmedRewardResult sets the kind plus
        /// the four counts.
        /// </summary>
        public RewardInfo RewardInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds only the banners whose start is at or before Numer0nSystem's DateTime and whose
        /// end is after it, as of the moment the login reply was parsed.
        /// </summary>
        public MenuBannerInfo[] MenuBannerInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Receives (true, null) after a successful login and (false, "0001") for every connect or
        /// login failure. On socket failures it is called from the connect thread, not the caller's
        /// thread.
        /// </summary>
        public AppResultDelegate ConnectResult
        {
            get;
            set;
        }
        /// <summary>
        /// Raised when the socket drops outside a human match. A drop during one starts the
        /// reconnect process instead.
        /// </summary>
        public AppDisconnectDelegate ServerDisconnect
        {
            get;
            set;
        }
        /// <summary>
        /// Raised when reconnecting gives up, either at the retry time limit or on the server's
        /// 1563 message.
        /// </summary>
        public AppDisconnectDelegate GameDisconnect
        {
            get;
            set;
        }
        /// <summary>
        /// Raised each time ReopenConnection re-establishes the socket.
        /// </summary>
        public AppDisconnectDelegate GameReconnect
        {
            get;
            set;
        }

        /// <summary>
        /// Result callbacks receive (success, errorCode). The code is the server's ErrorCode on
        /// failure and null on success.
        /// </summary>
        public AppResultDelegate ChangeUserNameResult
        {
            get;
            set;
        }

        public AppResultDelegate ChangeUserIconResult
        {
            get;
            set;
        }

        public AppResultDelegate BuyGoldResult
        {
            get;
            set;
        }

        public AppResultDelegate BuyItemResult
        {
            get;
            set;
        }

        public AppResultDelegate BuyStampResult
        {
            get;
            set;
        }

        /// <summary>
        /// Always invoked with (true, "0000") after a play-cycle reply, whether or not parsing it
        /// succeeded.
        /// </summary>
        public AppResultDelegate PlayCycleCompleteResult
        {
            get;
            set;
        }

        /// <summary>
        /// Both ranking callbacks are invoked with (true, null) once the list has been rebuilt.
        /// </summary>
        public AppResultDelegate GetRankingInfoResult
        {
            get;
            set;
        }

        public AppResultDelegate GetGoldRoomRankingInfoResult
        {
            get;
            set;
        }

        /// <summary>
        /// Raised after AppStartGame has built GameInfo and moved Status to Game.
        /// </summary>
        public AppNotifyDelegate StartGameNotify
        {
            get;
            set;
        }

        public AppNotifyDelegate CancelSelectRoomNotify
        {
            get;
            set;
        }

        public AppNotifyDelegate DenialFriendBattleNotify
        {
            get;
            set;
        }

        public AppNotifyDelegate SetNumberBeforeDisconnectNotify
        {
            get;
            set;
        }

        /// <summary>
        /// Main game event channel. It receives a GameStatus plus up to two strings whose meaning
        /// depends on the event, such as the old and new number for ShuffleComplate.
        /// </summary>
        public AppChangeGameStatusNotifyDelegate AppChangeGameStatusNotify
        {
            get;
            set;
        }

        /// <summary>
        /// Raised after AppUnconfirmedRewardResult has updated RewardInfo, Gold and items.
        /// </summary>
        public AppNotifyDelegate OnGetUnconfirmedRewardResult
        {
            get;
            set;
        }

        /// <summary>
        /// Raised for every 1099 message, in any status, without parsing the message.
        /// </summary>
        public AppNotifyDelegate AppExceptionNotify
        {
            get;
            set;
        }

        /// <summary>
        /// Only checks that a socket object exists. It turns true as soon as RunConnect creates
        /// one, before Connect succeeds, and false while a reconnect is pending.
        /// </summary>
        public bool IsConnected
        {
            get { return (_sock != null); }
        }

        
        /// <summary>
        /// サーバに接続します。
        /// </summary>
        /// <param name="strUserID">アプリユーザID</param>
        /// <param name="srv">サーバ情報</param>
        /// <param name="bolTutorialComplete">チュートリアルが完了しているか</param>
        /// <param name="strFacebookFriendsID">Facebookの友達IDリスト</param>
        public void Connect(string strUserID, AppServerInfo srv, bool bolTutorialComplete, string[] strFacebookFriendsID)
        {
            // Tears down any previous session first, which also clears PlayerInfo, GameInfo, the
            // friend lists and the bonus results.
            Disconnect();

            this.strUserID = strUserID;
            this.srvInfo = srv;
            this.bolTutorialComplete = bolTutorialComplete;
            FacebookFriendsID = strFacebookFriendsID;

            // ServerInfo mirrors the target server until Disconnect clears it.
            this.ServerInfo = new ServerInfo(srv.ServerID, srv.Host, srv.Port);

            // Connecting runs on its own thread, so Connect returns at once. The outcome arrives
            // later through ConnectResult, after AppConnect handles the reply.
            _trdConnect = new Thread(new ThreadStart(RunConnect));
            _trdConnect.Start();
        }

        /// <summary>
        /// 別スレッドでサーバに接続します。
        /// </summary>
        private void RunConnect()
        {
            // ソケットに接続してメッセージの受信待機を開始
            _sock = new Numer0nSocketClient(srvInfo.Host, srvInfo.Port);
            // Handlers are attached before connecting, so no message or disconnect notice can
            // arrive unhandled once receiving starts.
            _sock.AsyncReceive += sock_AsyncReceive;
            _sock.AsyncDisconnect += sock_AsyncDisconnect;
            // Incoming bytes are split into messages at the two-byte end marker set here.
            // ReConnect and TestGameStart use the same marker.
            _sock.SocketReceiver = new Numer0nSocketReceiverEOD() { EOD = new byte[] { 0x03, 0x04 } };

            Numer0nReturnCode ret = _sock.Connect();
            if (ret.IsError || ret.IsException)
            {
                // Clearing _sock before Disconnect keeps Disconnect from sending a disconnect
                // notice over a socket that never connected.
                _sock = null;
                Disconnect();
                ConnectResult(false, "0001");
                return;
            }

            ret = _sock.BeginAsyncReceive();
            if (ret.IsError || ret.IsException)
            {
                // Here the socket did connect, so Disconnect still sends the notice and closes it
                // before the failure is reported.
                Disconnect();
                ConnectResult(false, "0001");
                return;
            }

            // The login request carries the user ID, server ID and a tutorial flag of "1" when
            // complete and "0" otherwise. The reply is dispatched to AppConnect only while Status
            // is still Disconnect.
            MsgAppConnectRq msg = MsgManager.MsgAppConnectRq;
            msg.InitializeNm(strUserID);
            msg.SetStringValue("Body/UserID", strUserID);
            msg.SetStringValue("Body/ServerID", srvInfo.ServerID);
            msg.SetStringValue("Body/TutorialFlag", bolTutorialComplete ? "1" : "0");
            ret = _sock.Send(msg.GetByteValue(), 0, msg.Size);
        }

        /// <summary>
        /// 未確認のプレゼント取得状況を取得します。
        /// </summary>
        /// <returns></returns>
        public bool UnconfirmedRewardResult()
        {
            // Guests, sessions without a socket, and any status other than Normal get false
            // without anything being sent.
            if (this.Status != AppStatus.Normal ||
                    this._sock == null ||
                    this.PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                return false;
            }

            MsgAppUnconfirmedRewardResultRq msgOut = MsgManager.MsgAppConfirmedRewardResultRq;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            // True only means the request was sent. The answer arrives as kind 1201 and ends in
            // OnGetUnconfirmedRewardResult.
            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 未確認のプレゼント取得状況受信処理です。
        /// </summary>
        /// <param name="b"></param>
        private void AppUnconfirmedRewardResult(byte[] b)
        {
            Debug.Log("Receive - AppUnconfirmedRewardResult");

            // Dispatched for kind 1201 in any status. Like most receive handlers here, it calls
            // ClearNm on the shared template before loading the new bytes.
            MsgAppUnconfirmedRewardResultCf msgIn = MsgManager.MsgAppConfirmedRewardResultCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            RewardInfo wk_RewardInfo = new RewardInfo();

            string strGaveItemKind = msgIn.GetStringValue("Body/GaveItemKind");
            // Enum.Parse accepts a member name or a numeric string for GaveItemKind.
            wk_RewardInfo.gaveItemKind = (RewardInfo.GaveItemKind)Enum.Parse(typeof( RewardInfo.GaveItemKind ), strGaveItemKind);

            int intItemUnconfirmedNum;
            string strItemUnconfirmedNum = msgIn.GetStringValue("Body/ItemUnconfirmedNum");
            // Each count that fails to parse keeps the default value of a new RewardInfo.
            if (int.TryParse(strItemUnconfirmedNum, out intItemUnconfirmedNum))
            {
                wk_RewardInfo.intItemUnconfirmedNum = intItemUnconfirmedNum;
            }

            int intItemGaveNum;
            string strItemGaveNum = msgIn.GetStringValue("Body/ItemGaveNum");
            if (int.TryParse(strItemGaveNum, out intItemGaveNum))
            {
                wk_RewardInfo.intItemGaveNum = intItemGaveNum;
            }

            // The same parse variables are reused for the two gold counts.
            strItemUnconfirmedNum = msgIn.GetStringValue("Body/GoldUnconfirmedNum");
            if (int.TryParse(strItemUnconfirmedNum, out intItemUnconfirmedNum))
            {
                wk_RewardInfo.intGoldUnconfirmedNum = intItemUnconfirmedNum;
            }

            strItemGaveNum = msgIn.GetStringValue("Body/GoldGaveNum");
            if (int.TryParse(strItemGaveNum, out intItemGaveNum))
            {
                wk_RewardInfo.intGoldGaveNum = intItemGaveNum;

                // Gold is credited locally: with Gold 100 and a GoldGaveNum of 30 the player shows
                // 130, without a fresh player record from the server.
                PlayerInfo.Gold = PlayerInfo.Gold + intItemGaveNum;
            }

            this.RewardInfo = wk_RewardInfo;

            // Items are parsed into a scratch PlayerInfo and only its Item object is copied back,
            // so name, counts and stamps stay as they were. Items missing from the message take
            // the values of a new PlayerInfo.
            PlayerInfo playerInfo = new PlayerInfo();
            this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);
            this.PlayerInfo.Item = playerInfo.Item;

            if (this.OnGetUnconfirmedRewardResult != null)
            {
                this.OnGetUnconfirmedRewardResult();
            }
        }

        /// <summary>
        /// ユーザ名を変更する処理です。
        /// </summary>
        /// <param name="strNewUserName">変更するユーザ名</param>
        /// <returns>成功したらTrue</returns>
        public bool ChangeUserName(string strNewUserName)
        {
            // Same guard as the other account requests: Normal status, a socket, and a player who
            // is not a guest.
            if (Status != AppStatus.Normal ||
                    _sock == null || 
                    PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                return false;
            }

            MsgAppChangeUserNameRq msgOut = MsgManager.MsgAppChangeUserNameRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/UserID", PlayerInfo.UserID);
            msgOut.SetStringValue("Body/UserName", strNewUserName);
            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // Remembered only after a successful send. AppChangeUserNameCf applies it when the
            // server answers "OK".
            this.strNewUserName = strNewUserName;
            return true;
        }

        /// <summary>
        /// ユーザ名変更処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppChangeUserNameCf(byte[] b)
        {
            Debug.Log("Receive - AppChangeUserNameCf");

            MsgAppChangeUserNameCf msgIn = MsgManager.MsgAppChangeUserNameCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strResult = msgIn.GetStringValue("Body/Result");
            string strErrorCode = msgIn.GetStringValue("Body/ErrorCode");

            bool bolDone = false;
            // Only the exact string "OK" counts as success. The error code is passed through on
            // failure and replaced with null on success.
            if (string.Equals(strResult, "OK"))
            {
                PlayerInfo.UserName = strNewUserName;
                bolDone = true;
                strErrorCode = null;
            }

            if (ChangeUserNameResult != null)
            {
                ChangeUserNameResult(bolDone, strErrorCode);
            }
        }

        /// <summary>
        /// 対人戦のプレイサイクルの完了メッセージの確認応答の受取りのインサンタンスメソッドです
        /// </summary>
        /// <param name="b"></param>
        private void AppPlayCycleCompleteCf(byte[] b)
        {
            Debug.Log("Receive - MsgAppPlayCycleCompleteCf");

            MsgAppPlayCycleCompleteCf msgIn = MsgManager.MsgAppPlayCycleCompleteCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            try
            {
                // The bonus, title and level-up results of the cycle are kept in
                // PracticeBattleBonusTitleInfo.
                BonusTitleInfo wk_practiceBattleResultInfo = this.CreateBonusTitleInfo(msgIn);
                this.PracticeBattleBonusTitleInfo = wk_practiceBattleResultInfo;

                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

                // This handler parses no stamp data, so the four stamp fields are copied from the
                // current PlayerInfo before it is replaced.
                playerInfo.StampPkgIDList = this.PlayerInfo.StampPkgIDList;
                playerInfo.StampShopVersion = this.PlayerInfo.StampShopVersion;
                playerInfo.SpecialStampIDList = this.PlayerInfo.SpecialStampIDList;
                playerInfo.StampID = this.PlayerInfo.StampID;

                // The whole PlayerInfo is replaced, so any numeric field the reply lacks falls
                // back to a new PlayerInfo's value.
                this.PlayerInfo = playerInfo;

                // Also rebuilds the shared MsRoom list when the reply carries a room count.
                this.AnalyzeMsRoom(msgIn);
            }
            catch
            {
            }

            // An exception in the parsing above is caught and discarded, and the callback still
            // reports success.
            if (this.PlayCycleCompleteResult != null)
            {
                this.PlayCycleCompleteResult(true, "0000");
            }
        }

        /// <summary>
        /// 対人戦のプレイサイクルの完了メッセージの送信を行うインスタンスメソッドです。
        /// </summary>
        /// <param name="username">ユーザ名</param>
        /// <param name="iconid">アイコン</param>
        /// <param name="isSkipped">スキップされていんか</param>
        /// <returns></returns>
        public bool AppPlayCycleComplete(string username, string iconid, bool isSkipped)
        {
            // Needs only a socket. Unlike the account requests, it checks neither Status nor guest
            // kind.
            if (this._sock == null)
            {
                return false;
            }

            MsgAppPlayCycleCompleteRq msgOut = MsgManager.MsgAppPlayCycleCompleteRq;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            msgOut.SetStringValue("Body/UserID", this.PlayerInfo.UserID);
            msgOut.SetStringValue("Body/UserName", username);
            msgOut.SetStringValue("Body/IconID", iconid);
            // Skipped is written as "0" when isSkipped is true and "1" when it is false.
            msgOut.SetStringValue("Body/Skipped", isSkipped ? "0" : "1");
            Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // The reply, kind 2002, is handled by AppPlayCycleCompleteCf in any status.
            return true;
        }

        /// <summary>
        /// ユーザのアイコンを変更する処理です。
        /// </summary>
        /// <param name="strNewIconID">アイコンの画像ID</param>
        /// <returns>成功したらTrue</returns>
        public bool ChangeUserIcon(string strNewIconID)
        {
            if (Status != AppStatus.Normal ||
                    _sock == null ||
                    PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                return false;
            }

            MsgAppChangeIconRq msgOut = MsgManager.MsgAppChangeIconRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/UserID", PlayerInfo.UserID);
            msgOut.SetStringValue("Body/IconID", strNewIconID);
            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // Remembered only after a successful send; AppChangeUserIconCf applies it on an "OK"
            // reply.
            this.strNewIconID = strNewIconID;
            return true;
        }

        /// <summary>
        /// ユーザアイコン変更処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppChangeUserIconCf(byte[] b)
        {
            Debug.Log("Receive - AppChangeUserIconCf");

            MsgAppChangeIconCf msgIn = MsgManager.MsgAppChangeIconCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strResult = msgIn.GetStringValue("Body/Result");
            string strErrorCode = msgIn.GetStringValue("Body/ErrorCode");

            bool bolDone = false;
            // Same rule as the name change: only "OK" updates IconImage and nulls the error code.
            if (string.Equals(strResult, "OK"))
            {
                PlayerInfo.IconImage = strNewIconID;
                bolDone = true;
                strErrorCode = null;
            }

            if (ChangeUserIconResult != null)
            {
                ChangeUserIconResult(bolDone, strErrorCode);
            }
        }

        /// <summary>
        /// ランキング情報を取得する処理です。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GetRankingInfo()
        {
            if (Status != AppStatus.Normal ||
                    _sock == null ||
                    PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                return false;
            }

            MsgAppGetRankingInfoRq msgOut = MsgManager.MsgAppGetRankingInfoRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            // The reply, kind 1083, rebuilds RankingInfo in AppGetRankingCf.
            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ランキング取得処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppGetRankingCf(byte[] b)
        {
            Debug.Log("Receive - AppGetRankingCf");

            MsgAppGetRankingInfoCf msgIn = MsgManager.MsgAppGetRankingInfoCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            List<RankingInfo> l = new List<RankingInfo>();
            // The reply is read as 100 fixed slots. A slot whose rank or chip count does not
            // parse, or whose name is empty, is skipped. A reply with 42 filled slots therefore
            // gives 42 entries, in slot order.
            for (int i = 0; i < 100; i++)
            {
                string strBaseNode = string.Format("Body/RankingDet/{0}/", i);
                string strRanking = msgIn.GetStringValue(strBaseNode + "Ranking");
                string strUserName = msgIn.GetStringValue(strBaseNode + "UserName");
                string strChipNum = msgIn.GetStringValue(strBaseNode + "ChipNum");

                int intRanking;
                int intChipNum;
                if (!int.TryParse(strRanking, out intRanking) ||
                        string.IsNullOrEmpty(strUserName) ||
                        !int.TryParse(strChipNum, out intChipNum))
                {
                    continue;
                }
                l.Add(new RankingInfo(intRanking, strUserName, intChipNum));
            }

            RankingInfo = l.ToArray();

            if (GetRankingInfoResult != null)
            {
                GetRankingInfoResult(true, null);
            }
        }

        /// <summary>
        /// ゴールドルームランキング情報を取得する処理です。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GetGoldRoomRankingInfo()
        {
            if (Status != AppStatus.Normal ||
                    _sock == null ||
                    PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                return false;
            }

            MsgAppGetGoldRoomRankingInfoRq msgOut = MsgManager.MsgAppGetGoldRoomRankingInfoRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ゴールドルームランキング取得処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppGetGoldRoomRankingCf(byte[] b)
        {
            Debug.Log("Receive - AppGetGoldRoomRankingCf");

            MsgAppGetGoldRoomRankingInfoCf msgIn = MsgManager.MsgAppGetGoldRoomRankingInfoCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            List<GoldRoomRankingInfo> l = new List<GoldRoomRankingInfo>();
            // Same 100-slot layout as the chip ranking, with win and total counts instead of
            // chips. All four fields must be valid for a slot to be kept.
            for (int i = 0; i < 100; i++)
            {
                string strBaseNode = string.Format("Body/RankingDet/{0}/", i);
                string strRanking = msgIn.GetStringValue(strBaseNode + "Ranking");
                string strUserName = msgIn.GetStringValue(strBaseNode + "UserName");
                string strWinCount = msgIn.GetStringValue(strBaseNode + "WinCount");
                string strTotalCount = msgIn.GetStringValue(strBaseNode + "TotalCount");

                int intRanking;
                int intWinCount;
                int intTotalCount;
                if (!int.TryParse(strRanking, out intRanking) ||
                        string.IsNullOrEmpty(strUserName) ||
                        !int.TryParse(strWinCount, out intWinCount) ||
                        !int.TryParse(strTotalCount, out intTotalCount))
                {
                    continue;
                }
                l.Add(new GoldRoomRankingInfo(intRanking, strUserName, intWinCount, intTotalCount));
            }

            GoldRoomRankingInfo = l.ToArray();

            if (GetGoldRoomRankingInfoResult != null)
            {
                GetGoldRoomRankingInfoResult(true, null);
            }
        }
        
        /// <summary>
        /// ショップデータを返却するメソッド
        /// </summary>
        /// <returns>ショップアイテムの情報を返します。</returns>
        public static ShopInfo GetShopInfo()
        {
            // Static: it reads the shared Numer0nSystem data, not this instance's state.
            Numer0nSystem numerSystem = Numer0nSystem.Instance;

            ShopInfo shopInfo = new ShopInfo();

            //メンテ中なら空のリストを返す
            if (numerSystem.MsManager == null)
            {
                // With no MsManager every category is an empty array rather than null, so callers
                // can iterate without checks.
                shopInfo.Gold = new ShopGoldItem[0];
                shopInfo.Chip = new ShopItem[0];
                shopInfo.Ticket = new ShopItem[0];
                shopInfo.VsItem = new ShopItem[0];
                shopInfo.VirtualItem = new ShopItem[0];

                return shopInfo;
            }

            //買えるアイテムのリストを取得
            MsPriceItem[] priceItemArray = numerSystem.MsManager.MsPrice.GetEnable(numerSystem.DateTime);
            // Price items that GetEnable returns for Numer0nSystem's DateTime are sorted into four
            // lists by ItemClass.
            List<ShopItem> chipList = new List<ShopItem>();
            List<ShopItem> ticketList = new List<ShopItem>();
            List<ShopItem> vsItemList = new List<ShopItem>();
            List<ShopItem> virtualItem = new List<ShopItem>();

            //買えるアイテムのリストを、商品アイテムリストに変換
            foreach (MsPriceItem item in priceItemArray)
            {
                // MonetaryUnit "00" means the price is in chips; every other code is treated as
                // gold.
                MonetaryUnit unit = string.Equals(item.MonetaryUnit, "00")
                    ? MonetaryUnit.CHIP : MonetaryUnit.GOLD;

                ShopItem shopItem = new ShopItem(item.ItemID, item.SubID, item.Priority, item.Num, unit, item.Price,item.ItemClass);

                // ItemClass "03" goes to Chip, "02" to Ticket, "01" to VsItem and "05" to
                // VirtualItem. Any other class is left out of the shop.
                switch (item.ItemClass)
                {
                    case "03":
                        chipList.Add(shopItem);
                        break;
                    case "02":
                        ticketList.Add(shopItem);
                        break;
                    case "01":
                        vsItemList.Add(shopItem);
                        break;
                    case "05":
                        virtualItem.Add(shopItem);
                        break;
                    default:
                        // ここには来ない
                        break;
                }
            }

            //買えるゴールドのリストを取得
            MsGoldItem[] goldItemArray = numerSystem.MsManager.MsGold.GetEnable(numerSystem.DateTime);
            // Gold products come from a separate MsGold table and keep only product ID, quantity
            // and price.
            List<ShopGoldItem> goldList = new List<ShopGoldItem>();

            //買えるゴールドのリストを、商品ゴールドリストに変換
            foreach (MsGoldItem item in goldItemArray)
            {
                ShopGoldItem shopGoldItem = new ShopGoldItem(item.ProductID, item.Num, item.Price);
                goldList.Add(shopGoldItem);
            }

            shopInfo.Gold = goldList.ToArray();
            shopInfo.Chip = chipList.ToArray();
            shopInfo.Ticket = ticketList.ToArray();
            shopInfo.VsItem = vsItemList.ToArray();
            shopInfo.VirtualItem = virtualItem.ToArray();

            return shopInfo;
        }
	    
        /// <summary>
        /// 商品を購入する処理です。
        /// </summary>
        /// <param name="item">ショップの商品リスト</param>
        /// <returns>成功したらTrue</returns>
        public bool BuyItem(ShopItem[] item)
        {
            MsgAppBuyItemRq msgOut = MsgManager.MsgAppBuyItemRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            // At most 48 items go into one request. Passing 50 items sends entries 0 to 47 with
            // BuyItemNum "00048".
            int num = (item.Length > 48) ? 48 : item.Length;
            msgOut.SetStringValue("Body/UserID", PlayerInfo.UserID);
            msgOut.SetStringValue("Body/BuyItemInfo/BuyItemNum", num.ToString("00000"));
            for (int i = 0; i < num; i++ )
            {
                string strBaseNode = string.Format("Body/BuyItemInfo/BuyItemDet/{0}/", i);
                msgOut.SetStringValue(strBaseNode + "ItemID", item[i].ID);
                msgOut.SetStringValue(strBaseNode + "SubID", item[i].SubID);
                msgOut.SetStringValue(strBaseNode + "Priority", item[i].Priority.ToString("000"));
                msgOut.SetStringValue(strBaseNode + "ItemClass", item[i].ItemClass);
                // Every entry asks for a quantity of one, whatever ItemNum the shop item carries.
                msgOut.SetStringValue(strBaseNode + "Num", "00001");
            }
            // Header/Length is written after the variable number of detail entries, so it carries
            // the final message size as six digits.
            msgOut.SetStringValue("Header/Length", msgOut.Size.ToString("000000"));

            Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            // Stored only after the send succeeds. AppBuyItemCf credits the player from this
            // array.
            this.buyItems = item;

            return true;
        }

        /// <summary>
        /// 商品購入処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppBuyItemCf(byte[] b)
        {
            Debug.Log("Receive - AppBuyItemCf");

            MsgAppBuyItemCf msgIn = MsgManager.MsgAppBuyItemCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strResult = msgIn.GetStringValue("Body/Result");
            string strErrorCode = msgIn.GetStringValue("Body/ErrorCode");

            // Dispatched for kind 1084 in any status. On "OK" the purchase is applied locally from
            // buyItems, not from a new player record.
            if (string.Equals(strResult, "OK"))
            {
                // Same 48-item cap as BuyItem, so exactly the entries that were sent are credited.
                int num = (buyItems.Length > 48) ? 48 : buyItems.Length;
                for (int i = 0; i < num; i++)
                {
                    ShopItem buyItem = buyItems[i];
                    // IDs map to the same item fields as AnalyzeUserItemInfo, plus "00001" for
                    // tickets and "00002" for chips. Other IDs change only the balance.
                    switch (buyItem.ID)
                    {
                        case "00001":
                            PlayerInfo.Ticket += buyItem.ItemNum;
                            break;
                        case "00002":
                            PlayerInfo.Chip += buyItem.ItemNum;
                            break;
                        case "00160":
                            PlayerInfo.Item.Change += buyItem.ItemNum;
                            break;
                        case "00120":
                            PlayerInfo.Item.Double += buyItem.ItemNum;
                            break;
                        case "00110":
                            PlayerInfo.Item.HighAndLow += buyItem.ItemNum;
                            break;
                        case "00150":
                            PlayerInfo.Item.Shuffle += buyItem.ItemNum;
                            break;
                        case "00130":
                            PlayerInfo.Item.Target += buyItem.ItemNum;
                            break;
                        case "00140":
                            PlayerInfo.Item.Time += buyItem.ItemNum;
                            break;
                        case "00170":
                            PlayerInfo.Item.Slash += buyItem.ItemNum;
                            break;
                        default:
                            break;
                    }

                    // The price is charged once per entry, in the entry's own currency. An entry
                    // with ItemNum 10, Price 5 and CHIP adds 10 of the item and takes 5 chips.
                    if (buyItem.MonetaryUnit == MonetaryUnit.CHIP)
                    {
                        PlayerInfo.Chip -= buyItem.Price;
                    }
                    else
                    {
                        PlayerInfo.Gold -= buyItem.Price;
                    }
                }

                if (BuyItemResult != null)
                {
                    BuyItemResult(true, null);
                }
            }
            else
            {
                if (BuyItemResult != null)
                {
                    BuyItemResult(false, strErrorCode);
                }
            }
        }

        /// <summary>
        /// 対戦中にアイテムを購入した際に対峙相手にアイテム購入したことを通知する処理です。
        /// </summary>
        /// <param name="b">受け取るメッセージ</param>
        private void AppOpponentBuyItem(byte[] b)
        {
            Debug.Log("Receive - AppOpponentBuyItem");

            // Dispatched only in Game status, and it needs a known opponent; otherwise the notice
            // is logged and dropped.
            if (this.GameInfo == null || this.GameInfo.OpponentInfo == null)
            {
                Debug.Log("OpponentInfo Not Found.");
                return;
            }

            PlayerInfo opponentInfo = this.GameInfo.OpponentInfo;

            MsgAppBuyItemNt msgIn = MsgManager.MsgAppBuyItemNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strBuyItemNum = msgIn.GetStringValue("Body/BuyItemInfo/BuyItemNum");

            int itemDetCount;
            // A count that fails to parse leaves itemDetCount at 0, so no entries are read.
            int.TryParse(strBuyItemNum, out itemDetCount);

            for (int i = 0; i < itemDetCount; i++)
            {
                string strItemBaseNode = string.Format("Body/BuyItemInfo/BuyItemDet/{0}/", i);

                // Unlike AppBuyItemCf, this uses the Num field of the message, so an entry with
                // Num 3 adds three to the opponent's count.
                string strBuyItemID = msgIn.GetStringValue(strItemBaseNode + "ItemID").Trim();
                string strBuyNum = msgIn.GetStringValue(strItemBaseNode + "Num");

                if (string.IsNullOrEmpty(strBuyItemID))
                {
                    continue;
                }

                int buyCount;
                if (!int.TryParse(strBuyNum, out buyCount))
                {
                    continue;
                }

                switch (strBuyItemID)
                {
                    case "00002":
                        opponentInfo.Chip += buyCount;
                        break;
                    case "00001":
                        opponentInfo.Ticket += buyCount;
                        break;
                    case "00160":
                        opponentInfo.Item.Change += buyCount;
                        break;
                    case "00120":
                        opponentInfo.Item.Double += buyCount;
                        break;
                    case "00110":
                        opponentInfo.Item.HighAndLow += buyCount;
                        break;
                    case "00150":
                        opponentInfo.Item.Shuffle += buyCount;
                        break;
                    case "00130":
                        opponentInfo.Item.Target += buyCount;
                        break;
                    case "00140":
                        opponentInfo.Item.Time += buyCount;
                        break;
                    case "00170":
                        opponentInfo.Item.Slash += buyCount;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ニュースデータを返却するメソッド
        /// </summary>
        /// <returns>ニュースアイテムの情報を返します。</returns>
        public static NewsInfo GetNewsInfo()
        {
            Numer0nSystem numerSystem = Numer0nSystem.Instance;
            NewsInfo newsInfo = new NewsInfo();

            //メンテ中なら空のリストを返す
            if (numerSystem.MsManager == null)
            {
                // Empty array instead of null when no MsManager is loaded.
                newsInfo.NewsItem = new NewsItem[0];
                return newsInfo;
            }

            //表示できるニュース情報を取得
            MsInfoItem [] msInfoItem = numerSystem.MsManager.MsInfo.GetEnable(numerSystem.DateTime);
            // Each enabled info item becomes a NewsItem whose two file names are prefixed with the
            // same fixed base location, and which keeps the item's start and end dates.
            List<NewsItem> newsItemList = new List<NewsItem>();

            //ニュースを返す
            foreach (MsInfoItem item in msInfoItem)
            {
                NewsItem newsItem = new NewsItem("http://content.example/~game/news/" + item.FileName, "http://content.example/~game/news/" + item.DetFileName, item.StartDate, item.EndDate);
                newsItemList.Add(newsItem);
            }

            newsInfo.NewsItem = newsItemList.ToArray();

            return newsInfo;
        }

        /// <summary>
        /// タイトル情報を返却するメソッド
        /// </summary>
        /// <returns>称号アイテムの情報を返します。</returns>
        public static TitleInfo GetTitleInfo(PlayerInfo playerInfo)
        {
            Numer0nSystem numerSystem = Numer0nSystem.Instance;

            //メンテ中なら空のリストを返す
            if (numerSystem.MsManager == null)
            {
                // With no MsManager all three categories are empty arrays.
                TitleInfo titleInfo = new TitleInfo();
                titleInfo.IssueTitle = new TitleItem[0];
                titleInfo.ChipTitle = new TitleItem[0];
                titleInfo.SpecialTitle = new TitleItem[0];
                return titleInfo;
            }

            //表示可能な称号情報を取得
            MsTitleItem[] msTitleItem = numerSystem.MsManager.MsTitle.GetEnable(numerSystem.DateTime);
            List<TitleItem> issueList = new List<TitleItem>();
            List<TitleItem> chipList = new List<TitleItem>();
            List<TitleItem> specialList = new List<TitleItem>();

            //称号情報リストを返す
            foreach (MsTitleItem item in msTitleItem)
            {
                // playerInfo.Title is a flag string indexed by TitleID - 1, and titles past its
                // end are left out. With Title "0110", TitleID 3 reads '1' and is enabled, while
                // TitleID 5 is skipped.
                if (playerInfo.Title.Length < item.TitleID)
                {
                    continue;
                }

                string status = playerInfo.Title[item.TitleID- 1].ToString();

                TitleItem titleItem = new TitleItem();
                titleItem.TitleID = item.TitleID.ToString();
                // Only the character '1' marks a title as held.
                titleItem.Enable = string.Equals(status, "1");

                // Categories 1, 2 and 3 fill the three arrays; any other category is dropped.
                switch (item.Category)
                {
                    case 1:     //称号
                        issueList.Add(titleItem);
                        break;
                    case 2:     //称号(枚数)
                        chipList.Add(titleItem);
                        break;
                    case 3:     //称号(特別)
                        specialList.Add(titleItem);
                        break;
                    default:
                        break;
                }
            }
            
            TitleInfo info = new TitleInfo();
            info.IssueTitle = issueList.ToArray();
            info.ChipTitle = chipList.ToArray();
            info.SpecialTitle = specialList.ToArray();
            return info;
        }

        /// <summary>
        /// ルーム情報を返却するメソッド
        /// </summary>
        /// <returns>ルーム情報</returns>
        public static RoomInfo[] GetRoomInfo()
        {
            Numer0nSystem numerSystem = Numer0nSystem.Instance;

            //メンテ中なら空のリストを返します。
            if (numerSystem.MsManager == null)
            {
                RoomInfo[] roomInfoNothing = new RoomInfo[0];
                return roomInfoNothing;
            }

            //表示できるルーム情報を取得
            MsRoomItem[] msRoomItem = numerSystem.MsManager.MsRoom.GetEnable(numerSystem.DateTime);
            List<RoomInfo> roomInfoList = new List<RoomInfo>();

            //ルーム情報を返却
            foreach (MsRoomItem item in msRoomItem)
            {
                // Only room ID and bet are copied into each RoomInfo.
                RoomInfo roomInfo = new RoomInfo(item.RoomID, item.Bet);
                roomInfoList.Add(roomInfo);
            }

            RoomInfo[] roomInfoArray = roomInfoList.ToArray();
            return roomInfoArray;
        }

        /// <summary>
        /// 部屋を選択する処理です。
        /// </summary>
        /// <param name="info">遊ぶ部屋の情報</param>
        /// <returns>成功したらTrue</returns>
        public bool SelectRoom(BattleInfo info)
        {
            // Friend battles discard every pending request before the status guard runs, so the
            // requests are gone even if this method then returns false.
            if (info.BattleType == BattleType.Friend_Accept || 
                info.BattleType == BattleType.Friend_Request)
            {
                ClearBattleRequestInfoList();
            }
            
            // In offline mode the status and socket guard is skipped.
            if ((Status != AppStatus.Normal || _sock == null) && this.numer0nModeOffline==false)
            {
                return false;
            }
            //GameInformationは初期化する。
            this.GameInfo = null;
            
            // GameInfo was cleared just above. GetRandomCallValue later reads a null GameInfo as
            // the start of a new battle.
            MsgAppSelectRoomRq msgOut = MsgManager.MsgAppSelectRoomRq;
            string userId = this.PlayerInfo.UserID;
            msgOut.InitializeNm(userId);
            msgOut.SetStringValue("Body/RoomID", info.RoomInfo.RoomID);
            // Bet is sent as nine digits, so a MessageBet of 500 becomes "000000500".
            msgOut.SetStringValue("Body/Bet", info.RoomInfo.MessageBet.ToString("000000000"));
            if (info.BattleType == BattleType.Friend_Accept || 
                info.BattleType == BattleType.Friend_Request)
            {
                msgOut.SetStringValue("Body/OpponentUserID", info.OpponentUserID);
            }
            // BattleType codes are "1" for a friend request, "2" for a friend accept and "0" for
            // anything else. Only the two friend types carry OpponentUserID.
            switch (info.BattleType)
            {
                case BattleType.Friend_Request:
                    msgOut.SetStringValue("Body/OpponentUserID", info.OpponentUserID);
                    msgOut.SetStringValue("Body/BattleType", "1");
                    break;

                case BattleType.Friend_Accept:
                    msgOut.SetStringValue("Body/OpponentUserID", info.OpponentUserID);
                    msgOut.SetStringValue("Body/BattleType", "2");
                    break;

                default:
                    msgOut.SetStringValue("Body/BattleType", "0");
                    break;
            }
            // TreatMode is "1" only for TreatMode.Available and "0" otherwise.
            switch (info.TreatMode)
            {
                case TreatMode.Available:
                    msgOut.SetStringValue("Body/TreatMode", "1");
                    break;
                default:
                    msgOut.SetStringValue("Body/TreatMode", "0");
                    break;
            }

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // The reply, kind 1021, is handled by AppSelectRoom only while Status is still Normal.
            return true;
        }

        /// <summary>
        /// CPU対戦部屋を選択する処理です。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool CpuGameRequest()
        {
            // Allowed only after room selection has been confirmed (SelectRoom), unless offline.
            // In the offline flow, HandleOfflineMessaging calls this right after injecting the
            // room-selection reply, and that injected reply is what moves Status to SelectRoom.
            if ((Status != AppStatus.SelectRoom || _sock == null) && this.numer0nModeOffline==false)
            {
                return false;
            }

            MsgAppCpuGameRq msgOut = MsgManager.MsgAppCpuGameRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 遊ぶ部屋を変更する処理です。
        /// </summary>
        /// <param name="info">新しく遊ぶ部屋の情報</param>
        /// <returns>成功したらTrue</returns>
        public bool CancelSelectRoom(BattleInfo info)
        {
            // Same SelectRoom requirement as CpuGameRequest. The reply, kind 1024, returns Status
            // to Normal through AppCancelSelectRoom.
            if ((Status != AppStatus.SelectRoom || _sock == null) && this.numer0nModeOffline==false)
            {
                return false;
            }

            MsgAppCancelSelectRoomRq msgOut = MsgManager.MsgAppCancelSelectRoomRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/RoomID", info.RoomInfo.RoomID);

            if (info.BattleType == BattleType.Friend_Accept || info.BattleType == BattleType.Friend_Request)
            {
                msgOut.SetStringValue("Body/OpponentUserID", info.OpponentUserID);
            }


            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 部屋選択処理結果確認通知の受取りの実体メソッドです。
        /// </summary>
        /// <param name="b"></param>
        private void AppSelectRoom(byte[] b)
        {
            Debug.Log("Receive - AppSelectRoom");

            // A new room resets per-match state: the CPU flag, the received stamp queue, the
            // disconnect flag and the duplicate filter.
            this.isCPU = false;
            this.playerInfo.StampID.Clear();
            this.playerDisconnected = false;
            this.receivedMsgSet = new HashSet<string>();

            MsgAppSelectRoomCf msgIn = MsgManager.MsgAppSelectRoomCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // サーバ上のスタンプショップの現在のバージョンを取得
            string strStampShopVersion = msgIn.GetStringValue("Body/StampShopVersion");

            // Convert.ToInt32 turns the padded text into a number, so "00012" becomes 12.
            // PrepareAndSendOfflineMsgAppSelectRoomCf writes it with the same five-digit padding.
            this.playerInfo.StampShopVersion = Convert.ToInt32(strStampShopVersion);

            // Status moves to SelectRoom last, once the reset state above is in place.
            Status = AppStatus.SelectRoom;
        }

        /// <summary>
        /// 遊ぶ部屋変更処理の確認応答を受け取る処理です。
        /// </summary>
        private void AppCancelSelectRoom()
        {
            Debug.Log("Receive - AppCancelSelectRoom");

            // Kind 1024, accepted only in SelectRoom, returns to Normal before the UI is told.
            Status = AppStatus.Normal;

            if (CancelSelectRoomNotify != null)
            {
                CancelSelectRoomNotify();
            }
        }

        /// <summary>
        /// 部屋選択中に切断したときに戻してきた数字を受け取る処理です。
        /// </summary>
        private void AppSetNumberBeforeDisconnect()
        {
            Debug.Log("Receive - AppSetNumberBeforeDisconnect");

            // Kind 1025, accepted only in Game, drops straight back to Normal and then notifies
            // the UI.
            Status = AppStatus.Normal;

            if (SetNumberBeforeDisconnectNotify != null)
            {
                SetNumberBeforeDisconnectNotify();
            }
        }

        /// <summary>
        /// 相手が持っているアイテムの情報を受信する処理です。
        /// </summary>
        /// <param name="b">サーバから受信したメッセージ</param>
        private void AppSelectItem(byte[] b)
        {
            Debug.Log("Receive - AppSelectItem");

            // The opponent's item list is applied only when GameInfo exists. Entries with empty
            // IDs are skipped, and the rest go to SetHaveItemArray as a new array.
            if (this.GameInfo != null)
            {
                MsgAppSelectItemNt msg = MsgManager.MsgAppSelectItemNt;
                msg.SetByteValue(b);

                // アイテム数を取得します
                string strItemNum = msg.GetStringValue("Body/ItemNum");
                int itemNum;
                // If ItemNum does not parse, the previous item list is left as it is.
                if (int.TryParse(strItemNum, out itemNum))
                {
                    // アイテムIDはリストで管理します
                    List<string> list = new List<string>();

                    // アイテムを保管したリストにアイテムIDを追加
                    for (int i = 0; i < itemNum; i++)
                    {
                        string strItemID = msg.GetStringValue(string.Format("Body/ItemInfo/{0}/ItemID", i));
                        if (!string.IsNullOrEmpty(strItemID))
                        {
                            list.Add(strItemID);
                        }
                    }

                    // アイテムリストの更新
                    this.GameInfo.OpponentHasItemInfo.SetHaveItemArray(list.ToArray());
                }
            }
        }

        /// <summary>
        /// ゲーム開始処理の通知処理です。
        /// </summary>
        /// <param name="msg">サーバから受け取ったバイトデータ</param>
        private void AppStartGame(byte[] msg)
        {
            Debug.Log("Receive - AppStartGame");

            MsgAppStartGameNt msgIn = MsgManager.MsgAppStartGameNt;
            // This handler calls InitializeNm before loading the bytes, where the other receive
            // handlers call ClearNm.
            msgIn.InitializeNm(PlayerInfo.UserID);
            msgIn.SetByteValue(msg);

            GameInfo gameInfo = new GameInfo();

            // 対戦相手の情報を取得
            PlayerInfo playerInfo = new PlayerInfo();
            // AnalyzePlayerInfo takes UserID from the message header. The next lines overwrite it
            // with Body/OpponentInfo/UserID, so this order must stay.
            AnalyzePlayerInfo(msgIn, "Body/OpponentInfo/", ref playerInfo);
            string userId = msgIn.GetStringValue("Body/OpponentInfo/UserID");
            playerInfo.UserID = userId;

            string strVersion = msgIn.GetStringValue("Body/AppVersion");
            playerInfo.AppVersion = strVersion;

            // 対戦相手の所持アイテム情報を取得
            AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

            gameInfo.OpponentInfo = playerInfo;

            string strBookmark = msgIn.GetStringValue("Body/BookmarkInfo");
            // BookmarkInfo "0" and "1" map to the two bookmark states, and any other value counts
            // as LimitOver.
            switch (strBookmark)
            {
                case "0" :
                    gameInfo.OpponentBookmark = OpponentBookmark.NonBookmark;
                    break;
                case "1" :
                    gameInfo.OpponentBookmark = OpponentBookmark.Bookmarked;
                    break;
                default :
                    gameInfo.OpponentBookmark = OpponentBookmark.LimitOver;
                    break;
            }

            // GameInfo is stored before Status becomes Game, so every handler gated on Game finds
            // it set.
            this.GameInfo = gameInfo;

            Status = AppStatus.Game;

            // Opponent liveness is measured from the game start.
            lastReceivedMsgTimeOpponent = DateTime.Now;

            if (StartGameNotify != null)
            {
                StartGameNotify();
            }
        }

        /// <summary>
        /// ゲーム開始合図の送信処理です。
        /// </summary>
        /// <param name="strNumber">プレイヤーが入力した数値</param>
        /// <param name="strHaveItems">使用するアイテムのリスト</param>
        /// <returns>成功したらTrue</returns>
        public bool GameSetNumber(string strNumber, params string[] strHaveItems)
        {
            // PlayerNumber is stored before sending, so it is kept even if the send fails.
            GameInfo.PlayerNumber = strNumber;

            MsgAppSetNumberNt msgOut = MsgManager.MsgAppSetNumberNt;
            msgOut.InitializeNm(PlayerInfo.UserID);

            const int MAX_ITEM_NUM = 6;
            msgOut.SetStringValue("Body/Number", strNumber);
            // ItemNum is always sent as "06", and at most the first six of strHaveItems are
            // written. With three items, entries 0 to 2 are filled and the rest stay as the
            // template leaves them.
            msgOut.SetStringValue("Body/ItemNum", MAX_ITEM_NUM.ToString("00"));
            for (int i = 0; (i < MAX_ITEM_NUM) && (i < strHaveItems.Length); i++)
            {
                msgOut.SetStringValue(string.Format("Body/ItemInfo/{0}/ItemID", i), strHaveItems[i]);
            }
            // Length is set after the optional item entries, so it covers the final size.
            msgOut.SetStringValue("Header/Length", msgOut.Size.ToString("000000"));

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

    /// <summary>
        /// 対象数値入力の送信処理です。
        /// </summary>
        /// <param name="strNumber">プレイヤーが入力した数値</param>
        /// <returns>成功したらTrue</returns>
        public bool GameCallNumber(string strNumber)
        {
            MsgAppCallSelNt msgOut = MsgManager.MsgAppCallSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/CallValue", strNumber);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // The call is recorded in GameInfo only after a successful send.
            this.GameInfo.PlayerCallNumber(strNumber, true);
            return true;
        }

        /// <summary>
        /// ゲーム開始　ユーザ後攻通知処理です。
        /// </summary>
        /// <param name="msg">サーバから受け取ったバイトデータ</param>
        private void GameDefenceItemUseWait(byte[] msg)
        {
            Debug.Log("Receive - GameDefenceItemUseWait");

            MsgAppDefenceItemUseWaitNt msgIn = MsgManager.MsgAppDefenceItemUseWaitNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(msg);

            //アイテム使用待ちメッセージを受け取る
            string strOpponentAnser = msgIn.GetStringValue("Body/OpponentAnser");
            // Kind 1031, in Game status, carries the opponent's current answer and a call that may
            // be the "*****" placeholder.
            string strOpponentCall = msgIn.GetStringValue("Body/OpponentCall");

            //自分にここまで合っている数を表示させるため相手の回答を保存させる
            this.GameInfo.OpponentNumber = strOpponentAnser.Trim();
            // CPUCallValue is kept equal to the latest opponent number. GameChangeCPU and the
            // injected CPU messages continue from it.
            CPUCallValue = this.GameInfo.OpponentNumber;

            // HandleOfflineMessaging sends "*****" in the first message after item selection. That
            // placeholder records no call and leaves the CPU model untouched.
            if (!string.Equals(strOpponentCall, "*****"))
            {
                // Against an online CPU, the handler sleeps 1 to 10 whole seconds (Next(1, 11))
                // before applying the call. The sleep runs on the thread that delivered the
                // message.
                if (this.isCPU && this.numer0nModeOffline==false) { 
                    System.Random randomValue = new System.Random();
                    int wait = randomValue.Next(1, 11);
                    System.Threading.Thread.Sleep((wait * 1000));
                }

                this.GameInfo.OpponentCallNumber(strOpponentCall, true);

                if (!this.onlineCPUProxyMode)
                { 
                    // Outside proxy mode the CPU model is also shown the opponent's call. The turn
                    // argument is fixed at 20 and the returned value is not used.
                    this.practiceManager.GetNextCallValue(this.GameInfo.PlayerNumber, strOpponentCall, 20, true);
                }
            }
            
            // The first 1031 of a match fixes GameOrder to Before with Turn 1, and later ones
            // advance Turn while the order is Before. GameDefenceItemUseIn does the same for
            // After.
            switch (this.GameInfo.GameOrder)
            {
                case GameOrder.Pending:
                    this.GameInfo.GameOrder = GameOrder.Before;
                    this.GameInfo.Turn = 1;
                    break;
                case GameOrder.Before:
                    this.GameInfo.Turn++;
                    break;
                case GameOrder.After:
                default:
                    //対人の場合はここには来ないよ。
                    break;
            }

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.DefenceItemUseWait, strOpponentAnser, strOpponentCall);
            }
        }

        /// <summary>
        /// ゲーム開始　攻防選択結果受信処理です。
        /// </summary>
        /// <param name="msg">サーバから受け取ったバイトデータ</param>
        private void GameDefenceItemUseCf(byte[] msg)
        {
            Debug.Log("Receive - GameDefenceItemUseCf");

            MsgAppDefenceItemUseCf msgIn = MsgManager.MsgAppDefenceItemUseCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(msg);

            string strItemID = msgIn.GetStringValue("Body/ItemID");
            string strItemClass = msgIn.GetStringValue("Body/ItemClass");

            // Only item class "01" is handled; any other class is logged and ignored.
            if (!string.Equals(strItemClass, "01"))
            {
                Debug.Log(string.Format("Use Irregular Item. ItemID={0} ItemClass={1}", strItemID, strItemClass));
                return;
            }

            // Shuffle ("00150") and change ("00160") raise their events and are remembered in
            // lastReceiveDefenceItemUseReID. Other IDs are only logged.
            switch (strItemID)
            {
                case "00150":
                    this.AppChangeGameStatusNotify(GameStatus.Shuffle, null, null);
                    this.lastReceiveDefenceItemUseReID = "00150";
                    break;
                case "00160":
                    this.AppChangeGameStatusNotify(GameStatus.Change, null, null);
                    this.lastReceiveDefenceItemUseReID = "00160";
                    break;
                default:
                    Debug.Log(string.Format("Use Irregular Item. ItemID={0} ItemClass={1}", strItemID, strItemClass));
                    break;
            }
        }

        /// <summary>
        /// ゲーム開始　ユーザ後攻攻撃開始通知処理です。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameStartOffence(byte[] b)
        {
            Debug.Log("Receive - GameStartOffence - [1032NT]");

            MsgAppStartOffenceNt msgIn = MsgManager.MsgAppStartOffenceNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // All fields are trimmed before comparison. Param1 to Param3 matter only for a change.
            string strOpponentAnser = msgIn.GetStringValue("Body/OpponentAnser").Trim();
            string strUseItemID = msgIn.GetStringValue("Body/UseItemID").Trim();
            string strUseItemClass = msgIn.GetStringValue("Body/UseItemClass").Trim();
            string strParam_1 = msgIn.GetStringValue("Body/Param1").Trim();
            string strParam_2 = msgIn.GetStringValue("Body/Param2").Trim();
            string strParam_3 = msgIn.GetStringValue("Body/Param3").Trim();

            // The previous opponent number is kept, so the shuffle event can report both before
            // and after.
            string beforeNumber = this.GameInfo.OpponentNumber;
            this.GameInfo.OpponentNumber = strOpponentAnser.Trim();

            // If the opponent is already a CPU on the first turn, proxy mode starts here, and from
            // then on sock_AsyncReceive handles only injected messages.
            if (this.isCPU && this.GameInfo.Turn == 1 && !this.onlineCPUProxyMode) { 
                this.onlineCPUProxyMode = true;
            }

            // No item ID and no class means a plain attack turn.
            if (string.IsNullOrEmpty(strUseItemID) && string.IsNullOrEmpty(strUseItemClass))
            {
                this.AppChangeGameStatusNotify(GameStatus.Offence, null, null);
            }
            else if (string.Equals(strUseItemID, "00150") && string.Equals(strUseItemClass, "01"))
            {
                // Shuffle: outside proxy mode the player-side model is told about the new number.
                // Then GameInfo and the UI receive the old and new numbers.
                if (!this.onlineCPUProxyMode)
                {
                    this.practicePlayerManager.ApplyShuffle(this.GameInfo.OpponentNumber);
                }
                this.GameInfo.OpponentShuffle(beforeNumber, this.GameInfo.OpponentNumber);

                this.AppChangeGameStatusNotify(GameStatus.ShuffleComplate, beforeNumber, this.GameInfo.OpponentNumber);
            }
            else if (string.Equals(strUseItemID, "00160") && string.Equals(strUseItemClass, "01"))
            {
                // Change, with Param1 as the digit mask and Param2 and Param3 as the old and new
                // digit, as UseOfflineDefenseItemChange writes them. Any item combination other
                // than shuffle or change raises no event.
                strParam_1 = strParam_1.Trim();
                strParam_2 = strParam_2.Trim();
                strParam_3 = strParam_3.Trim();

                // An empty Param1 is only logged, and no event is raised.
                if (string.IsNullOrEmpty(strParam_1))
                {
                    Debug.Log(string.Format("Change Param Faild. Param1={0}", strParam_1, strParam_2));
                }
                else
                {
                    if (!this.onlineCPUProxyMode)
                    {
                        this.practicePlayerManager.ApplyChange(this.GameInfo.OpponentNumber, strParam_1, strParam_2);
                    }
                    this.GameInfo.OpponentChange(strParam_1, strParam_2, strParam_3);

                    // The event carries the mask and the new digit.
                    this.AppChangeGameStatusNotify(GameStatus.ChangeComplate, strParam_1, strParam_3);
                }
            }
        }

        /// <summary>
        /// 勝利報告の送信メソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameWin()
        {
            // Proxy mode ends before the request, so messages from the real socket are handled
            // again afterwards.
            this.onlineCPUProxyMode = false;

            MsgAppWinRq msgOut = MsgManager.MsgAppWinRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // 敵数値表示フィールドに自分の数値を代入
            this.GameInfo.PlayerCallNumber(this.GameInfo.OpponentNumber, true);
            return true;
        }

        /// <summary>
        /// ハイ・アンド・ローを使用した報告を送信するメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameUseHighAndLow()
        {
            MsgAppHighAndLowSelNt msgOut = MsgManager.MsgAppHighAndLowSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // GameInfo records the item only after the send succeeds; the other item senders below
            // follow the same order.
            this.GameInfo.PlayerHighAndLow();
            return true;
        }

        /// <summary>
        /// ダブルアタックを使用した報告を送信するメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameUseDouble()
        {
            MsgAppDoubleSelNt msgOut = MsgManager.MsgAppDoubleSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            this.GameInfo.PlayerDouble();
            return true;

        }

        /// <summary>
        /// ダブルアタックの使用通知を受信するメソッドです。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameDoubleOpenUse(byte[] b)
        {
            Debug.Log("Receive - GameDoubleOpenUse");

            MsgAppDoubleOpenUseNt msgIn = MsgManager.MsgAppDoubleOpenUseNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // Kind 1042 carries what the opponent's double attack revealed of the player's number.
            string openDigit = msgIn.GetStringValue("Body/OpenDigit");
            this.GameInfo.PlayerDoubleForOpponent(openDigit);

            if (!this.onlineCPUProxyMode)
            {
                // Outside proxy mode, the CPU model is updated only when openDigit occurs in
                // PlayerNumber, using its position. With PlayerNumber "482" and openDigit "8" the
                // index is 1.
                int index = this.GameInfo.PlayerNumber.IndexOf(openDigit);
                if (index >= 0)
                {
                    this.practiceManager.DoubleOpenDigit = openDigit;
                    this.practiceManager.PrunedSet = this.practiceManager.ApplyDouble(this.practiceManager.PrunedSet, index, this.GameInfo.PlayerNumber, true);
                    this.practiceManager.DoubleUsed = true;
                }
            }

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.DoubleOpen, openDigit, null);
            }
        }

        /// <summary>
        /// ダブルアタックの対象数値を１つ目の攻撃で入力するメソッドです。
        /// </summary>
        /// <param name="strNumber">送信する数値</param>
        /// <returns>成功したらTrue</returns>
        public bool GameDoubleCallNumber1Sel(string strNumber)
        {
            MsgAppDoubleCall1SelNt msgOut = MsgManager.MsgAppDoubleCall1SelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/CallValue", strNumber);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // The second argument is true for the first double call here and false for the second,
            // in GameDoubleCallNumber2Sel.
            this.GameInfo.PlayerCallNumber(strNumber, true);
            return true;
        }

        /// <summary>
        /// ダブルアタックの対象数値を２つ目の攻撃で入力するメソッドです。
        /// </summary>
        /// <param name="strNumber">送信する数値</param>
        /// <returns>成功したらTrue</returns>
        public bool GameDoubleCallNumber2Sel(string strNumber)
        {
            MsgAppDoubleCall2SelNt msgOut = MsgManager.MsgAppDoubleCall2SelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/CallValue", strNumber);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // When the player's order is After, Turn advances here after the second double call.
            // GameDoubleCallNumber2Use advances it when the order is Before.
            this.GameInfo.PlayerCallNumber(strNumber, false);

            // 後攻ならターンを増やす
            if (this.GameInfo.GameOrder == GameOrder.After)
            {
                this.GameInfo.Turn++;
            }

            return true;
        }

        /// <summary>
        /// ターゲットを使用する報告を送るメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameStartTarget()
        {
            MsgAppTargetStartSelNt msgOut = MsgManager.MsgAppTargetStartSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            // Only announces the target item. The digit follows in GameUseTarget, which is also
            // when GameInfo records it.
            return true;
        }

        /// <summary>
        /// ターゲットを使用する報告を送るメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameUseTarget(string strValue)
        {
            // The digit is sent as TargetNumber and recorded through PlayerTarget once the send
            // succeeds.
            MsgAppTargetSelNt msgOut = MsgManager.MsgAppTargetSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/TargetNumber", strValue);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            this.GameInfo.PlayerTarget(strValue);
            return true;

        }

        /// <summary>
        /// タイムを使用する報告を送るメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameUseTime()
        {
            MsgAppTimeSelNt msgOut = MsgManager.MsgAppTimeSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            GameInfo.PlayerTime();
            return true;
        }


        /// <summary>
        /// ゲーム開始　継続可アイテム初期化通知処理です。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameDefenceItemUseIn(byte[] b)
        {
            Debug.Log("Receive - GameDefenceItemUseIn - [1033IN]");

            MsgAppDefenceItemUseIn msgIn = MsgManager.MsgAppDefenceItemUseIn;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // Kind 1033 carries the opponent's current answer.
            string strOpponentAnser = msgIn.GetStringValue("Body/OpponentAnser");

            // 生まれて初めて攻防選択結果受信処理なら相手の攻防選択結果は表示されないようにする
            switch (this.GameInfo.GameOrder)
            {
                // The first such message of a match fixes GameOrder to After with Turn 1 and,
                // against a CPU, turns on proxy mode. Later ones advance Turn only while the order
                // is After.
                case GameOrder.Pending:
                    this.GameInfo.GameOrder = GameOrder.After;
                    this.GameInfo.Turn = 1;

                    if (this.isCPU && !this.onlineCPUProxyMode) { 
                        this.onlineCPUProxyMode = true;
                    }

                    break;
                case GameOrder.Before:
                    break;
                case GameOrder.After:
                    this.GameInfo.Turn++;
                    break;
            }

            string strCallFlag;
            // The flag is "1" when no opponent number was known yet, that is on the first answer,
            // and "0" afterwards.
            if (string.IsNullOrEmpty(this.GameInfo.OpponentNumber))
            {
                strCallFlag = "1";
            }
            else
            {
                strCallFlag = "0";
            }

            this.GameInfo.OpponentNumber = strOpponentAnser.Trim();
            // OpponentNumber and CPUCallValue are overwritten only after the flag has been
            // decided.
            CPUCallValue = this.GameInfo.OpponentNumber;

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.DefenceItemUse, this.GameInfo.OpponentNumber, strCallFlag);
            }
        }
        
        /// <summary>
        /// シャッフルを使用する報告を送るメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameUseShuffle()
        {
            MsgAppDefenceItemUseRe msgOut = MsgManager.MsgAppDefenceItemUseRe;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/ItemID", "00150");
            msgOut.SetStringValue("Body/ItemClass", "01");

            // The chosen item is recorded before the send, so it stays recorded even if sending
            // fails. GameUseChange does the same.
            this.lastSentDefenceItemUseReID = "00150";
            this.lastSentDefenceItemUseReClass = "01";

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ユーザ側でシャッフルを使用した時に実際の数値を入力して先攻用数値選択を送信します。
        /// </summary>
        /// <param name="strNewNumber">シャッフルされた実際の数値</param>
        /// <returns>成功したらTrue</returns>
        public bool GameSetShuffleNumber(string strNewNumber)
        {
            MsgAppShuffleSelNt msgOut = MsgManager.MsgAppShuffleSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/PlayerAnser", strNewNumber.Trim());

            // 自分でシャッフルした側はここで自分の数値を成形し、内部保存したまま。
            string oldValue = this.GameInfo.PlayerNumber;
            // The new number becomes PlayerNumber before sending, and GameInfo receives the old
            // and new values.
            this.GameInfo.PlayerNumber = strNewNumber.Trim();

            this.GameInfo.PlayerShuffle(oldValue, this.GameInfo.PlayerNumber);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// チェンジを使用する報告を送るメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameUseChange()
        {
            MsgAppDefenceItemUseRe msgOut = MsgManager.MsgAppDefenceItemUseRe;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/ItemID", "00160");
            msgOut.SetStringValue("Body/ItemClass", "01");

            this.lastSentDefenceItemUseReID = "00160";
            this.lastSentDefenceItemUseReClass = "01";

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ユーザー側でチェンジを使用した時に実際の数値を入力して先攻用数値選択を送信します。
        /// </summary>
        /// <param name="strChangeDigit">変更する位置　例「00010」　使用者が後攻ならNULLでもかまいません。</param>
        /// <param name="strNewValue">変更後の数値 例「2」</param>
        /// <returns>成功したらTrue</returns>
        public bool GameSetChangeNumber(string strChangeDigit, string strNewValue)
        {
            // A null or empty new digit is sent as an empty string.
            if (string.IsNullOrEmpty(strNewValue))
            {
                strNewValue = string.Empty;
            }

            string oldValue = string.Empty;
            string newNumber = this.GameInfo.PlayerNumber;
            // The mask "00000" means no digit changes: oldValue stays empty and the number is sent
            // unchanged.
            if (!string.Equals(strChangeDigit, "00000"))
            {
                // Otherwise the masked digit is looked up and every occurrence of it is replaced.
                // PlayerNumber "123" with oldValue "2" and new value "7" becomes "173".
                oldValue = Common.Numer0nCommon.GetDigitValue(strChangeDigit, this.GameInfo.PlayerNumber);
                newNumber = this.GameInfo.PlayerNumber.Replace(oldValue, strNewValue);
            }

            MsgAppChangeSelNt msgOut = MsgManager.MsgAppChangeSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/PlayerAnser", newNumber);
            msgOut.SetStringValue("Body/ChangeDigit", strChangeDigit);
            msgOut.SetStringValue("Body/NewValue", strNewValue);
            msgOut.SetStringValue("Body/OldValue", oldValue);

            // 自分でチェンジした側はここで自分の数値を更新する。
            this.GameInfo.PlayerNumber = newNumber;
            // Local state is updated before the send, as with shuffle.
            this.GameInfo.PlayerChange(strChangeDigit, oldValue, strNewValue);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 使い切りスラッシュ使用通知メッセージを送信するメソッドです
        /// </summary>
        /// <returns></returns>
        public bool GameUseSlash()
        {
            MsgApp1StepItemSelNt msgOut = MsgManager.MsgApp1StepItemSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/ItemID", "00170");

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            GameInfo.PlayerSlash();
            return true;
        }

        /// <summary>
        /// 攻防アイテムを使用しない報告を送信するメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameNotUseDefenceItem()
        {
            // Sent without ItemID or ItemClass, which tells the server that no defence item is
            // used. The last-sent item is cleared to match.
            MsgAppDefenceItemUseRe msgOut = MsgManager.MsgAppDefenceItemUseRe;
            msgOut.InitializeNm(PlayerInfo.UserID);

            this.lastSentDefenceItemUseReID = string.Empty;
            this.lastSentDefenceItemUseReClass = string.Empty;

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ハイ・アンド・ローを使用する通知を受信するメソッドです。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameHighAndLowUse(byte[] b)
        {
            Debug.Log("Receive - GameHighAndLowUse");

            // Kind 1038: the opponent used high-and-low on the player's number.
            this.GameInfo.OpponentHighAndLow();

            if (!this.onlineCPUProxyMode)
            {
                // Outside proxy mode, the CPU model narrows its candidates with the same effect.
                practiceManager.PrunedSet = practiceManager.ApplyHighAndLow(practiceManager.PrunedSet, this.GameInfo.PlayerNumber);
            }
            
            if (AppChangeGameStatusNotify != null)
            {
                AppChangeGameStatusNotify(GameStatus.HighAndLow, null, null);
            }
        }

        /// <summary>
        /// ダブルアタックを使用する通知を受信するメソッドです。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameDoubleUse(byte[] b)
        {
            Debug.Log("Receive - GameDoubleUse");

            // Kind 1040 only records the opponent's double and raises the event; the two calls
            // arrive as 1044 and 1046.
            this.GameInfo.OpponentDouble();

            if (AppChangeGameStatusNotify != null)
            {
                AppChangeGameStatusNotify(GameStatus.Double, null, null);
            }
        }

        /// <summary>
        /// ダブルアタック1つ目の攻撃で判明した数字を送信し、相手に通知するメソッドです。
        /// </summary>
        /// <param name="strOpenDigit">使用した位置+判明したかどうかの数字 例「01000」 数字は１つ目のダブルアタックで判明したかどうか</param>
        /// <returns>成功したらTrue</returns>
        public bool GameDoubleOpenDigit(string strOpenDigit)
        {
            MsgAppDoubleOpenSelNt msgOut = MsgManager.MsgAppDoubleOpenSelNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/OpenDigit", strOpenDigit);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            this.GameInfo.OpponentDoubleForPlayer(strOpenDigit);

            return true;
        }

        /// <summary>
        /// ダブルアタックの対象数値１つ目の受信処理です。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameDoubleCallNumber1Use(byte[] b)
        {
            Debug.Log("Receive - GameDoubleCallNumber1Use");

            MsgAppDoubleCall1UseNt msgIn = MsgManager.MsgAppDoubleCall1UseNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strCallValue = msgIn.GetStringValue("Body/CallValue");

            // Kind 1044 is recorded as the opponent's first double call, with the flag true.
            this.GameInfo.OpponentCallNumber(strCallValue, true);

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.DoubleDefence1, this.GameInfo.OpponentNumber, strCallValue);
            }
        }

        /// <summary>
        /// ダブルアタックの対象数値２つ目の受信処理です。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameDoubleCallNumber2Use(byte[] b)
        {
            Debug.Log("Receive - GameDoubleCallNumber2Use");

            MsgAppDoubleCall2UseNt msgIn = MsgManager.MsgAppDoubleCall2UseNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strCallValue = msgIn.GetStringValue("Body/CallValue");

            this.GameInfo.OpponentCallNumber(strCallValue, false);

            // When the player's order is Before, Turn advances on the opponent's second double
            // call. GameDoubleCallNumber2Sel covers After.
            if (this.GameInfo.GameOrder == GameOrder.Before)
            {
                this.GameInfo.Turn++;
            }
            
            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.DoubleDefence2, this.GameInfo.OpponentNumber, strCallValue);
            }

        }

        /// <summary>
        /// ターゲットを使用する受信処理です。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameTargetStartUse(byte[] b)
        {
            Debug.Log("Receive - GameTargetStartUse");

            // Kind 1054 only raises the Target event. HandleProxyModePlayer1033RE looks for it as
            // the last kind to finish a CPU target.
            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.Target, null, null);
            }
        }

        /// <summary>
        /// ターゲット攻撃の対象となる値を送信する受信処理です
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameTargetUse(byte[] b)
        {
            Debug.Log("Receive - GameTargetUse");

            MsgAppTargetUseNt msgIn = MsgManager.MsgAppTargetUseNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strValue = msgIn.GetStringValue("Body/TargetNumber");

            // Kind 1048: outside proxy mode the CPU model notes the targeted digit.
            // PrepareAndSendOfflineMsgAppDoubleOpenUseNt then avoids revealing that same digit.
            if (!this.onlineCPUProxyMode)
            {
                this.practiceManager.TargetUsed = true;
                this.practiceManager.TargetDigit = strValue;
                this.practiceManager.ApplyTarget(practiceManager.PrunedSet, this.GameInfo.PlayerNumber, strValue, true);
            }

            this.GameInfo.OpponentTarget(strValue);

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.TargetComplate, strValue, null);
            }
        }

        /// <summary>
        /// タイム攻撃の対象となる値を送信する受信処理です
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameTimeUse(byte[] b)
        {
            Debug.Log("Receive - GameTimeUse");

            // Kind 1050 records the opponent's time item in GameInfo before the event.
            this.GameInfo.OpponentTime();

            if (AppChangeGameStatusNotify != null)
            {
                AppChangeGameStatusNotify(GameStatus.Time, null, null);
            }

        }

        /// <summary>
        /// CPU変更メッセージの処理です
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameChangeCPU(byte[] b)
        {
            Debug.Log("Receive - GameChangeCPU");

            // Kind 1061, accepted in Game or SelectRoom, marks the opponent as a CPU.
            this.isCPU = true;

            // A match is taken over here only once the order is settled. Before that, isCPU alone
            // makes GameStartOffence or GameDefenceItemUseIn turn on proxy mode.
            if (this.Status == AppStatus.Game && this.GameInfo != null && this.GameInfo.GameOrder != GameOrder.Pending)
            {
                // The CPU strength follows the opponent's level through CPUTypeInfo, and the item
                // plan is rebuilt from the current turn, using Turn - 1 as the starting index.
                this.CPUDifficultyLevel = this.CPUTypeInfo.GetCPUType(this.GameInfo.OpponentInfo.Level);
                this.onlineCPUProxyMode = true;

                this.practiceManager.ItemTurns = this.practiceManager.GetOffenceItemSelectionTurns(this.GameInfo.Turn - 1);

                // The CPU continues with the opponent's last known number.
                if (!string.IsNullOrEmpty(this.GameInfo.OpponentNumber))
                {
                    CPUCallValue = this.GameInfo.OpponentNumber;
                }
                
                // If the player is not the one to move, the last buffered outgoing message is
                // replayed with rc set to true so the CPU answers it. Kind 1061 never becomes
                // lastReceivedMsgKind, so the replay sees the kind handled before the takeover.
                if (!this.practiceManager.IsPlayerTurn())
                {
                    this.CreateOfflineMessage(this.offlineMessage, 0, this.offlineMessage.Length, true);
                }
            }

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.ChangeCPU, null, null);
            }
        }

        /// <summary>
        /// 使い切りのアイテムの使用通知を受け取るメソッドです。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void Game1StepItemUse(byte[] b)
        {
            Debug.Log("Receive - Game1StepItemUse");

            MsgApp1StepItemUseNt msgIn = MsgManager.MsgApp1StepItemUseNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strItemID = msgIn.GetStringValue("Body/ItemID");

            GameStatus eventStatus;

            // Kind 1066 names a one-step item. Shuffle, target and change only raise their event.
            // Double, high-and-low and time also update GameInfo, and slash also narrows the CPU
            // model outside proxy mode. Unknown IDs are logged and raise nothing.
            switch (strItemID)
            {
                case "00150" :
                    eventStatus = GameStatus.Shuffle;
                    break;
                case "00130":
                    eventStatus = GameStatus.Target;
                    break;
                case "00160" :
                    eventStatus = GameStatus.Change;
                    break;
                case "00120" :
                    this.GameInfo.OpponentDouble();
                    eventStatus = GameStatus.Double;
                    break;
                case "00110" :
                    this.GameInfo.OpponentHighAndLow();
                    eventStatus = GameStatus.HighAndLow;
                    break;
                case "00140" :
                    this.GameInfo.OpponentTime();
                    eventStatus = GameStatus.Time;
                    break;
                case "00170":
                    if (!this.onlineCPUProxyMode)
                    {
                        this.practiceManager.SlashUsed = true;
                        this.practiceManager.PrunedSet = this.practiceManager.ApplySlash(this.practiceManager.PrunedSet, this.GameInfo.PlayerNumber);
                    }

                    this.GameInfo.OpponentSlash();
                    eventStatus = GameStatus.Slash;
                    break;
                default:
                    Debug.Log(string.Format("Use Irregular Item. ItemID={0}", strItemID));
                    return;
            }

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(eventStatus, null, null);
            }
        }
        
        /// <summary>
        /// ゲームに勝った後のベース獲得、称号獲得、レベルアップの処理情報を受け取る処理です。
        /// </summary>
        /// <param name="b">受信したメッセージ</param>
        private void GameWinCf(byte[] b)
        {
            Debug.Log("Receive - GameWinCf");

            MsgAppWinCf msgIn = MsgManager.MsgAppWinCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // Online, the reply supplies the bonus results, a new player record and the room list.
            // The stamp fields are carried over because this parsing does not set them.
            if (this.numer0nModeOffline==false) {
                BonusTitleInfo resultInfo = this.CreateBonusTitleInfo(msgIn);
                this.GameInfo.ResultInfo = resultInfo;

                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

                playerInfo.StampPkgIDList = this.PlayerInfo.StampPkgIDList;
                playerInfo.StampShopVersion = this.PlayerInfo.StampShopVersion;
                playerInfo.SpecialStampIDList = this.PlayerInfo.SpecialStampIDList;
                playerInfo.StampID = this.PlayerInfo.StampID;

                this.PlayerInfo = playerInfo;

                this.AnalyzeMsRoom(msgIn);
            }
            else
            {
                // Offline there is nothing to parse; the result comes from
                // PrepareOfflineGameResultMessage.
                this.GameInfo.ResultInfo = this.offlineBonusTitleInfo;
            }


            // Result status lets GameContinue and the 1075 reply through. The duplicate filter is
            // reset for the next match.
            Status = AppStatus.Result;
            receivedMsgSet = new HashSet<string>();

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.Win, null, null);
            }
        }

        /// <summary>
        /// ゲームに負けた後のベース獲得、称号獲得、レベルアップの処理情報を受け取る処理です。
        /// </summary>
        /// <param name="b">受信したメッセージ</param>
        private void GameLostNt(byte[] b)
        {
            Debug.Log("Receive - GameLostNt");

            // 敵数値表示フィールドに自分の数値を代入
            this.GameInfo.OpponentCallNumber(this.GameInfo.PlayerNumber, true);

            // From here on, the same result handling as GameWinCf, ending in the Lost event.
            MsgAppLostNt msgIn = MsgManager.MsgAppLostNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            if (this.numer0nModeOffline == false)
            {
                BonusTitleInfo resultInfo = this.CreateBonusTitleInfo(msgIn);
                this.GameInfo.ResultInfo = resultInfo;

                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

                playerInfo.StampPkgIDList = this.PlayerInfo.StampPkgIDList;
                playerInfo.StampShopVersion = this.PlayerInfo.StampShopVersion;
                playerInfo.SpecialStampIDList = this.PlayerInfo.SpecialStampIDList;
                playerInfo.StampID = this.PlayerInfo.StampID;

                this.PlayerInfo = playerInfo;

                this.AnalyzeMsRoom(msgIn);
            }
            else
            {
                this.GameInfo.ResultInfo = this.offlineBonusTitleInfo;
            }

            Status = AppStatus.Result;
            receivedMsgSet = new HashSet<string>();

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.Lost, null, null);
            }
        }

        /// <summary>
        /// 戦いを諦め終了するメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameGiveUp()
        {
            // Proxy mode ends before the request, so the server's reply from the real socket is
            // not dropped.
            this.onlineCPUProxyMode = false;

            MsgAppGiveUpRq msgOut = MsgManager.MsgAppGiveUpRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 自分がゲームを諦めたときにサーバから受け取る処理です。
        /// </summary>
        /// <param name="b">受信したメッセージ</param>
        public void GameGiveUpCf(byte[] b)
        {
            Debug.Log("Receive - GameGiveUpCf");

            MsgAppGiveUpCf msgIn = MsgManager.MsgAppGiveUpCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // Kind 1073 gets the same result handling as GameWinCf and ends in PlayerGiveUp.
            if (this.numer0nModeOffline == false)
            {

                BonusTitleInfo resultInfo = this.CreateBonusTitleInfo(msgIn);
                this.GameInfo.ResultInfo = resultInfo;

                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

                playerInfo.StampPkgIDList = this.PlayerInfo.StampPkgIDList;
                playerInfo.StampShopVersion = this.PlayerInfo.StampShopVersion;
                playerInfo.SpecialStampIDList = this.PlayerInfo.SpecialStampIDList;
                playerInfo.StampID = this.PlayerInfo.StampID;

                this.PlayerInfo = playerInfo;

                this.AnalyzeMsRoom(msgIn);
            }
            else
            {
                this.GameInfo.ResultInfo = this.offlineBonusTitleInfo;
            }

            Status = AppStatus.Result;
            receivedMsgSet = new HashSet<string>();

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.PlayerGiveUp, null, null);
            }
        }

        /// <summary>
        /// 相手がゲームを諦めたときにサーバから受け取る処理です。
        /// </summary>
        /// <param name="b">受信したメッセージ</param>
        public void GameGiveUpNt(byte[] b)
        {
            Debug.Log("Receive - GameGiveUpNt");

            // Kind 1074 is parsed with the MsgAppWinCf template, so it is read with the win
            // reply's layout.
            MsgAppWinCf msgIn = MsgManager.MsgAppWinCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            if (this.numer0nModeOffline == false)
            {
                BonusTitleInfo resultInfo = this.CreateBonusTitleInfo(msgIn);
                this.GameInfo.ResultInfo = resultInfo;

                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

                playerInfo.StampPkgIDList = this.PlayerInfo.StampPkgIDList;
                playerInfo.StampShopVersion = this.PlayerInfo.StampShopVersion;
                playerInfo.SpecialStampIDList = this.PlayerInfo.SpecialStampIDList;
                playerInfo.StampID = this.PlayerInfo.StampID;

                this.PlayerInfo = playerInfo;

                this.AnalyzeMsRoom(msgIn);
            }
            else
            {
                this.GameInfo.ResultInfo = this.offlineBonusTitleInfo;
            }

            Status = AppStatus.Result;
            receivedMsgSet = new HashSet<string>();

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.OpponentGiveUp, null, null);
            }
        }

        /// <summary>
        /// 結果表示や、アイテム獲得で表示されたダイアログから押下して、ゲーム後の処理を実行するメソッドです。
        /// </summary>
        /// <param name="bolContinue">ゲームを続けるかどうか</param>
        /// <returns>成功したらTrue</returns>
        public bool GameContinue(bool bolContinue)
        {
            // Allowed only in Result status, unless offline. The intention is "01" to continue and
            // "00" to stop.
            if ((Status != AppStatus.Result || _sock == null) && this.numer0nModeOffline==false)
            {
                return false;
            }

            MsgAppContinueRq msgOut = MsgManager.MsgAppContinueRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            string strIntention = bolContinue ? "01" : "00";
            msgOut.SetStringValue("Body/Intention", strIntention);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// サーバからゲーム後の処理の継続通知の確認応答の処理です。
        /// </summary>
        /// <param name="b">サーバから受け取ったバイトデータ</param>
        private void GameContinueCf(byte[] b)
        {
            Debug.Log("Receive - GameContinueCf");

            // Kind 1075, accepted only in Result, resets the per-match state the same way
            // AppSelectRoom does.
            this.receivedMsgSet = new HashSet<string>();
            this.playerInfo.StampID.Clear();
            this.playerDisconnected = false;

            MsgAppContinueCf msgIn = MsgManager.MsgAppContinueCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strResult = msgIn.GetStringValue("Body/Result");
            // Result "01" keeps Status at Result, where the next game start is accepted. Any other
            // value is replaced with "00" and returns Status to Normal.
            if (string.Equals(strResult, "01"))
            {
                ClearBattleRequestInfoList();
            }
            else
            {
                strResult = "00";
                Status = AppStatus.Normal;
            }

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.Continue, strResult, null);
            }
        }

        /// <summary>
        /// CPUが入力した値を送信処理します。
        /// </summary>
        /// <param name="strNumber">CPU回答値</param>
        /// <returns>成功したらTrueを返却</returns>
        public bool GameCPUCallNumber(string strNumber, string doubleCall1)
        {
            // Reports the CPU's call to the server. DoubleCall1 is "1" for the first call of a CPU
            // double attack and "0" otherwise.
            MsgAppCPUSelectCallNt msgOut = MsgManager.MsgAppCPUSelectCallNt;

            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/CPUCallValue", strNumber);
            msgOut.SetStringValue("Body/DoubleCall1", doubleCall1);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CPUがアイテムを使用した事をサーバに送る処理です。
        /// </summary>
        /// <param name="itemID">使用したアイテムのID</param>
        /// <returns>成功したらtrueを返却</returns>
        public bool GameCPUItemUse(string itemID)
        {
            MsgAppCPUSelectItemNt msgOut = MsgManager.MsgAppCPUSelectItemNt;

            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/ItemID", itemID);
            // OpponentNum carries the CPU's current number. After a shuffle or change,
            // GameStartOffence may already have replaced it by the time this runs.
            msgOut.SetStringValue("Body/OpponentNum", this.GameInfo.OpponentNumber);

            Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// v4.4対応　CPU勝利報告メッセージを送信
        /// </summary>
        /// <returns></returns>
        public bool GameCPUWin()
        {
            //勝利報告1035
            MsgAppBattleCPUWinNt msgOut = MsgManager.MsgAppBattleCPUWinNt;
            // Sent by HandleOfflineCPUWin in online proxy play, when a CPU call hits the player's
            // number.
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// テスト用のサーバに接続し、ゲーム中の状態にします。
        /// </summary>
        public void TestGameStart()
        {
            // Reuses an existing socket. Otherwise it connects to a fixed test endpoint, with the
            // same handlers and end marker as RunConnect.
            if (this._sock == null)
            {
                // ソケットに接続してメッセージの受信待機を開始
                this._sock = new Numer0nSocketClient("192.168.3.41", 2048);
                this._sock.AsyncReceive += this.sock_AsyncReceive;
                this._sock.AsyncDisconnect += this.sock_AsyncDisconnect;
                this._sock.SocketReceiver = new Numer0nSocketReceiverEOD() { EOD = new byte[] { 0x03, 0x04 } };

                Numer0nReturnCode ret = this._sock.Connect();
                if (ret.IsError || ret.IsException)
                {
                    this.Disconnect();
                    this.ConnectResult(false, "0001");
                    return;
                }

                ret = this._sock.BeginAsyncReceive();
                if (ret.IsError || ret.IsException)
                {
                    this.Disconnect();
                    this.ConnectResult(false, "0001");
                    return;
                }
            }

            // Jumps straight to Game with a TestGameInfo, skipping login and room selection.
            Status = AppStatus.Game;
            this.GameInfo = new TestGameInfo();
        }

        /// <summary>
        /// 対人戦練習モードのデータ同期応答を受け取ります。
        /// </summary>
        /// <param name="b"></param>
        private void GamePracticeBattleDataSyncCf(byte[] b)
        {
            Debug.Log("Receive - MsgAppPracticeDataSyncCf");

            // Kind 1802, handled in any status, answers GameSyncPracticeData. Its parsing mirrors
            // AppPlayCycleCompleteCf.
            MsgAppPracticeDataSyncCf msgIn = MsgManager.MsgAppPracticeDataSyncCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            try
            {
                BonusTitleInfo wk_practiceBattleResultInfo = this.CreateBonusTitleInfo(msgIn);
                this.PracticeBattleBonusTitleInfo = wk_practiceBattleResultInfo;

                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);

                playerInfo.StampPkgIDList = this.PlayerInfo.StampPkgIDList;
                playerInfo.StampShopVersion = this.PlayerInfo.StampShopVersion;
                playerInfo.SpecialStampIDList = this.PlayerInfo.SpecialStampIDList;
                playerInfo.StampID = this.PlayerInfo.StampID;

                this.PlayerInfo = playerInfo;
                this.AnalyzeMsRoom(msgIn);
            }
            catch
            {
            }

            // The synced flag is set even if parsing threw, because the exception is discarded
            // above.
            this.practiBattleInfoSynced = true;
        }

        /// <summary>
        /// ゴールド商品の購入処理を行います。
        /// </summary>
        /// <param name="gold">購入するゴールド商品アイテム</param>
        public void BuyGold(ShopGoldItem gold)
        {
            trdBuyGold = new Thread(new ThreadStart(RunBuyGold));
            trdBuyGold.Start();
        }

        /// <summary>
        /// 別スレッドで購入処理を行います。
        /// </summary>
        public void RunBuyGold()
        {
            trdBuyGold = null;
            if (BuyGoldResult != null)
            {
                BuyGoldResult(false, null);
            }
        }

        /// <summary>
        /// ソケット切断の通知受信処理です。
        /// </summary>
        /// <param name="source">イベントハンドラ</param>
        private void sock_AsyncDisconnect(object source)
        {
            // In offline mode a drop only raises offlineServerDisconnect; CleanUpPractice acts on
            // it later.
            if (this.numer0nModeOffline) {
                this.offlineServerDisconnect = true;
            } else { 
                // Disconnect events from a socket other than the current one, such as a socket
                // replaced by ReConnect, are ignored.
                Numer0nSocketClient sock = (Numer0nSocketClient)source;
                if ((this._sock != null) && (sock != null) && (this._sock != sock))
                {
                    return;
                }

                // Outside a human match (any status other than Game or SelectRoom, or a CPU
                // opponent), the session ends and ServerDisconnect fires. During a human match the
                // reconnect process starts instead.
                if ((Status != AppStatus.Game && Status != AppStatus.SelectRoom) || this.isCPU)
                {
                    ClearBattleRequestInfoList();

                    if (this._sock != null)
                    {
                        this._sock.Disconnect();
                        this._sock = null;
                    }

                    if (ServerDisconnect != null)
                    {
                        ServerDisconnect();
                    }
                }
                else
                {
                    this.StartConnectionRetryProcess();
                }
            }
        }

        /// <summary>
        /// サーバからのメッセージ受信処理です。
        /// </summary>
        /// <param name="source">イベントハンドラ</param>
        /// <param name="e">サーバから受信したメッセージ</param>
        private void sock_AsyncReceive(object source, Numer0nAsyncReceiveEventArgs e)
        {
            // In proxy mode only messages injected by this class, with a null source, are
            // processed. Everything from the real socket is dropped before parsing, so it does not
            // even refresh LastReceivedMsgTime.
            if (this.onlineCPUProxyMode)
            {
                if (source != null)
                {
                    return;
                }
            }

            // Only the header is decoded here. Each handler parses the full bytes again with its
            // own template.
            NmMessage msg = MsgNumer0nBase.CreateHeaderMessage();
            msg.SetByteValue(e.Message);
            // The receipt time is taken for every message that gets this far, including injected
            // ones.
            this.lastReceivedMsgTime = DateTime.Now;

            string strKind = msg.GetStringValue("Header/Kind");
            string strClass = msg.GetStringValue("Header/Class");
            string strMsgTime = msg.GetStringValue("Header/Sysdate");
            string msgTimeUserId = msg.GetStringValue("Header/UserID");

            Debug.Log(
                "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " +
                strKind
            );

            Numer0nSocketClient sock = (Numer0nSocketClient)source;

            // The duplicate and bookkeeping rules apply only in SelectRoom and Game, and never to
            // kind 1099.
            if (Status == AppStatus.Game || Status == AppStatus.SelectRoom)
            {
                if (strKind != "1099")
                {
                    try
                    {
                        // A message is a duplicate when its kind, class and Sysdate together match
                        // one already handled. A second 1032 with the same class and Sysdate is
                        // dropped here.
                        if (this.receivedMsgSet != null && this.receivedMsgSet.Contains(strKind + strClass + strMsgTime))
                        {
                            return;
                        }

                        // Stamps (1301) are never recorded, so repeated stamps with the same key
                        // are all delivered.
                        if (strKind != "1301")
                        {
                            this.receivedMsgSet.Add(strKind + strClass + strMsgTime);
                        }

                        // A stamp whose header user differs from this player counts as a sign that
                        // the opponent is alive.
                        if (strKind == "1301" && !this.playerInfo.UserID.Equals(msgTimeUserId))
                        {
                            this.lastReceivedMsgTimeOpponent = DateTime.Now;
                        }

                        // Every kind except stamps, 1561 to 1563 and 1061 updates the last-kind
                        // bookkeeping and empties GameInfo's pending call queue.
                        if (strKind != "1301" && strKind != "1561" && strKind != "1562" && strKind != "1563" && strKind != "1061")
                        {
                            this.lastReceivedMsgKind = strKind;
                            this.lastReceivedMsgClass = strClass;

                            // プレイヤーが遅延が発生して次の通知が来るまで待つ間に、数値の入力等の行動を行った場合、その行動にかかるメッセージは送信しペンディングキューに格納される。
                            // 次の通知メッセージが来ると、格納されたメッセージを送信するのだが、遅延が発生しないテンポで行動した場合、送信されるメッセージが意味のないメッセージになってしまうので
                            // ペンディングキューをクリアしてから送信するように処理します。
                            if (this.GameInfo != null)
                            {
                                this.GameInfo.PlayerPendingCallQueue.Clear();
                            }
                        }
                    }
                    catch (Exception defEx)
                    {
                        Debug.Log("sock_AsyncReceive() conn fix exception = " + defEx.Message);
                    }
                }
            }

            // Most kinds run only in the status they belong to and are otherwise ignored. Account,
            // ranking, friend, stamp, 1561 to 1563, sync and play-cycle kinds run in any status,
            // and unknown kinds are ignored.
            switch (strKind)
            {
                case "1001":
                    if (Status == AppStatus.Disconnect)
                    {
                        AppConnect(e.Message);
                    }
                    break;
                case "1021":
                    if (Status == AppStatus.Normal)
                    {
                        AppSelectRoom(e.Message);
                    }
                    break;
                case "1024":
                    if (Status == AppStatus.SelectRoom)
                    {
                        AppCancelSelectRoom();
                    }
                    break;
                case "1022":
                    // A game start is accepted in SelectRoom and also in Result, which is where a
                    // continued match starts.
                    if (Status == AppStatus.SelectRoom || Status == AppStatus.Result)
                    {
                        AppStartGame(e.Message);
                    }
                    break;
                case "1025":
                    if (Status == AppStatus.Game)
                    {
                        AppSetNumberBeforeDisconnect();
                    }
                    break;
                case "1026":
                    if (Status == AppStatus.Game)
                    {
                        AppSelectItem(e.Message);
                    }
                    break;
                case "1031":
                    if (Status == AppStatus.Game)
                    {
                        GameDefenceItemUseWait(e.Message);
                    }
                    break;
                case "1034":
                    if (Status == AppStatus.Game)
                    {
                        GameDefenceItemUseCf(e.Message);
                    }
                    break;
                case "1032":
                    if (Status == AppStatus.Game)
                    {
                        GameStartOffence(e.Message);
                    }
                    break;
                case "1042":
                    if (Status == AppStatus.Game)
                    {
                        GameDoubleOpenUse(e.Message);
                    }
                    break;
                case "1033":
                    if (Status == AppStatus.Game)
                    {
                        GameDefenceItemUseIn(e.Message);
                    }
                    break;
                case "1038":
                    if (Status == AppStatus.Game)
                    {
                        GameHighAndLowUse(e.Message);
                    }
                    break;
                case "1040":
                    if (Status == AppStatus.Game)
                    {
                        GameDoubleUse(e.Message);
                    }
                    break;
                case "1044":
                    if (Status == AppStatus.Game)
                    {
                        GameDoubleCallNumber1Use(e.Message);
                    }
                    break;
                case "1046":
                    if (Status == AppStatus.Game)
                    {
                        GameDoubleCallNumber2Use(e.Message);
                    }
                    break;
                case "1054":
                    if (Status == AppStatus.Game)
                    {
                        GameTargetStartUse(e.Message);
                    }
                    break;
                case "1048":
                    if (Status == AppStatus.Game)
                    {
                        GameTargetUse(e.Message);
                    }
                    break;
                case "1050":
                    if (Status == AppStatus.Game)
                    {
                        GameTimeUse(e.Message);
                    }
                    break;
                case "1061":
                    if (Status == AppStatus.Game || Status == AppStatus.SelectRoom)
                    {
                        GameChangeCPU(e.Message);
                    }
                    break;
                case "1066":
                    if (Status == AppStatus.Game)
                    {
                        Game1StepItemUse(e.Message);
                    }
                    break;
                case "1071":
                    if (Status == AppStatus.Game)
                    {
                        GameWinCf(e.Message);
                    }
                    break;
                case "1072":
                    if (Status == AppStatus.Game)
                    {
                        GameLostNt(e.Message);
                    }
                    break;
                case "1073":
                    if (Status == AppStatus.Game)
                    {
                        GameGiveUpCf(e.Message);
                    }
                    break;
                case "1074":
                    if (Status == AppStatus.Game)
                    {
                        GameGiveUpNt(e.Message);
                    }
                    break;
                case "1075":
                    if (Status == AppStatus.Result)
                    {
                        GameContinueCf(e.Message);
                    }
                    break;
                case "1084":
                    AppBuyItemCf(e.Message);
                    break;
                case "1085":
                    if (Status == AppStatus.Game)
                    {
                        AppOpponentBuyItem(e.Message);
                    }
                    break;
                case "1082":
                    AppChangeUserNameCf(e.Message);
                    break;
                case "1081":
                    AppChangeUserIconCf(e.Message);
                    break;
                case "1083":
                    AppGetRankingCf(e.Message);
                    break;
                case "1086":
                    AppGetGoldRoomRankingCf(e.Message);
                    break;
                // Kind 1099 is passed on to AppExceptionNotify without parsing.
                case "1099":
                    if (AppExceptionNotify != null)
                    {
                        AppExceptionNotify();
                    }
                    break;
                case "1103":
                    AppRegistIdListCf(e.Message);
                    break;
                case "1104":
                    AppGetFacebookStatusCf(e.Message);
                    break;
                case "1105":
                    AppIdBattleNt(e.Message);
                    break;
                case "1106":
                    AppIdBattleCancelNt(e.Message);
                    break;
                case "1107":
                    if (Status == AppStatus.SelectRoom)
                    {
                        AppIdBattleDenialCf();
                    }
                    break;
                case "1201":
                    AppUnconfirmedRewardResult(e.Message);
                    break;
                case "1301":
                    GameStampCt(e.Message);
                    break;
                case "1401":
                    AppBuyStampCf(e.Message);
                    break;
                case "1561":
                    GameBattleSuspendNt(e.Message);
                    break;
                case "1562":
                    GameBattleResumeNt(e.Message);
                    break;
                case "1563":
                    GameBattleReconnectTimeOut(e.Message);
                    break;
                case "1802":
                    GamePracticeBattleDataSyncCf(e.Message);
                    break;
                case "2002":
                    AppPlayCycleCompleteCf(e.Message);
                    break;
            }
        }

        /// <summary>
        /// ボーナスの処理情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <returns>ボーナスの処理情報</returns>
        private BonusTitleInfo CreateBonusTitleInfo(NmMessage msg)
        {
            BonusTitleInfo info = new BonusTitleInfo();

            // The bonus list stays null when the message has no BonusInfo node, and BonusInfo is
            // then left unset.
            List<BonusInfo> wk_listBonusInfo = null;
            if (msg.GetChildNode("Body/BonusInfo") != null)
            {
                // ボーナスの情報を格納
                wk_listBonusInfo = AnalyzeBonusInfo(msg, "Body/BonusInfo/");
            }

            // When titles were earned, the first bonus with ID "000202" is taken out of the
            // general list and its items are attached to the title result.
            if (msg.GetChildNode("Body/GetTitle") != null)
            {
                // 称号の結果情報にログインボーナスを入れないようにする
                BonusInfo findInfo = null;
                if (wk_listBonusInfo != null)
                {
                    findInfo = wk_listBonusInfo.Find((BonusInfo ele) => { return ele.BonusID == "000202"; });
                    if (findInfo != null)
                    {
                        wk_listBonusInfo.Remove(findInfo);
                    }
                }

                // 称号の結果情報を格納
                info.GetTitleInfo = AnalyzeTitleInfo(msg, "Body/GetTitle", findInfo);
            }

            if (msg.GetChildNode("Body/VsResultInfo") != null)
            {
                // 勝敗情報を格納
                info.GameResultInfo = AnalyzeGameResultInfo(msg, "Body/VsResultInfo/");
            }

            // Likewise, the first "000201" bonus moves to the level-up result. With bonuses
            // 000201, 000202 and X and both nodes present, BonusInfo ends up holding only X.
            // Without the matching node, such a bonus stays in BonusInfo.
            if (msg.GetChildNode("Body/LevelUpInfo") != null)
            {
                // レベルアップ情報にレベルアップ報酬を入れないようにする
                BonusInfo findInfo = null;
                if (wk_listBonusInfo != null)
                {
                    findInfo = wk_listBonusInfo.Find((BonusInfo ele) => { return ele.BonusID == "000201"; });
                    if (findInfo != null)
                    {
                        wk_listBonusInfo.Remove(findInfo);
                    }
                }

                // レベルアップの結果情報を格納
                info.LevelUpInfo = AnalyzeLevelUpInfo(msg, "Body/LevelUpInfo/", findInfo);
            }

            // レベルアップ情報と称号情報を取り出した後のボーナス情報を格納
            if (wk_listBonusInfo != null)
            {
                info.BonusInfo = wk_listBonusInfo.ToArray();
            }

            return info;
        }

        /// <summary>
        /// スタンプパックの処理情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <returns>スタンプパックの処理情報</returns>
        private List<int> AnalyzeStampPkgInfo(NmMessage msg, string strStampPkgInfoPath)
        {
            // PkgNum counts the IDs packed into PkgIDArray at two characters each, so PkgNum 3
            // with "030512" gives 3, 5 and 12. An unparsable count reads nothing.
            string strPkgNum = msg.GetStringValue(strStampPkgInfoPath + "PkgNum");

            // パッケージ数をint型へ変更
            int pkgNum;
            int.TryParse(strPkgNum, out pkgNum);

            string strPkgIDArray = msg.GetStringValue(strStampPkgInfoPath + "PkgIDArray");

            List<int> stampPkgIDList = new List<int>();

            for (int loop = 0; loop < pkgNum; loop++)
            {
                string wk_numStr = strPkgIDArray.Substring(loop * 2, 2);
                int wk_numInt;

                if (string.IsNullOrEmpty(wk_numStr) ||
                        !int.TryParse(wk_numStr, out wk_numInt))
                {
                    continue;
                }

                stampPkgIDList.Add(wk_numInt);
            }

            return stampPkgIDList;
        }

        /// <summary>
        /// 特別スタンプの処理情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <returns>特別スタンプの処理情報</returns>
        private List<int> AnalyzeSpecialStampInfo(NmMessage msg, string strSpecialStampInfoPath)
        {
            // Same packing as the stamp packages, but three characters per ID, so StampNum 2 with
            // "001120" gives 1 and 120.
            string strStampNum = msg.GetStringValue(strSpecialStampInfoPath + "StampNum");

            // 所持スタンプ数をint型に変更
            int stampNum;
            int.TryParse(strStampNum, out stampNum);

            string strStampIDArray = msg.GetStringValue(strSpecialStampInfoPath + "StampIDArray");

            List<int> specialStampIDList = new List<int>();

            for (int loop = 0; loop < stampNum; loop++)
            {
                string wk_numStr = strStampIDArray.Substring(loop * 3, 3);
                int wk_numInt;

                if (string.IsNullOrEmpty(wk_numStr) ||
                        !int.TryParse(wk_numStr, out wk_numInt))
                {
                    continue;
                }

                specialStampIDList.Add(wk_numInt);
            }

            return specialStampIDList;
        }

        /// <summary>
        /// アイテム情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <returns>アイテム情報</returns>
        private ItemInfo[] AnalyzeItemInfo(NmMessage msg, string strItemInfoPath)
        {
            // Entries are read from ItemInfoDet/0, /1 and so on, up to ItemNum. An entry without
            // ID or class, or with an unparsable Num, is skipped. The class is checked but not
            // kept.
            string strItemNum = msg.GetStringValue(strItemInfoPath + "ItemNum");

            // アイテム数をint型に変更
            int itemNum;
            int.TryParse(strItemNum, out itemNum);

            List<ItemInfo> list = new List<ItemInfo>();

            for (int i = 0; i < itemNum; i++)
            {
                string strBaseNode = string.Format(strItemInfoPath + "ItemInfoDet/{0}/", i);
                string strItemID = msg.GetStringValue(strBaseNode + "ItemID");
                string strItemClass = msg.GetStringValue(strBaseNode + "ItemClass");
                string strNum = msg.GetStringValue(strBaseNode + "Num");

                int num;
                if (string.IsNullOrEmpty(strItemID) ||
                        string.IsNullOrEmpty(strItemClass) ||
                        !int.TryParse(strNum, out num))
                {
                    continue;
                }

                ItemInfo info = new ItemInfo();
                info.ItemID = strItemID;
                info.Num = num;

                list.Add(info);
            }

            return list.ToArray();
        }

        /// <summary>
        /// レベルアップの処理情報を返却します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <param name="bonusInfo">レベルアップ報酬のボーナス情報</param>
        /// <returns>レベルアップの処理情報</returns>
        private LevelUpInfo AnalyzeLevelUpInfo(NmMessage msg, string strLevelUpPath, BonusInfo bonusInfo)
        {
            LevelUpInfo res = new LevelUpInfo();

            // A blank AfterLevel yields null rather than an empty result, so LevelUpInfo can be
            // null even when the node exists. An unparsable level gives 0.
            string strAfterLevel = msg.GetStringValue(strLevelUpPath + "AfterLevel").Trim();

            if (string.IsNullOrEmpty(strAfterLevel))
            {
                return null;
            }

            int afterLevel;
            int.TryParse(strAfterLevel, out afterLevel);

            res.AfterLevel = afterLevel;
            if (bonusInfo != null)
            {
                // Items of the level-up bonus that CreateBonusTitleInfo pulled out of the general
                // list.
                res.Items.AddRange(bonusInfo.Items);
            }

            return res;
        }

        /// <summary>
        /// 勝敗の処理情報を返却します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <returns>勝敗の処理情報</returns>
        private GameResultInfo AnalyzeGameResultInfo(NmMessage msg, string strGameResultPath)
        {
            GameResultInfo gameResultInfo = new GameResultInfo();

            string strGetExp = msg.GetStringValue(strGameResultPath + "GetExp");
            string strGetChip = msg.GetStringValue(strGameResultPath + "GetChip");
            string strLostChip = msg.GetStringValue(strGameResultPath + "LostChip");

            int getExp;
            int getChip;
            int lostChip;
            // TryParse leaves 0 for any field that does not parse, so missing values read as zero.
            int.TryParse(strGetExp, out getExp);
            int.TryParse(strGetChip, out getChip);
            int.TryParse(strLostChip, out lostChip);

            gameResultInfo.GetExp = getExp;
            gameResultInfo.GetChip = getChip;
            gameResultInfo.LostChip = lostChip;

            return gameResultInfo;
        }

        /// <summary>
        /// 称号の処理情報を返却します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <returns>称号の処理情報</returns>
        private AcquistionTitleInfo AnalyzeTitleInfo(NmMessage msg, string strTitlePath, BonusInfo bonusInfo)
        {
            AcquistionTitleInfo acquistionTitleInfo = new AcquistionTitleInfo();

            // The title node is a flag string, and each '1' adds its 1-based position: "00101"
            // gives titles "3" and "5".
            string strBase = msg.GetStringValue(strTitlePath);
            List<string> list = new List<string>();
            
            for (int i = 0; i < strBase.Length; i++)
            {
                if (strBase[i] == '1')
                {
                    list.Add((i + 1).ToString());
                }
            }

            acquistionTitleInfo.GetTitleID = list.ToArray();
            
            if (bonusInfo != null)
            {
                acquistionTitleInfo.Items.AddRange(bonusInfo.Items);
            }

            return acquistionTitleInfo;
        }

        /// <summary>
        /// プレイヤー情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <param name="strUserInfoPath">解析したいノード名</param>
        /// <param name="pi">プレイヤー情報</param>
        private void AnalyzePlayerInfo(NmMessage msg, string strUserInfoPath, ref PlayerInfo pi)
        {
            //ユーザIDが送られてくるHeaderのgetが動かないため、
            //Headerを取得してユーザIDを取得する処理を追記
            pi.UserID = msg.GetStringValue("Header/UserID").Trim();

            // Name and Facebook ID are trimmed; Title and IconImage are stored as received.
            pi.UserName = msg.GetStringValue(strUserInfoPath + "UserName").Trim();
            pi.FacebookID = msg.GetStringValue(strUserInfoPath + "FacebookID").Trim();
           
            // A Facebook ID equal to GuestFacebookID makes the kind Numer0n, and any other value
            // makes it Facebook. PlayerKind.Guest is never set here.
            if (string.Equals(pi.FacebookID, GuestFacebookID))
            {
                pi.PlayerKind = PlayerKind.Numer0n;
            }
            else
            {
                pi.PlayerKind = PlayerKind.Facebook;
            }
            
            pi.Title = msg.GetStringValue(strUserInfoPath + "Title");

            // Each numeric field is assigned only when it parses, otherwise the PlayerInfo keeps
            // its own value. Every caller in this class passes a new one.
            string strConfrontCount = msg.GetStringValue(strUserInfoPath + "ConfrontCount");
            int intConfrontCount;
            if (int.TryParse(strConfrontCount, out intConfrontCount))
            {
                pi.ConfrontCount = intConfrontCount;
            }

            string strWinCount = msg.GetStringValue(strUserInfoPath + "WinCount");
            int intWinCount;
            if (int.TryParse(strWinCount, out intWinCount))
            {
                pi.WinCount = intWinCount;
            }
            
            string strLostCount = msg.GetStringValue(strUserInfoPath + "LostCount");
            int intLostCount;
            if (int.TryParse(strLostCount, out intLostCount))
            {
                pi.LostCount = intLostCount;
            }
            
            string strExp = msg.GetStringValue(strUserInfoPath + "Exp");
            int intExp;
            if (int.TryParse(strExp, out intExp))
            {
                pi.Exp = intExp;
            }

            string strAuthorityID = msg.GetStringValue(strUserInfoPath + "AuthorityID");
            // AuthorityID "1" means Special, "2" Developer, and anything else General.
            switch (strAuthorityID)
            {
                case "1" :
                    pi.PlayerAuth = PlayerAuth.Special;
                    break;
                case "2" :
                    pi.PlayerAuth = PlayerAuth.Developer;
                    break;
                default :
                    pi.PlayerAuth = PlayerAuth.General;
                    break;
            }

            string strInviteNum = msg.GetStringValue(strUserInfoPath + "InviteNum");
            int intInviteNum;
            if (int.TryParse(strInviteNum, out intInviteNum))
            {
                pi.InvitationNum = intInviteNum;
            }

            string strTotalChip = msg.GetStringValue(strUserInfoPath + "TotalChip");
            int intTotalChip;
            if (int.TryParse(strTotalChip, out intTotalChip))
            {
                pi.TotalChipCount = intTotalChip;
            }


            string strTicket = msg.GetStringValue(strUserInfoPath + "Ticket");
            int intTicket;
            if (int.TryParse(strTicket, out intTicket))
            {
                pi.Ticket = intTicket;
            }

            string strChip = msg.GetStringValue(strUserInfoPath + "Chip");
            int intChip;
            if (int.TryParse(strChip, out intChip))
            {
                pi.Chip = intChip;
            }
            
            string strGold = msg.GetStringValue(strUserInfoPath + "Gold");
            int intGold;
            if (int.TryParse(strGold, out intGold))
            {
                pi.Gold = intGold;
            }

            string strLevel = msg.GetStringValue(strUserInfoPath + "Level");
            int intLevel;
            if (int.TryParse(strLevel, out intLevel))
            {
                pi.Level = intLevel;
            }

            pi.IconImage = msg.GetStringValue(strUserInfoPath + "IconImage");

            pi.LastTitle = msg.GetStringValue(strUserInfoPath + "LastTitle");

            string strFirstLogin = msg.GetStringValue(strUserInfoPath + "FirstLoginFlag");
            // Only "1" marks a first login.
            if (string.Equals(strFirstLogin, "1"))
            {
                pi.FirstLogin = true;
            }
            else
            {
                pi.FirstLogin = false;
            }

            string strRanking = msg.GetStringValue(strUserInfoPath + "Ranking");
            int intRanking;
            if (int.TryParse(strRanking, out intRanking))
            {
                pi.Ranking = intRanking;
            }

            string strCurrentQuestLevel = msg.GetStringValue(strUserInfoPath + "PlayerQuestLevel");
            int wk_intCurrentPlayerQuestLevel;
            if (int.TryParse(strCurrentQuestLevel, out wk_intCurrentPlayerQuestLevel))
            {
                pi.CurrentQuestLevel = wk_intCurrentPlayerQuestLevel;
            }

            string strCurrentQuestPoint = msg.GetStringValue(strUserInfoPath + "PlayerQuestPoint");
            int wk_intCurrentQuestPoint;
            if (int.TryParse(strCurrentQuestPoint, out wk_intCurrentQuestPoint))
            {
                pi.CurrentQuestPoint = wk_intCurrentQuestPoint;
            }
        }

        /// <summary>
        /// アイテム情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        /// <param name="strItemInfoPath">解析したいノード名</param>
        /// <param name="pi">プレイヤー情報</param>
        private void AnalyzeUserItemInfo(NmMessage msg, string strItemInfoPath, ref PlayerInfo pi)
        {
            // Counts replace the previous values rather than adding to them. IDs outside the seven
            // listed items are ignored.
            ItemInfo[] item = AnalyzeItemInfo(msg, strItemInfoPath);

            foreach (ItemInfo i in item)
            {
                switch (i.ItemID)
                {
                    case "00110": //ハイ＆ロー
                        pi.Item.HighAndLow = i.Num;
                        break;
                    case "00120": //ダブル
                        pi.Item.Double = i.Num;
                        break;
                    case "00130": //ターゲット
                        pi.Item.Target = i.Num;
                        break;
                    case "00140": //タイム
                        pi.Item.Time = i.Num;
                        break;
                    case "00150": //シャッフル
                        pi.Item.Shuffle = i.Num;
                        break;
                    case "00160": //チェンジ
                        pi.Item.Change = i.Num;
                        break;
                    case "00170": //スラッシュ
                        pi.Item.Slash = i.Num;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ユーザーが所持しているスタンプ情報を作成します
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="strStampPkgInfoPath"></param>
        /// <param name="pi"></param>
        private void AnalyzeUserStampPkgInfo(NmMessage msg, string strStampPkgInfoPath, ref PlayerInfo pi)
        {
            pi.StampPkgIDList = this.AnalyzeStampPkgInfo(msg, strStampPkgInfoPath);
        }

        /// <summary>
        /// ユーザーが所持している特別スタンプ情報を作成します
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="strSpecialStampInfoPath"></param>
        /// <param name="pi"></param>
        private void AnalyzeUserSpecialStampInfo(NmMessage msg, string strSpecialStampInfoPath, ref PlayerInfo pi)
        {
            pi.SpecialStampIDList = this.AnalyzeSpecialStampInfo(msg, strSpecialStampInfoPath);
        }

        /// <summary>
        /// メニューバナー情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        private void AnalyzeMenuBannerInfo(NmMessage msg)
        {
            List<MenuBannerInfo> outList = new List<MenuBannerInfo>();
            // MsMenuBannerDet is a single string of fixed-width records of 345 characters each: 11
            // for the ID, 11 for the event kind, three 12-character news IDs, 128 for the URL,
            // three 1-character language flags, 128 for the image path and two 14-character dates.
            string strMsMenuBannerNum = msg.GetStringValue("Body/MsMenuBanner/MsMenuBannerNum");
            int intMenuBannerNum;
            if (int.TryParse(strMsMenuBannerNum, out intMenuBannerNum))
            {
                string strMsMenuBannerDetails = msg.GetStringValue("Body/MsMenuBanner/MsMenuBannerDet");
                int readStartIndex = 0;

                for (int i = 0; i < intMenuBannerNum; i++)
                {
                    // The read offset moves past every field before any validation, so a rejected
                    // record never shifts the next one. The third record always starts at 690.
                    string strMenuBannerID =
                        strMsMenuBannerDetails.Substring(readStartIndex, 11).Trim();
                    readStartIndex += 11;
                    string strSelectedEventKind =
                        strMsMenuBannerDetails.Substring(readStartIndex, 11).Trim();
                    readStartIndex += 11;
                    string strNewsInfoID_ja =
                        strMsMenuBannerDetails.Substring(readStartIndex, 12).Trim();
                    readStartIndex += 12;
                    string strNewsInfoID_en =
                        strMsMenuBannerDetails.Substring(readStartIndex, 12).Trim();
                    readStartIndex += 12;
                    string strNewsInfoID_ko =
                        strMsMenuBannerDetails.Substring(readStartIndex, 12).Trim();
                    readStartIndex += 12;
                    string strOpenURL =
                        strMsMenuBannerDetails.Substring(readStartIndex, 128).Trim();
                    readStartIndex += 128;
                    string strLangJapanese =
                        strMsMenuBannerDetails.Substring(readStartIndex, 1).Trim();
                    readStartIndex += 1;
                    string strLangEnglish =
                        strMsMenuBannerDetails.Substring(readStartIndex, 1).Trim();
                    readStartIndex += 1;
                    string strLangKorea =
                        strMsMenuBannerDetails.Substring(readStartIndex, 1).Trim();
                    readStartIndex += 1;
                    string strImagePath =
                        strMsMenuBannerDetails.Substring(readStartIndex, 128).Trim();
                    readStartIndex += 128;
                    string strStartDate =
                        strMsMenuBannerDetails.Substring(readStartIndex, 14).Trim();
                    readStartIndex += 14;
                    string strEndDate =
                        strMsMenuBannerDetails.Substring(readStartIndex, 14).Trim();
                    readStartIndex += 14;

                    int menuBannerID;
                    // Records with an unparsable ID or event kind are dropped.
                    if (!int.TryParse(strMenuBannerID, out menuBannerID))
                    {
                        continue;
                    }

                    int selectedEventKind;
                    if (!int.TryParse(strSelectedEventKind, out selectedEventKind))
                    {
                        continue;
                    }

                    DateTime startDate;
                    // Dates use the yyyyMMddHHmmss pattern with the current culture, and a failure
                    // on either one drops the record.
                    if (!DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null,
                        System.Globalization.DateTimeStyles.None, out startDate))
                    {
                        continue;
                    }

                    DateTime endDate;
                    if (!DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null,
                        System.Globalization.DateTimeStyles.None, out endDate))
                    {
                        continue;
                    }

                    MenuBannerInfo newMenuBannerData = new MenuBannerInfo();

                    newMenuBannerData.ID = menuBannerID;
                    // Enum.ToObject accepts any integer, including values that match no named
                    // event kind.
                    newMenuBannerData.selectedEventKind = (MenuBannerInfo.SelectedEventKind)Enum.ToObject(typeof(MenuBannerInfo.SelectedEventKind), selectedEventKind);
                    newMenuBannerData.strNewsInfoID_ja = strNewsInfoID_ja;
                    newMenuBannerData.strNewsInfoID_en = strNewsInfoID_en;
                    newMenuBannerData.strNewsInfoID_ko = strNewsInfoID_ko;
                    newMenuBannerData.strOpenURL = strOpenURL;
                    newMenuBannerData.strLangJapanese = strLangJapanese;
                    newMenuBannerData.strLangEnglish = strLangEnglish;
                    newMenuBannerData.strLangKorea = strLangKorea;
                    newMenuBannerData.strImagePath = strImagePath;
                    newMenuBannerData.dtmStartDate = startDate;
                    newMenuBannerData.dtmEndDate = endDate;

                    outList.Add(newMenuBannerData);
                }
            }

            // All valid records are kept in _menuBannerInfo, whatever their dates.
            this._menuBannerInfo = outList.ToArray();

            List<MenuBannerInfo> menuBannerList = new List<MenuBannerInfo>();
            Numer0nSystem numer0nSystem = Numer0nSystem.Instance;
            for (int i = 0; i < this._menuBannerInfo.Length; i++)
            {
                // Only banners active now are exposed: start inclusive and end exclusive, compared
                // with Numer0nSystem's DateTime.
                if (this._menuBannerInfo[i].dtmStartDate <= numer0nSystem.DateTime && numer0nSystem.DateTime < this._menuBannerInfo[i].dtmEndDate)
                {
                    menuBannerList.Add(this._menuBannerInfo[i]);
                }
            }

            this.MenuBannerInfo = menuBannerList.ToArray();
        }

        /// <summary>
        /// ルーム情報を作成・保存します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        private void AnalyzeMsRoom(NmMessage msg)
        {
            string strRoomNum = msg.GetStringValue("Body/MsRoom/MsRoomNum");
            int intRoomNum;
            // Only a parsable room count touches the shared data. "00000" empties the list, while
            // an unparsable count leaves it as it was.
            if (int.TryParse(strRoomNum, out intRoomNum))
            {
                MsManager msManager = Numer0nSystem.Instance.MsManager;
                // Existing rooms are cleared before refilling, so GetRoomInfo afterwards sees only
                // this message's rooms.
                msManager.MsRoom.Items.Clear();

                for (int i = 0; i < intRoomNum; i++)
                {
                    string strBaseNode = string.Format("Body/MsRoom/MsRoomDet/{0}/", i);
                    string strRoomID = msg.GetStringValue(strBaseNode + "RoomID").Trim();
                    string strBet = msg.GetStringValue(strBaseNode + "Bet").Trim();
                    string strStartDate = msg.GetStringValue(strBaseNode + "StartDate").Trim();
                    string strEndDate = msg.GetStringValue(strBaseNode + "EndDate").Trim();

                    DateTime startDate;
                    DateTime endDate;
                    int bet;
                    // A room needs an ID, a numeric bet and both dates in yyyyMMddHHmmss;
                    // otherwise it is skipped.
                    if (string.IsNullOrEmpty(strRoomID)
                        || !int.TryParse(strBet, out bet)
                        || !DateTime.TryParseExact(strStartDate, "yyyyMMddHHmmss", null,
                        System.Globalization.DateTimeStyles.None, out startDate)
                        || !DateTime.TryParseExact(strEndDate, "yyyyMMddHHmmss", null,
                        System.Globalization.DateTimeStyles.None, out endDate))
                    {
                        continue;
                    }

                    MsRoomItem item = new MsRoomItem();
                    item.RoomID = strRoomID;
                    item.Bet = bet;
                    item.StartDate = startDate;
                    item.EndDate = endDate;

                    msManager.MsRoom.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// ボーナス情報を作成します。
        /// </summary>
        /// <param name="msg">受信したメッセージ</param>
        private List<BonusInfo> AnalyzeBonusInfo(NmMessage msg, string strBonusInfoPath)
        {
            List<BonusInfo> outList = new List<BonusInfo>();

            string strBonusNum = msg.GetStringValue(strBonusInfoPath + "BonusNum");
            int bonusNum;
            // An unparsable BonusNum reads as 0 and returns an empty list, not null.
            int.TryParse(strBonusNum, out bonusNum);
            for (int i = 0; i < bonusNum; i++)
            {
                string strBaseNode = string.Format(strBonusInfoPath + "BonusDet/{0}/", i);
                string strBonusClass = msg.GetStringValue(strBaseNode + "BonusClass");
                string strBonusID = msg.GetStringValue(strBaseNode + "BonusID");

                string strDropItemNum = msg.GetStringValue(strBaseNode + "ItemNum");
                int intDropItemNum;
                // Bonuses without class or ID, or with an unparsable ItemNum, are skipped.
                if (string.IsNullOrEmpty(strBonusClass)
                    || string.IsNullOrEmpty(strBonusID)
                    || !int.TryParse(strDropItemNum, out intDropItemNum))
                {
                    continue;
                }

                BonusInfo info = new BonusInfo();
                info.BonusClass = strBonusClass;
                info.BonusID = strBonusID;

                // Item tags are numbered from 1. With ItemNum 2 the fields read are ItemID1, Num1,
                // ItemID2 and Num2, and a pair with an empty ID or a bad number is skipped.
                for (int j = 0; j < intDropItemNum; j++)
                {
                    // アイテムIDを取得
                    string strItemMsgTagName = strBaseNode + "BonusItem/ItemID" + (j + 1);
                    string strItemID = msg.GetStringValue(strItemMsgTagName);

                    // アイテムナンバーを取得
                    string strSubIDMsgTagName = strBaseNode + "BonusItem/Num" + (j + 1);
                    string strNumber = msg.GetStringValue(strSubIDMsgTagName);

                    int intNumber;
                    if (string.IsNullOrEmpty(strItemID)
                        || !int.TryParse(strNumber, out intNumber))
                    {
                        continue;
                    }

                    ItemInfo iInfo = new ItemInfo();
                    iInfo.ItemID = strItemID;
                    iInfo.Num = intNumber;

                    info.Items.Add(iInfo);
                }

                outList.Add(info);
            }

            return outList;
        }

        /// <summary>
        /// サーバとの接続を行い、クライアントの認証を行う処理です。
        /// </summary>
        /// <param name="msg">サーバからのメッセージ</param>
        private void AppConnect(byte[] msg)
        {
            MsgAppConnectCf msgIn = MsgManager.MsgAppConnectCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(msg);

            // Each login reply starts a clean session, with no disconnect flag and an empty
            // duplicate filter.
            this.playerDisconnected = false;
            this.receivedMsgSet = new HashSet<string>();

            string strResult = msgIn.GetStringValue("Body/Result");
            if (string.Equals(strResult, "OK"))
            {
                // Status becomes Normal before the rest of the reply is parsed.
                Status = AppStatus.Normal;

                // ログインボーナスの情報を格納
                this.LoginBonusTitleInfo = this.CreateBonusTitleInfo(msgIn);
                
                // The player record is assembled in a local object and published only at the end,
                // just before ConnectResult.
                PlayerInfo playerInfo = new PlayerInfo();
                this.AnalyzePlayerInfo(msgIn, "Body/UserInfo/", ref playerInfo);
                this.AnalyzeUserItemInfo(msgIn, "Body/ItemInfo/", ref playerInfo);
                this.AnalyzeUserStampPkgInfo(msgIn, "Body/StampPkgInfo/", ref playerInfo);
                this.AnalyzeUserSpecialStampInfo(msgIn, "Body/SpecialStampInfo/", ref playerInfo);
                
                // サーバ上のスタンプショップの現在のバージョンを取得
                string strStampShopVersion = msgIn.GetStringValue("Body/StampShopVersion");

                int stampShopVersion;

                // The server's stamp shop version is kept only when present and numeric.
                if (!string.IsNullOrEmpty(strStampShopVersion) && int.TryParse(strStampShopVersion, out stampShopVersion))
                {
                    playerInfo.StampShopVersion = stampShopVersion;
                }

                int keepAliveInterval;

                // Each timing value from the reply, in milliseconds, replaces the default only
                // when present and numeric. A PlayerRetryTimeout of "90000" makes ReopenConnection
                // keep trying for 90 seconds.
                string strKeepAliveInterval = msgIn.GetStringValue("Body/KeepAliveInterval");
                if (!string.IsNullOrEmpty(strKeepAliveInterval) && int.TryParse(strKeepAliveInterval, out keepAliveInterval))
                {
                    this.playerConnKeepAliveInterval = keepAliveInterval; //milliseconds
                }

                int playerConnTimeout;

                string strPlayerConnTimeout = msgIn.GetStringValue("Body/PlayerTimeout");
                if (!string.IsNullOrEmpty(strPlayerConnTimeout) && int.TryParse(strPlayerConnTimeout, out playerConnTimeout))
                {
                    this.playerConnTimeoutLimit = playerConnTimeout; //milliseconds
                }

                int opponentConnTimeout;

                string strOpponentConnTimeout = msgIn.GetStringValue("Body/OpponentTimeout");
                if (!string.IsNullOrEmpty(strOpponentConnTimeout) && int.TryParse(strOpponentConnTimeout, out opponentConnTimeout))
                {
                    this.opponentConnTimeoutLimit = opponentConnTimeout; //milliseconds
                }

                int playerConnRetryTimeout;

                string strPlayerConnRetryTimeout = msgIn.GetStringValue("Body/PlayerRetryTimeout");
                if (!string.IsNullOrEmpty(strPlayerConnRetryTimeout) && int.TryParse(strPlayerConnRetryTimeout, out playerConnRetryTimeout))
                {
                    this.playerConnRetryTimeoutLimit = playerConnRetryTimeout; //milliseconds
                }

                RewardInfo wk_RewardInfo = new RewardInfo();

                string strGaveItemKind = msgIn.GetStringValue("Body/RewardItemKind");
                // Enum.Parse accepts a member name or numeric string for RewardItemKind. Only the
                // kind is read here; the counts come from AppUnconfirmedRewardResult.
                wk_RewardInfo.gaveItemKind = (RewardInfo.GaveItemKind)Enum.Parse(typeof(RewardInfo.GaveItemKind), strGaveItemKind);

                this.RewardInfo = wk_RewardInfo;

                // メニューバナー情報を格納
                this.AnalyzeMenuBannerInfo(msgIn);

                // プレイヤー情報を格納
                this.PlayerInfo = playerInfo;

                // サーバ認証の結果がOKの場合
                ConnectResult(true, null);
            }
            else
            {
                // Any result other than "OK" gives the same failure code as a socket error.
                ConnectResult(false, "0001");
            }
        }

        /// <summary>
        /// 切断処理です。
        /// </summary>
        public void Disconnect()
        {
            // Status is set first, so handlers gated on other statuses ignore any message that
            // arrives during teardown.
            Status = AppStatus.Disconnect;

            if (_sock != null)
            {
                MsgAppDisconnectNt disconnectMsg = MsgManager.MsgAppDisconnectNt;

                // With no logged-in player, the template is sent without InitializeNm.
                if (this.playerInfo != null)
                {
                    disconnectMsg.InitializeNm(this.playerInfo.UserID);
                }

                this._sock.Send(disconnectMsg.GetByteValue(), 0, disconnectMsg.Size);

                if (_sock != null)
                {
                    _sock.Disconnect();
                }

                _sock = null;
            }

            // Session data is cleared, and PlayerInfo then falls back to the guest object.
            ServerInfo = null;
            GameInfo = null;
            
            playerInfo = null;
            RegistFriendsInfo = null;
            FacebookFriendsInfo = null;
            FacebookFriendsID = null;
            LoginBonusTitleInfo = null;
            PracticeBattleBonusTitleInfo = null;
            RankingInfo = null;
        }

        /// <summary>
        /// フレンドを追加する処理です。
        /// </summary>
        /// <param name="strUserID">追加するフレンドのアプリ内ユーザID</param>
        /// <returns>成功したらTrue</returns>
        public bool RegistFriend(string strUserID)
        {
            if (_sock == null)
            {
                return false;
            }

            MsgAppIdRegistNt msgOut = MsgManager.MsgAppIdRegistNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            // Adding and deleting a friend both send the target's ID in Body/RegistID.
            msgOut.SetStringValue("Body/RegistID", strUserID);

            Debug.Log(string.Format("PlayerID : " + PlayerInfo.UserID + " OpponentID : " + strUserID));

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// フレンドを削除する処理です。
        /// </summary>
        /// <param name="strUserID">削除するフレンドのアプリ内ユーザID</param>
        /// <returns>成功したらTrue</returns>
        public bool DeleteFriend(string strUserID)
        {
            if (_sock == null)
            {
                return false;
            }

            MsgAppIdDeleteNt msgOut = MsgManager.MsgAppIdDeleteNt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            msgOut.SetStringValue("Body/RegistID", strUserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// フレンドリストを取得する処理です。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GetRegistFriendsInfo()
        {
            // Cleared before sending, so RegistFriendsInfo stays null until the 1103 reply is
            // parsed, and it stays null if the send fails.
            RegistFriendsInfo = null;
            if (_sock == null)
            {
                return false;
            }

            MsgAppRegistIdListRq msgOut = MsgManager.MsgAppRegistIdListRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// フレンドリスト取得処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppRegistIdListCf(byte[] b)
        {
            Debug.Log("Receive - AppRegistIdListCf");
            
            MsgAppRegistIdListCf msgIn = MsgManager.MsgAppRegistIdListCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strUserInfoNum = msgIn.GetStringValue("Body/UserInfoNum");

            int num;
            // An unparsable count leaves RegistFriendsInfo null.
            if (!int.TryParse(strUserInfoNum, out num))
            {
                Debug.Log(string.Format("Regist ID List UserInfoNum Error. ({0})", strUserInfoNum));
                return;
            }

            List<FriendInfo> l = new List<FriendInfo>();
            for (int i = 0; i < num; i++)
            {
                string strBaseNode = string.Format("Body/UserInfoDet/{0}/", i);
                string strFacebookID = msgIn.GetStringValue(strBaseNode + "FacebookID");
                string strUserID = msgIn.GetStringValue(strBaseNode + "UserID");
                string strUserName = msgIn.GetStringValue(strBaseNode + "UserName");
                string strIcon = msgIn.GetStringValue(strBaseNode + "Icon");
                string strStatus = msgIn.GetStringValue(strBaseNode + "Status");
                string strServerID = msgIn.GetStringValue(strBaseNode + "ServerID");
                string strServerAddress = msgIn.GetStringValue(strBaseNode + "ServerAddress");
                string strPort = msgIn.GetStringValue(strBaseNode + "Port");

                // Entries with a blank user ID are skipped, as are entries that FriendInfo.Create
                // rejects by returning null.
                if (string.IsNullOrEmpty(strUserID.Trim()))
                {
                    continue;
                }

                FriendInfo info = FriendInfo.Create(strUserID, strFacebookID, strUserName, strIcon, strStatus, strServerID, strServerAddress, strPort);
                if (info != null)
                {
                    l.Add(info);
                }
            }

            RegistFriendsInfo = l.ToArray();
        }

        /// <summary>
        /// ユーザー側からフェイスブックの友達リストを要求する処理です
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GetFacebookFriendsInfo()
        {
            FacebookFriendsInfo = null;

            if (_sock == null)
            {
                return false;
            }

            // Only Facebook-linked players can ask. With no friend IDs, the empty result is set at
            // once and no request is sent.
            if (this.PlayerInfo.PlayerKind != PlayerKind.Facebook)
            {
                return false;
            }

            if (FacebookFriendsID == null || FacebookFriendsID.Length == 0)
            {
                FacebookFriendsInfo = new FriendInfo[0];
                return true;
            }

            MsgAppGetFacebookStatusRq msgOut = MsgManager.MsgAppGetFacebookStatusRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            const int MAX_NUM = 30;
            // UserInfoNum is always "00030" and at most 30 IDs are written. Twelve friends fill
            // entries 0 to 11; forty friends send only the first 30.
            msgOut.SetStringValue("Body/UserInfoNum", MAX_NUM.ToString("00000"));
            for (int i = 0; i < FacebookFriendsID.Length && i < MAX_NUM; i++)
            {
                string strBaseNode = string.Format("Body/UserInfoDet/{0}/FacebookID", i);
                msgOut.SetStringValue(strBaseNode, FacebookFriendsID[i]);
            }
            msgOut.SetStringValue("Header/Length", msgOut.Size.ToString("000000"));

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// フレンド状態要求通知の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppGetFacebookStatusCf(byte[] b)
        {
            Debug.Log("Receive - AppGetFacebookStatusCf");

            MsgAppGetFacebookStatusCf msgIn = MsgManager.MsgAppGetFacebookStatusCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strUserInfoNum = msgIn.GetStringValue("Body/UserInfoNum");

            int num;
            // An unparsable count leaves FacebookFriendsInfo null.
            if (!int.TryParse(strUserInfoNum, out num))
            {
                Debug.Log(string.Format("Facebook ID List UserInfoNum Error. ({0})", strUserInfoNum));
                return;
            }

            List<FriendInfo> l = new List<FriendInfo>();
            for (int i = 0; i < num; i++)
            {
                string strBaseNode = string.Format("Body/UserInfoDet/{0}/", i);
                string strFacebookID = msgIn.GetStringValue(strBaseNode + "FacebookID");
                string strUserID = msgIn.GetStringValue(strBaseNode + "UserID");
                string strUserName = msgIn.GetStringValue(strBaseNode + "UserName");
                string strIcon = msgIn.GetStringValue(strBaseNode + "Icon");
                string strStatus = msgIn.GetStringValue(strBaseNode + "Status");
                string strServerID = msgIn.GetStringValue(strBaseNode + "ServerID");
                string strServerAddress = msgIn.GetStringValue(strBaseNode + "ServerAddress");
                string strPort = msgIn.GetStringValue(strBaseNode + "Port");

                if (string.IsNullOrEmpty(strUserID.Trim()))
                {
                    continue;
                }

                FriendInfo info = FriendInfo.Create(strUserID, strFacebookID, strUserName,
                    strIcon, strStatus, strServerID, strServerAddress, strPort);
                if (info != null)
                {
                    l.Add(info);
                }
            }

            FacebookFriendsInfo = l.ToArray();
        }

        /// <summary>
        /// 対戦要求受信時に使用するメソッドです。
        /// </summary>
        /// <param name="b">受信したバイトデータ</param>
        private void AppIdBattleNt(byte[] b)
        {
            Debug.Log("Receive - AppIdBattleNt");

            MsgAppIdBattleNt msgIn = MsgManager.MsgAppIdBattleNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);
            string strFacebookID = msgIn.GetStringValue("Body/UserInfo/FacebookID");
            string strUserID = msgIn.GetStringValue("Body/UserInfo/UserID");
            string strUserName = msgIn.GetStringValue("Body/UserInfo/UserName");
            string strIcon = msgIn.GetStringValue("Body/UserInfo/Icon");
            string strRoomID = msgIn.GetStringValue("Body/RoomID");
            string strBetNum = msgIn.GetStringValue("Body/BetNum");
            string strTreatFlag = msgIn.GetStringValue("Body/TreatFlag");

            // Kind 1105, in any status. A request that BattleRequestInfo.Create accepts is
            // appended by copying the array into a new one.
            BattleRequestInfo info = BattleRequestInfo.Create(strUserID, strFacebookID, strUserName,
                strIcon, strRoomID, strBetNum, strTreatFlag);
            if (info != null)
            {
                List<BattleRequestInfo> l = new List<BattleRequestInfo>((BattleRequestInfoList != null) ? BattleRequestInfoList : new BattleRequestInfo[0]);
                l.Add(info);
                BattleRequestInfoList = l.ToArray();
            }
        }

        /// <summary>
        /// 対戦要求取消中に使用するメソッドです。
        /// </summary>
        /// <param name="b">受信したバイトデータ</param>
        private void AppIdBattleCancelNt(byte[] b)
        {
            Debug.Log("Receive - AppIdBattleCancelNt");

            if (BattleRequestInfoList == null)
            {
                return;
            }

            MsgAppIdBattleCancelNt msgIn = MsgManager.MsgAppIdBattleCancelNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);
            string strUserID = msgIn.GetStringValue("Body/UserInfo/UserID");

            List<BattleRequestInfo> l = new List<BattleRequestInfo>(BattleRequestInfoList);
            // Every pending request from that user is removed.
            l.RemoveAll((ele) => { return string.Equals(ele.UserID, strUserID); });
            BattleRequestInfoList = l.ToArray();
        }

        /// <summary>
        /// 対戦要求を拒否する処理です。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool DenialFriendBattle()
        {
            // Pending requests are discarded even if the denial cannot be sent.
            ClearBattleRequestInfoList();

            if (_sock == null)
            {
                return false;
            }

            MsgAppIdBattleDenialRe msgOut = MsgManager.MsgAppIdBattleDenialRe;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 対戦要求拒否の確認応答を受け取る処理です。
        /// </summary>
        private void AppIdBattleDenialCf()
        {
            Debug.Log("Receive - AppIdBattleDenialCf");

            // Kind 1107, accepted only in SelectRoom, returns Status to Normal.
            Status = AppStatus.Normal;

            if (DenialFriendBattleNotify != null)
            {
                DenialFriendBattleNotify();
            }
        }

        /// <summary>
        /// 対戦要求情報が入っているリストのクリア処理を呼び出します。
        /// </summary>
        private void ClearBattleRequestInfoList()
        {
            if (BattleRequestInfoList != null)
            {
                // Each request is disposed before the array is dropped.
                for (int i = 0; i < BattleRequestInfoList.Length; i++)
                {
                    BattleRequestInfoList[i].Dispose();
                }
                
                BattleRequestInfoList = null;
            }
        }

        /// <summary>
        /// 練習モードで使用するメソッドです。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool GameSetQuestMode()
        {
            MsgAppQuestModeNt msgOut = MsgManager.MsgAppQuestModeNt;
            msgOut.InitializeNm(PlayerInfo.UserID);

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// プレイヤーが対人用にスタンプを使った時に相手に通知し使った情報を保存する処理です
        /// </summary>
        /// <param name="stampIndex"></param>
        /// <returns>成功したらTrue</returns>
        public bool GameUseStamp(int stampIndex)
        {
            // Refused in Normal status, without a socket, or while reconnecting.
            if (this.Status == AppStatus.Normal || this._sock == null || this.playerDisconnected)
            {
                return false;
            }

            MsgAppIdBattleStampCt msgOut = MsgManager.MsgAppIdBattleStampCt;
            msgOut.InitializeNm(PlayerInfo.UserID);
            // The stamp index is sent as three digits, so 7 becomes "007". ReopenConnection sends
            // 999 after a resume.
            msgOut.SetStringValue("Body/Stamp/StampID", string.Format("{0:D3}", stampIndex));

            Numer0nReturnCode ret = _sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the practice battle data to the server. It is refused without a socket, while
        /// reconnecting, or after an offline socket drop. The answer, kind 1802, is handled by
        /// GamePracticeBattleDataSyncCf.
        /// </summary>
        public bool GameSyncPracticeData(string battleInfo)
        {
            if (this._sock == null || this.playerDisconnected || this.offlineServerDisconnect)
            {
                return false;
            }

            MsgAppPracticeDataSyncRq msgOut = MsgManager.MsgAppPracticeDataSyncRq;
            msgOut.InitializeNm(PlayerInfo.UserID);

            msgOut.SetStringValue("Body/BattleInfo", battleInfo);

            Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 対人戦のスタンプの受取りメッセージを受け取ります。
        /// </summary>
        /// <param name="b"></param>
        private void GameStampCt(byte[] b)
        {
            MsgAppIdBattleStampCt msgIn = MsgManager.MsgAppIdBattleStampCt;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            // Kind 1301 skips the duplicate filter, so repeated stamps all reach this handler.
            string wk_stampID = msgIn.GetStringValue("Body/Stamp/StampID");
            int id = Convert.ToInt32(wk_stampID);

            // Only IDs 1 to 989 are queued; 0 and the 999 that ReopenConnection sends are dropped.
            if (id > 0 && id < 990)
            {
                this.playerInfo.StampID.Enqueue(id);
            }
        }

        /// <summary>
        /// スタンプパックを購入する処理です
        /// </summary>
        /// <param name="pkgID"></param>
        /// <returns>成功したらTrue</returns>
        public bool AppBuyStamp(int pkgID, string intendedUserID)
        {
            MsgAppBuyStampRq msgOut = MsgManager.MsgAppBuyStampRq;
            msgOut.InitializeNm(PlayerInfo.UserID);
            // The package ID is written without padding, so 12 becomes "12".
            msgOut.SetStringValue("Body/StampPkgID", string.Empty + pkgID);
            msgOut.SetStringValue("Body/IntendedUserID", intendedUserID);

            Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
            if (ret.IsError || ret.IsException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// スタンプパック購入処理の確認応答を受け取る処理です。
        /// </summary>
        /// <param name="b">サーバからのメッセージ</param>
        private void AppBuyStampCf(byte[] b)
        {
            Debug.Log("Receive - MsgAppBuyStampCf");

            MsgAppBuyStampCf msgIn = MsgManager.MsgAppBuyStampCf;
            msgIn.ClearNm();
            msgIn.SetByteValue(b);

            string strStampPkgID = msgIn.GetStringValue("Body/StampPkgID");
            string strResult = msgIn.GetStringValue("Body/Result");
            string strErrorCode = msgIn.GetStringValue("Body/ErrorCode");
            string strGoldLeft = msgIn.GetStringValue("Body/GoldLeft");

            if (string.Equals(strResult, "OK"))
            {
                int pkgId;
                // On "OK", the package is added and Gold is set to GoldLeft as an absolute
                // balance, provided both parse. The callback reports success even when they do
                // not.
                if (!string.IsNullOrEmpty(strStampPkgID) && int.TryParse(strStampPkgID, out pkgId))
                {
                    this.PlayerInfo.StampPkgIDList.Add(pkgId);

                    int goldLeft;
                    if (!string.IsNullOrEmpty(strGoldLeft) && int.TryParse(strGoldLeft, out goldLeft))
                    {
                        PlayerInfo.Gold = goldLeft;
                    }
                }

                if (this.BuyStampResult != null)
                {
                    this.BuyStampResult(true, null);
                }
            }
            else
            {
                if (this.BuyStampResult != null)
                {
                    this.BuyStampResult(false, strErrorCode);
                }
            }
        }

        /// <summary>
        /// スタンプライブラリを取得する処理です。
        /// </summary>
        /// <param name="strJSON"></param>
        /// <returns>スタンプライブラリ情報</returns>
        public StampInfo[] GetStampLibraryInfo(string strJSON)
        {
            StampInfo[] stampInfo = null;

            // Only text that starts with '{' and ends with '}' is parsed; anything else returns
            // null.
            if (strJSON.StartsWith("{") && strJSON.EndsWith("}"))
            {
                JSONObject res = new JSONObject(strJSON);
                // Quotes are stripped, so a result of 0 matches whether it was a JSON string or a
                // number.
                string strResult = res.GetField("result").ToString().Replace("\"", string.Empty);

                if (strResult.Equals("0"))
                {
                    JSONObject packList = res["packList"];

                    // One StampInfo per pack, in list order. Numeric fields are cast from the
                    // parsed number to int.
                    stampInfo = new StampInfo[packList.list.Count]; //スタンプパックの個数

                    for (int i = 0; i < packList.list.Count; i++)
                    {
                        JSONObject packID = packList[i]["pack_id"];
                        JSONObject version = packList[i]["version"];
                        JSONObject type = packList[i]["type"];
                        JSONObject price = packList[i]["price"];

                        stampInfo[i] = new StampInfo();
                        stampInfo[i].PkgID = (int)packID.n;
                        stampInfo[i].PkgVersion = (int)version.n;
                        stampInfo[i].PkgType = type.str;
                        stampInfo[i].PkgTitle = string.Empty;
                        stampInfo[i].PkgPrice = (int)price.n;
                        JSONObject locale = packList[i]["locale"];

                        Hashtable hTable = new Hashtable();
                        hTable["en"] = locale["en"].str;
                        // The "ja" locale is stored under the key "jp".
                        hTable["jp"] = locale["ja"].str;
                        hTable["ko"] = locale["ko"].str;

                        stampInfo[i].LocaleHashTable = hTable;

                        JSONObject stamp = packList[i]["stamp"];

                        StampItem[] stampItem = new StampItem[stamp.list.Count];

                        for (int j = 0; j < stamp.list.Count; j++)
                        {
                            JSONObject stampID = stamp[j]["stamp_id"];
                            JSONObject stampVersion = stamp[j]["version"];
                            JSONObject stampType = stamp[j]["type"];
                            JSONObject width = stamp[j]["width"];
                            JSONObject height = stamp[j]["height"];

                            // Each stamp holds a reference to its parent pack.
                            stampItem[j] = new StampItem(stampInfo[i], (int)stampID.n, (int)stampVersion.n,
                                                         stampType.str, false, (int)width.n, (int)height.n);
                        }

                        stampInfo[i].Stamp = stampItem;
                    }
                }
            }

            return stampInfo;
        }

        /// <summary>
        /// アプリケーションからコネクションの再確立を行います。
        /// </summary>
        private void ReopenConnection()
        {
            // Runs on trdConnectRetry. Elapsed time is measured from connectRetryStartTime and is
            // recomputed only after a failed attempt.
            TimeSpan ts = DateTime.Now - this.connectRetryStartTime;

            // With the default 65000 ms limit and a 2000 ms pause after each failure, attempts
            // start at about 0, 2, … 64 seconds, so there are at most 33.
            while (ts.TotalMilliseconds < this.playerConnRetryTimeoutLimit && this.playerDisconnected)
            {
                if (this.ReConnect())
                {
                    // Success clears the flag, which ends the loop, and restarts the opponent's
                    // liveness clock.
                    this.playerDisconnected = false;
                    this.lastReceivedMsgTimeOpponent = DateTime.Now;

                    // The resume notice uses the user ID that was given to Connect.
                    MsgAppBattleResumeNt msgOut = MsgManager.MsgAppBattleResumeNt;
                    msgOut.InitializeNm(this.strUserID);

                    Numer0nReturnCode ret = this._sock.Send(msgOut.GetByteValue(), 0, msgOut.Size);
                    if (ret.IsSuccess)
                    {
                        // After a resume is sent, stamp 999 goes out, then the calls queued during
                        // the outage are resent as UTF-8 bytes 100 ms apart while
                        // clearingPendingQueue is raised.
                        this.GameUseStamp(999);

                        // 再接続後、待機中メッセージを送信
                        this.clearingPendingQueue = true;
                        while (this.GameInfo.PlayerPendingCallQueue.Count > 0)
                        {
                            string strCallPend = this.GameInfo.PlayerPendingCallQueue.Dequeue();
                            byte[] msgPend = Encoding.UTF8.GetBytes(strCallPend);
                            this._sock.Send(msgPend, 0, msgPend.Length);

                            Thread.Sleep(100);
                        }
                        this.clearingPendingQueue = false;
                    }

                    // GameReconnect fires after any successful reconnect, even if the resume
                    // notice could not be sent.
                    if (this.GameReconnect != null)
                    {
                        this.GameReconnect();
                    }
                }
                else
                {
                    Thread.Sleep(2000);
                    ts = DateTime.Now - this.connectRetryStartTime;
                }
            }

            // If the flag is still set when the time limit is reached, GameDisconnect is raised
            // through ProcessReconnectTimeOut.
            if (this.playerDisconnected)
            {
                this.ProcessReconnectTimeOut();
            }
        }

        /// <summary>
        /// アプリケーションからコネクションの再確立を試みます。
        /// </summary>
        /// <returns>成功したらTrue</returns>
        private bool ReConnect()
        {
            // Each attempt makes a new socket, with the same handlers and end marker as
            // RunConnect. A failed one stays in _sock until the next attempt replaces it, and
            // sock_AsyncDisconnect then ignores events from the replaced one.
            this._sock = new Numer0nSocketClient(this.srvInfo.Host, this.srvInfo.Port);
            this._sock.AsyncReceive += this.sock_AsyncReceive;
            this._sock.AsyncDisconnect += this.sock_AsyncDisconnect;
            this._sock.SocketReceiver = new Numer0nSocketReceiverEOD() { EOD = new byte[] { 0x03, 0x04 } };

            Numer0nReturnCode ret;

            ret = this._sock.Connect();
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            ret = this._sock.BeginAsyncReceive();
            if (ret.IsError || ret.IsException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 対人対戦中にプレイヤーの切断通知を受け取ります。
        /// </summary>
        /// <param name="b"></param>
        private void GameBattleSuspendNt(byte[] b)
        {
            // Kinds 1561 and 1562 are only logged.
            Debug.Log("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] MsgAppBattleSuspendNt received.........");
        }

        /// <summary>
        /// 対人対戦中に切断していたプレイヤーの復帰通知を受け取ります
        /// </summary>
        /// <param name="b"></param>
        private void GameBattleResumeNt(byte[] b)
        {
            Debug.Log("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] MsgAppBattleResumeNt received.........");
        }

        /// <summary>
        /// プレイヤーがタイムアウトになったことをサーバからの通知をもらい内部処理を実行する
        /// </summary>
        /// <param name="b"></param>
        private void GameBattleReconnectTimeOut(byte[] b)
        {
            Debug.Log("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] MsgAppBattleReconnectTimeoutNt received.........");
            // Kind 1563, the server's reconnect timeout, ends the game the same way as the local
            // retry limit does.
            this.ProcessReconnectTimeOut();
        }

        /// <summary>
        /// 再接続タイムアウトの処理
        /// </summary> 
        private void ProcessReconnectTimeOut()
        {
            if (this.GameDisconnect != null)
            {
                this.GameDisconnect();
            }
        }

        /// <summary>
        /// クライアントが切断されたことを検知したら再接続プロセスを開始するメソッド
        /// </summary>
        public void StartConnectionRetryProcess()
        {
            // The flag makes repeated calls harmless: only the first drop starts a retry thread,
            // until reconnecting succeeds.
            if (!this.playerDisconnected)
            {
                this.playerDisconnected = true;

                if (_sock != null)
                {
                    // The dead socket is dropped without Disconnect, so Status and the session
                    // data stay intact for the resume.
                    _sock = null;
                }

                this.connectRetryStartTime = DateTime.Now;

                this.trdConnectRetry = new Thread(new ThreadStart(this.ReopenConnection));
                this.trdConnectRetry.Start();
            }
        }

        /// <summary>
        /// クリーンアップ処理
        /// </summary>
        public void CleanUpPractice()
        {
            // Acts only after an offline socket drop. It clears the flag and fully disconnects,
            // which also resets Status and the session data.
            if (this.numer0nModeOffline && this.offlineServerDisconnect)
            {
                this.offlineServerDisconnect = false;

                ClearBattleRequestInfoList();
                if (this._sock != null)
                {
                    this._sock.Disconnect();
                    this._sock = null;
                }

                this.Disconnect();
            }
        }

        /// <summary>
        /// CPUレベルに応じて練習モードを起動する処理
        /// </summary>
        /// <param name="level"></param>
        public void SetOfflineNumer0nMode(int level)
        {
            this.offlineServerDisconnect = false;
            this.numer0nModeOffline = true;
            this.cpuDifficultyLevel = level;
            // Status goes straight to Normal without a login, which is the status AppSelectRoom
            // needs when the injected room reply arrives.
            this.Status = AppStatus.Normal;
        }

        
        /// <summary>
        /// オフラインメッセージアプローチを使用したオフラインメッセージ作成のためのバイトストリームを受け取るための新規スレッド作成と開始
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        public void CreateOfflineMessage(byte[] bytes, int offset, int size, bool rc)
        {
            // rc is true only for GameChangeCPU's replay.
            this.repeatFunctionCall = rc;
            this.offlineMessage = bytes;
            // Each call starts a new thread, and offlineMessage is overwritten on every call.
            this.offlineMsgHandlerThread = new Thread(new ThreadStart(this.HandleOfflineMessaging));
            this.offlineMsgHandlerThread.Start();
        }

        /// <summary>
        /// 練習モードを起動しオフラインメッセージを処理する内部処理です
        /// </summary>
        private void HandleOfflineMessaging()
        {
            // 処理メッセージを下記のフラグを基に判定する
            string strMessage = Encoding.UTF8.GetString(this.offlineMessage);
            // Characters 8 to 11 of the decoded message are the header Kind of the player's
            // outgoing message, for example "1021" for the room selection that SetOfflineRoomID
            // parses.
            string strKind = strMessage.Substring(8, 4);

            switch (strKind)
            {
                case "1021":
                    // Room selection: both models start fresh for this room and difficulty.
                    // SelectRoom has just cleared GameInfo, so GetRandomCallValue draws the CPU's
                    // own number.
                    this.SetOfflineRoomID();
                    this.practiceManager.InitSet(this.offlineRoomID, true, this.cpuDifficultyLevel);
                    this.practicePlayerManager.InitSet(this.offlineRoomID, false, this.cpuDifficultyLevel);

                    //set a function to generate random valid call number to send to player at moment of 1022
                    this.CPUCallValue = this.GetRandomCallValue();
                    // The injected reply moves Status to SelectRoom, which CpuGameRequest's guard
                    // needs when not offline, so this order matters.
                    this.PrepareAndSendOfflineMsgAppSelectRoomCf();
                    this.CpuGameRequest();
                    break;

                case "1062":
                    //change CPU and start game request is received. Cue readiness for upcoming 1023
                    this.PrepareAndSendOfflineMsgAppChangeCpuNt();
                    // The CPU switch injected just above runs while Status is still SelectRoom,
                    // and this start message then moves Status to Game.
                    this.PrepareAndSendOfflineMsgAppStartGameNt();
                    break;

                case "1023":
                    //offense item selection flag is received. We need to send 1031 message back to player.
                    System.Random itemRandom = new System.Random();
                    // Next(1, 10) yields 1 to 9. The even values 2, 4, 6 and 8 (4 in 9) send the
                    // CPU's number in the message GameDefenceItemUseIn parses, which sets the
                    // order to After. Odd values send the GameDefenceItemUseWait message with a
                    // "*****" call, which sets it to Before.
                    int randomFactor = itemRandom.Next(1, 10);

                    if ((randomFactor % 2) == 0)
                    {
                        this.PrepareAndSendOfflineMsgAppDefenceItemUseIn(this.CPUCallValue);
                    }
                    else
                    {
                        this.PrepareAndSendOfflineMsgAppDefenceItemUseWaitNt(this.CPUCallValue, "*****");
                    }

                    // The CPU's item plan for the match is built from turn index 0.
                    var tempItemTurnContainer = this.practiceManager.GetOffenceItemSelectionTurns(0);
                    this.practiceManager.ItemTurns = tempItemTurnContainer;
                    break;

                case "1033":
                    //Offense message has been received. Have to respond with 1031
                    string defenceItemID = "";

                    // The player's defence reply: with neither shuffle nor change, the CPU goes
                    // straight to its call. A shuffle or change is answered when its own message,
                    // 1035 or 1036, arrives.
                    defenceItemID = this.GetUseDefenceItemID();

                    //Defence item selection
                    if (!defenceItemID.Equals("00160") && !defenceItemID.Equals("00150"))
                    {
                        this.PrepareAndSendOfflineMsgAppDefenceItemUseWaitNt(this.CPUCallValue, string.Empty);
                    }
                    break;

                case "1035":
                case "1036":
                    // Apply shuffle or change on the player's number for the CPU's guesses
                    if (!this.repeatFunctionCall)
                    {
                        // The player's change or shuffle is applied to the CPU model, except
                        // during GameChangeCPU's replay.
                        if (strKind.Equals("1036"))
                        {
                            this.practiceManager.ApplyChange(this.GameInfo.PlayerNumber, this.GetChangedDigitPosition(), this.GetChangedDigitStatus());
                        }
                        else
                        {
                            this.practiceManager.ApplyShuffle(this.GameInfo.PlayerNumber);
                        }
                    }

                    //Defence item usage not applicable here.
                    this.PrepareAndSendOfflineMsgAppDefenceItemUseWaitNt(this.CPUCallValue, string.Empty);
                    break;

                case "1051":
                    //Value is obtained for CPU to generate random value
                    System.Threading.Thread.Sleep(2000);
                    // After a two-second pause the player's call is read, then the CPU answers
                    // with its number in the message GameDefenceItemUseIn parses.
                    this.SetPlayerCurrentCallValue();

                    this.PrepareAndSendOfflineMsgAppDefenceItemUseIn(this.CPUCallValue);
                    break;

                case "1037":
                    // Apply high and low offset to improve the range of guesses for CPU when trying to figure out value of input number
                    this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplyHighAndLow(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber);
                    this.practicePlayerManager.HighLowUsed = true;
                    break;

                case "1065":
                    // Apply slash offset to improve the range of guesses for CPU when trying to figure out value of input number
                    this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplySlash(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber);
                    this.practicePlayerManager.SlashUsed = true;
                    break;

                case "1047":
                    // Apply target offset to improve the range of guesses for CPU when trying to figure out value of input number
                    this.practicePlayerManager.ApplyTarget(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber, this.GetTargetDigit(), true);
                    this.practicePlayerManager.TargetUsed = true;
                    break;

                case "1039":
                    //send off a double open digit to the player
                    this.PrepareAndSendOfflineMsgAppDoubleOpenUseNt();
                    break;

                case "1043":
                    //To calculate decent call values.
                    this.SetPlayerCurrentCallValue();
                    // The player's first double call is fed to the player-side model; the turn is
                    // fixed at 20 and the result is not used.
                    this.practicePlayerManager.GetNextCallValue(this.GameInfo.OpponentNumber, this.currentPlayerCallValue, 20, false);
                    break;

                case "1045":
                    //Get the player's current call value.
                    this.SetPlayerCurrentCallValue();

                    break;

                // In a replay whose last handled kind was not 1040, HandleProxyDoubleOpen makes
                // only the second double call. Otherwise the revealed digit is applied and both
                // calls are made.
                case "1041":
                    //Double open processing setting out open values to send back to player
                    if (this.repeatFunctionCall && !this.lastReceivedMsgKind.Equals("1040"))
                    {
                        this.HandleProxyDoubleOpen();
                    }
                    else
                    {
                        this.ApplyDoubleOpen();
                        this.PrepareAndSendMsgAppDoubleCallUseNt();
                    }
                    break;

                case "1071":
                    // The player's win or give-up is answered locally only when proxy mode is off.
                    if (!this.onlineCPUProxyMode)
                    {
                        // Win condition returns results of levelup etc
                        this.PrepareOfflineGameResultMessage(true);
                        this.PrepareAndSendOfflineMsgAppWinCf();
                    }
                    break;

                case "1073":
                    if (!this.onlineCPUProxyMode)
                    {
                        // Give up condition returns results of levelup etc
                        this.PrepareOfflineGameResultMessage(false);
                        this.PrepareAndSendOfflineMsgAppGiveUpCf();
                    }
                    break;

                case "1075":
                    //game continue request component
                    string strContinueIntention = this.GetContinueIntention();
                    Debug.Log("this.offlineRoomID = " + this.offlineRoomID);

                    // A rematch ("01") rebuilds both models, restarts at Turn 1 with no previous
                    // calls and draws a new CPU number. Because GameInfo still exists,
                    // GetRandomCallValue takes that number from GetNextCallValue, and clearing
                    // currentCPUCallValue again keeps it from counting as the CPU's last call.
                    if (string.Equals(strContinueIntention, "01"))
                    {
                        // Change Player requested
                        this.practiceManager.InitSet(this.offlineRoomID, true, this.cpuDifficultyLevel);
                        this.practicePlayerManager.InitSet(this.offlineRoomID, false, this.cpuDifficultyLevel);

                        this.GameInfo.Turn = 1;
                        // the rematch starts from no call: the last one is not judged again, nor the CPU's new number taken for its call
                        this.currentCPUCallValue = string.Empty;
                        this.currentPlayerCallValue = string.Empty;
                        this.CPUCallValue = this.GetRandomCallValue();
                        this.currentCPUCallValue = string.Empty;

                        // Injected in order: CPU switch, the "01" continue reply (which keeps
                        // Status at Result), and the game start, which AppStartGame accepts from
                        // Result.
                        this.PrepareAndSendOfflineMsgAppChangeCpuNt();
                        this.PrepareAndSendOfflineMsgAppContinueCf(strContinueIntention);
                        this.PrepareAndSendOfflineMsgAppStartGameNt();
                    }
                    else
                    {
                        // Any other intention is echoed back; GameContinueCf turns it into "00"
                        // and returns Status to Normal.
                        this.PrepareAndSendOfflineMsgAppContinueCf(strContinueIntention);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Called when a CPU call equals the player's number. Offline, the loss is simulated
        /// locally; online, proxy mode ends and the CPU win is reported to the server.
        /// </summary>
        private void HandleOfflineCPUWin()
        {
            if (this.numer0nModeOffline==true) {
                this.PrepareOfflineGameResultMessage(false);
                this.PrepareAndSendOfflineMsgAppLostNt();
            } else {
                this.onlineCPUProxyMode = false;
                this.GameCPUWin();
            }
        }

        /// <summary>
        /// Create and send the CPU's two double attack calls to the player. If a call hits the player's number,
        /// the CPU wins.
        /// </summary>
        private void PrepareAndSendMsgAppDoubleCallUseNt()
        {
            // The first call uses Turn and the second Turn + 1, each continuing from the CPU's
            // previous call. A hit on PlayerNumber at either step ends the match at once.
            this.currentCPUCallValue = this.practiceManager.GetNextCallValue(this.GameInfo.PlayerNumber, this.currentCPUCallValue, this.GameInfo.Turn, true);

            if (this.currentCPUCallValue.Equals(this.GameInfo.PlayerNumber))
            {
                this.HandleOfflineCPUWin();
            }
            else
            {
                MsgAppDoubleCall1UseNt msgOut = MsgManager.MsgAppDoubleCall1UseNt;
                msgOut.InitializeNm(this.PlayerInfo.UserID);
                msgOut.SetStringValue("Body/CallValue", this.currentCPUCallValue);
                // Each call is injected for the UI and reported to the server, with flag "1" for
                // the first call and "0" for the second.
                this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));

                this.GameCPUCallNumber(this.currentCPUCallValue, "1");

                this.currentCPUCallValue = this.practiceManager.GetNextCallValue(this.GameInfo.PlayerNumber, this.currentCPUCallValue, this.GameInfo.Turn + 1, true);

                if (this.currentCPUCallValue.Equals(this.GameInfo.PlayerNumber))
                {
                    this.HandleOfflineCPUWin();
                }
                else
                {
                    MsgAppDoubleCall2UseNt msgOut1 = MsgManager.MsgAppDoubleCall2UseNt;
                    msgOut1.InitializeNm(this.PlayerInfo.UserID);
                    msgOut1.SetStringValue("Body/CallValue", this.currentCPUCallValue);
                    this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut1.GetByteValue()));

                    this.GameCPUCallNumber(this.currentCPUCallValue, "0");

                    // CheckUseOfflineDefenseItem compares its call argument only with "*****", so
                    // any other string, as here, lets its defence logic run.
                    this.CheckUseOfflineDefenseItem(this.CPUCallValue, "123");
                }
            }
        }

        /// <summary>
        /// Replay path: only the second double call is made, at Turn + 1. A hit injects a loss
        /// result directly.
        /// </summary>
        private void HandleProxyDoubleOpen()
        {
            this.currentCPUCallValue = this.practiceManager.GetNextCallValue(this.GameInfo.PlayerNumber, this.currentCPUCallValue, this.GameInfo.Turn + 1, true);

            if (this.currentCPUCallValue.Equals(this.GameInfo.PlayerNumber))
            {
                this.PrepareOfflineGameResultMessage(false);
                this.PrepareAndSendOfflineMsgAppLostNt();
            }
            else
            {
                MsgAppDoubleCall2UseNt msgOut1 = MsgManager.MsgAppDoubleCall2UseNt;
                msgOut1.InitializeNm(this.PlayerInfo.UserID);
                msgOut1.SetStringValue("Body/CallValue", this.currentCPUCallValue);
                this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut1.GetByteValue()));

                this.CheckUseOfflineDefenseItem(this.CPUCallValue, "123");
            }
        }

        /// <summary>
        /// Apply double open effect to make CPU calculations easier (i.e. we can modify offset manager) if valid game builds are presented
        /// Double open values are needed for CPU value calculations.
        /// </summary>
        private void ApplyDoubleOpen()
        {
            MsgAppDoubleOpenSelNt msgOut = MsgManager.MsgAppDoubleOpenSelNt;
            msgOut.ClearNm();
            msgOut.SetByteValue(this.offlineMessage);
            string strOpenDigit = msgOut.GetStringValue("Body/OpenDigit");

            // OpenDigit is a five-character mask aligned to the right of the number. For
            // OpponentNumber "123", the mask "00100" has '1' at index 2; subtracting 5 - 3 gives
            // index 0, the digit '1'.
            int index = strOpenDigit.IndexOf("1");

            // A mask without '1' leaves the model untouched.
            if (index != -1)
            {
                index -= (5 - this.GameInfo.OpponentNumber.Length);

                this.practicePlayerManager.DoubleUsed = true;
                this.practicePlayerManager.DoubleOpenDigit = this.GameInfo.OpponentNumber[index].ToString();
                this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplyDouble(this.practicePlayerManager.PrunedSet, index,
                                                                    this.GameInfo.OpponentNumber, true);
            }
        }

        /// <summary>
        /// Get the player's call value from the buffered offline message.
        /// </summary>
        private void SetPlayerCurrentCallValue()
        {
            // Parses the buffered message with the call template; the value is kept untrimmed.
            MsgAppCallSelNt msgOut = MsgManager.MsgAppCallSelNt;
            msgOut.ClearNm();
            msgOut.SetByteValue(this.offlineMessage);

            //get call value
            this.currentPlayerCallValue = msgOut.GetStringValue("Body/CallValue");
        }

        /// <summary>
        /// Send a CPU based defence item use notification carrying the CPU's answer.
        /// </summary>
        /// <param name="opponentAnswer">CPU's answer value</param>
        private void PrepareAndSendOfflineMsgAppDefenceItemUseIn(string opponentAnswer)
        {
            MsgAppDefenceItemUseIn msgOut = MsgManager.MsgAppDefenceItemUseIn;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            // The answer is injected as if it came from the server, and GameDefenceItemUseIn
            // handles it synchronously on this thread.
            msgOut.SetStringValue("Body/OpponentAnser", opponentAnswer);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Send continuation message to player to determine impending start into new battle cycle or to automatically sleep battle module in the event of a disconnect
        /// or a game battle cycle end.
        /// </summary>
        /// <param name="strResult">Continuation decision, either 01 or 00</param>
        private void PrepareAndSendOfflineMsgAppContinueCf(string strResult)
        {
            MsgAppContinueCf msgOut = MsgManager.MsgAppContinueCf;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            msgOut.SetStringValue("Body/Result", strResult);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Receive continuation message to determine impending start into new battle cycle or to automatically sleep battle module in the event of a disconnect
        /// or a game battle cycle end.
        /// </summary>
        private string GetContinueIntention()
        {
            // A new template instance is used here instead of MsgManager's shared one.
            MsgAppContinueRq msgOut = new MsgAppContinueRq();
            msgOut.ClearNm();
            msgOut.SetByteValue(this.offlineMessage);
            string strIntention = msgOut.GetStringValue("Body/Intention");

            // An empty intention counts as "00", so no rematch follows.
            if (string.IsNullOrEmpty(strIntention)) { 
                strIntention = "00";
            }

            return strIntention;
        }

        /// <summary>
        /// Notify the player that the player gave up the battle.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppGiveUpCf()
        {
            //send off give up flag
            MsgAppGiveUpCf msgOut = MsgManager.MsgAppGiveUpCf;
            // The body is empty. In offline mode GameGiveUpCf takes the result from
            // offlineBonusTitleInfo instead of reading it.
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Notify the player that the player lost the battle.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppLostNt()
        {
            //send off cpu lost flag
            MsgAppLostNt msgOut = MsgManager.MsgAppLostNt;
            // Empty body as well. In offline mode GameLostNt uses offlineBonusTitleInfo, after
            // recording the player's number as the opponent's call.
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Notify the player that the player won the battle.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppWinCf()
        {
            // Empty body. In offline mode GameWinCf uses offlineBonusTitleInfo and moves Status to
            // Result.
            MsgAppWinCf msgOut = MsgManager.MsgAppWinCf;
            msgOut.InitializeNm(this.PlayerInfo.UserID);

            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Send a CPU based double open item use that reveals one digit of the player's number.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppDoubleOpenUseNt()
        {
            // Next(0, 10) % length picks the position. For a three-digit number, index 0 comes
            // from four of the ten values, and 1 and 2 from three each.
            System.Random stepItemRandom = new System.Random();

            // Initial resolution range to input value
            int intSelect = stepItemRandom.Next(0, 10) % this.GameInfo.PlayerNumber.Length;

            // Checking value of target px against selection of second range to remove overlaps
            while (this.practiceManager.TargetUsed && this.GameInfo.PlayerNumber[intSelect].ToString().Equals(this.practiceManager.TargetDigit))
            {
                // A position holding the digit the CPU already targeted is drawn again.
                intSelect = stepItemRandom.Next(0, 10) % this.GameInfo.PlayerNumber.Length;
            }

            // The mask is right-aligned in five characters, so index 1 of a three-digit number
            // gives "00010".
            StringBuilder sbDoubleDigit = new StringBuilder("00000");
            sbDoubleDigit[intSelect + (5 - this.GameInfo.OpponentNumber.Length)] = '1';

            MsgAppDoubleOpenUseNt msgOut = MsgManager.MsgAppDoubleOpenUseNt;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            msgOut.SetStringValue("Body/OpenDigit", sbDoubleDigit.ToString());
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));

            // The CPU model records the revealed digit only after the injected message has been
            // handled.
            this.practiceManager.DoubleOpenDigit = this.GameInfo.PlayerNumber[intSelect].ToString();
            this.practiceManager.PrunedSet = this.practiceManager.ApplyDouble(this.practiceManager.PrunedSet, intSelect,
                                                                    this.GameInfo.PlayerNumber, true);

            this.practiceManager.DoubleUsed = true;
        }

        /// <summary>
        /// Send a CPU based response to battle room selection procedure with associated information
        /// ready for use in commencing battle procedures.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppSelectRoomCf()
        {
            //prepare and send off room selection ack.
            MsgAppSelectRoomCf msgOut = MsgManager.MsgAppSelectRoomCf;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            // Carries the room ID from the player's request and the stamp shop version padded to
            // five digits (12 becomes "00012"), which AppSelectRoom converts back.
            msgOut.SetStringValue("Body/RoomID", this.offlineRoomID);

            msgOut.SetStringValue("Body/StampShopVersion", string.Format("{0:D5}", this.playerInfo.StampShopVersion));

            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Prepare and send offline modelled message for the change to a CPU opponent
        /// </summary>
        private void PrepareAndSendOfflineMsgAppChangeCpuNt()
        {
            // A fresh template instance; GameChangeCPU reads nothing from the body.
            MsgAppChangeCpuNt msgOut = new MsgAppChangeCpuNt();
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Prepare and send offline mode response to battle start request as with the case of an online mode selection battle room response.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppStartGameNt()
        {
            // prepare and send simulation of battle start
            MsgAppStartGameNt msgOut = MsgManager.MsgAppStartGameNt;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            // Only the opponent's user ID is set, the text CPU right-aligned in ten characters.
            // Every other opponent field stays as the template leaves it.
            msgOut.SetStringValue("Body/OpponentInfo/UserID", "       CPU");
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Send a CPU based double item use notification to the player.
        /// </summary>
        private void PrepareAndSendOfflineMsgAppDoubleUseNt()
        {
            // prepare and send simulation of double item use on CPU side
            MsgAppDoubleUseNt msgOut = new MsgAppDoubleUseNt();
            // Shows the CPU's double attack. The two calls follow once the player's reveal message
            // (1041) is processed.
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }


        /// <summary>
        /// prepare a defence item for a player before proceeding to a CPU offence response
        /// </summary>
        private void PrepareAndSendOfflineMsgAppDefenceItemUseWaitNt(string opponentNum, string callValue)
        {
            // The normal path runs outside a replay, or when the last handled kind was 1033. A
            // replay after any other kind goes to HandleProxyModePlayer1033RE.
            if (this.repeatFunctionCall && !this.lastReceivedMsgKind.Equals("1033"))
            {
                this.HandleProxyModePlayer1033RE(opponentNum, callValue);
            }
            else
            {
                // For a real call, as opposed to "*****", the CPU first checks its item plan for
                // this turn.
                if (!callValue.Equals("*****"))
                {
                    // ItemTurns is keyed by a zero-based turn, so at Turn 3 the entry for 2 is
                    // used. Difficulty 0 disables attack items.
                    if (this.cpuDifficultyLevel > 0 && this.practiceManager.ItemTurns.ContainsKey(this.GameInfo.Turn - 1))
                    {
                        // convert if we need to convert offence item
                        if (this.practiceManager.ItemTurns[this.GameInfo.Turn - 1].Equals("00110"))
                        {
                            // High-and-low and slash are injected, reported to the server, removed
                            // from the CPU's inventory and applied to its model. Target does the
                            // same with a digit the model chooses.
                            this.UseOfflineHighAndLow();
                            this.GameCPUItemUse("00110");
                            this.GameInfo.OpponentHasItemInfo.HighAndLow = false;

                            this.practiceManager.HighLowUsed = true;
                            this.practiceManager.PrunedSet = this.practiceManager.ApplyHighAndLow(this.practiceManager.PrunedSet, this.GameInfo.PlayerNumber);
                        }
                        else if (this.practiceManager.ItemTurns[this.GameInfo.Turn - 1].Equals("00170"))
                        {
                            this.UseOfflineSlash();
                            this.GameCPUItemUse("00170");
                            this.GameInfo.OpponentHasItemInfo.Slash = false;

                            this.practiceManager.SlashUsed = true;
                            this.practiceManager.PrunedSet = this.practiceManager.ApplySlash(this.practiceManager.PrunedSet, this.GameInfo.PlayerNumber);
                        }
                        else if (this.practiceManager.ItemTurns[this.GameInfo.Turn - 1].Equals("00130"))
                        {
                            string strTargetDigit = this.practiceManager.GetTargetDigit();
                            this.UseOfflineTarget(strTargetDigit);
                            this.GameCPUItemUse("00130");
                            this.GameInfo.OpponentHasItemInfo.Target = false;

                            this.practiceManager.TargetUsed = true;
                            this.practiceManager.TargetDigit = strTargetDigit;
                            this.practiceManager.ApplyTarget(this.practiceManager.PrunedSet, this.GameInfo.PlayerNumber, strTargetDigit, true);
                        }
                        else if (this.practiceManager.ItemTurns[this.GameInfo.Turn - 1].Equals("00120"))
                        {
                            // Double is only announced here, and the method returns without a
                            // call; both calls are made when the player's reveal is processed.
                            this.PrepareAndSendOfflineMsgAppDoubleUseNt();
                            this.GameCPUItemUse("00120");
                            this.GameInfo.OpponentHasItemInfo.Double = false;
                            return;
                        }
                    }

                    // The CPU's call for this turn, continuing from its previous one.
                    callValue = this.GetRandomCallValue();
                }
                
                Debug.Log("make call...........");

                // A call equal to PlayerNumber wins for the CPU. Otherwise the call is injected,
                // reported with flag "0", and the CPU then considers defending.
                if (!callValue.Equals("*****") && this.GameInfo != null && callValue.Equals(this.GameInfo.PlayerNumber))
                {
                    this.HandleOfflineCPUWin();
                }
                else
                {
                    MsgAppDefenceItemUseWaitNt msgout = MsgManager.MsgAppDefenceItemUseWaitNt;
                    msgout.InitializeNm(this.playerInfo.UserID);
                    msgout.SetStringValue("Body/OpponentAnser", opponentNum);
                    msgout.SetStringValue("Body/OpponentCall", callValue);
                    this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgout.GetByteValue()));

                    this.GameCPUCallNumber(callValue, "0");

                    this.CheckUseOfflineDefenseItem(opponentNum, callValue);
                }
            }
        }

        /// <summary>
        /// Replay path after a takeover: it finishes whatever the last handled kind shows was in
        /// progress. Everything runs inside a try that only logs exceptions.
        /// </summary>
        private void HandleProxyModePlayer1033RE(string opponentNum, string callValue)
        {
            try
            {
                if (!callValue.Equals("*****"))
                {
                    // A last kind of 1054 means a target was announced; the CPU finishes it with a
                    // digit from its model.
                    if (this.lastReceivedMsgKind.Equals("1054"))
                    {
                        string targetDigit = this.practiceManager.GetTargetDigit();

                        MsgAppTargetUseNt msgTarget = MsgManager.MsgAppTargetUseNt;
                        msgTarget.InitializeNm(this.playerInfo.UserID);
                        msgTarget.SetStringValue("Body/TargetNumber", targetDigit);
                        this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgTarget.GetByteValue()));

                        this.GameCPUItemUse("00130");
                        this.GameInfo.OpponentHasItemInfo.Target = false;

                        this.practiceManager.TargetUsed = true;
                        this.practiceManager.TargetDigit = targetDigit;
                        this.practiceManager.ApplyTarget(this.practiceManager.PrunedSet, this.GameInfo.PlayerNumber, targetDigit, true);
                    }

                    callValue = this.GetRandomCallValue();
                }

                if (!callValue.Equals("*****") && this.GameInfo != null && callValue.Equals(this.GameInfo.PlayerNumber))
                {
                    this.HandleOfflineCPUWin();
                }
                else
                {
                    // After an opponent item notice (1038, 1066, 1048 or 1054), the CPU's call is
                    // injected and reported.
                    if (this.lastReceivedMsgKind.Equals("1038") || this.lastReceivedMsgKind.Equals("1066") ||
                        this.lastReceivedMsgKind.Equals("1048") || this.lastReceivedMsgKind.Equals("1054"))
                    {
                        MsgAppDefenceItemUseWaitNt msgDefenceItemUseW = MsgManager.MsgAppDefenceItemUseWaitNt;
                        msgDefenceItemUseW.InitializeNm(this.playerInfo.UserID);
                        msgDefenceItemUseW.SetStringValue("Body/OpponentAnser", opponentNum);
                        msgDefenceItemUseW.SetStringValue("Body/OpponentCall", callValue);
                        this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgDefenceItemUseW.GetByteValue()));

                        this.GameCPUCallNumber(callValue, "0");
                    }
                    
                    // After a defence-item result (1034), the CPU finishes the shuffle or change
                    // recorded in lastReceiveDefenceItemUseReID, as the UseOfflineDefenseItem
                    // helpers do but without injecting that result again. Any other kind goes to
                    // CheckUseOfflineDefenseItem.
                    if (this.lastReceivedMsgKind.Equals("1034"))
                    {
                        if (this.lastReceiveDefenceItemUseReID == "00150")
                        {
                            this.GameInfo.OpponentHasItemInfo.Shuffle = false;

                            string strCallValue = this.practicePlayerManager.GetShuffledCallValue(opponentNum);
                            this.PrepareAndSendOfflineMsgAppStartOffenceNt(strCallValue, "00150", "01", string.Empty, string.Empty, string.Empty);

                            this.practicePlayerManager.ApplyShuffle(this.GameInfo.OpponentNumber);
                            this.GameInfo.OpponentNumber = strCallValue;
                            this.CPUCallValue = strCallValue;
                            this.lastSentDefenceItemUseReID = "00150";
                            this.lastSentDefenceItemUseReClass = "01";

                            this.GameCPUItemUse("00150");
                        }
                        else
                        {
                            System.Random mainRand = new System.Random();
                            // Same digit-change rule as UseOfflineDefenseItemChange: a random
                            // position, then a new digit from the same half that is not already in
                            // the number.
                            int index = mainRand.Next(0, 10) % this.GameInfo.OpponentNumber.Length;
                            int oldValue = this.GameInfo.OpponentNumber[index] - '0';
                            int newValue = oldValue;

                            while (true)
                            {
                                newValue = mainRand.Next(0, 10) % 5;

                                if (oldValue > 4)
                                {
                                    newValue += 5;
                                }

                                if (!this.GameInfo.OpponentNumber.Contains(newValue.ToString()))
                                {
                                    break;
                                }
                            }
                            string strCallValue = opponentNum.Replace(oldValue.ToString(), newValue.ToString());
                            Debug.Log("oldValue = " + oldValue);
                            Debug.Log("newValue = " + newValue);

                            StringBuilder sbChangeDigit = new StringBuilder("00000");
                            sbChangeDigit[index + (5 - this.GameInfo.OpponentNumber.Length)] = '1';

                            this.GameInfo.OpponentHasItemInfo.Change = false;
                            this.PrepareAndSendOfflineMsgAppStartOffenceNt(strCallValue, "00160", "01",
                                                                            sbChangeDigit.ToString(), oldValue.ToString(), newValue.ToString());
                            this.practicePlayerManager.ApplyChange(this.GameInfo.OpponentNumber, sbChangeDigit.ToString(), oldValue.ToString());
                            this.GameInfo.OpponentNumber = strCallValue;
                            this.CPUCallValue = strCallValue;
                            this.lastSentDefenceItemUseReID = "00160";
                            this.lastSentDefenceItemUseReClass = "01";

                            this.GameCPUItemUse("00160");
                        }
                    }
                    else
                    {
                        this.CheckUseOfflineDefenseItem(opponentNum, callValue);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        private void CheckUseOfflineDefenseItem(string opponentNum, string callValue)
        {
            try
            {
                Debug.Log("callValue = " + callValue);
                Debug.Log("currentPlayerCallValue = " + this.currentPlayerCallValue);
                Debug.Log("this.GameInfo.OpponentNumber = " + this.GameInfo.OpponentNumber);

                // The defence decision needs a real call, Turn above 1 and a known player call.
                // Otherwise the player simply gets the attack turn.
                if (!callValue.Equals("*****") && this.GameInfo != null && this.GameInfo.Turn > 1 && !this.currentPlayerCallValue.Equals(string.Empty))
                {

                    // Predicts the player's next call on the player-side model. oldPrunedSet holds
                    // the candidate list from before any simulated item.
                    string strCallValue = this.practicePlayerManager.GetNextCallValue(this.GameInfo.OpponentNumber, this.currentPlayerCallValue, this.GameInfo.Turn, false);
                    bool itemUsed = false;
                    List<string> oldPrunedSet = this.practicePlayerManager.PrunedSet;

                    // For each attack item the player still holds and has not used (high-and-low,
                    // slash, target), and only while the CPU holds shuffle or change, the item's
                    // effect is simulated and UseOfflineDefenseItem decides. Each later attempt
                    // starts again from oldPrunedSet.
                    if (!itemUsed && !this.practicePlayerManager.HighLowUsed && this.GameInfo.PlayerHasItemInfo.HighAndLow)
                    {
                        if (this.GameInfo.OpponentHasItemInfo.Shuffle || this.GameInfo.OpponentHasItemInfo.Change)
                        {
                            this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplyHighAndLow(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber);
                            strCallValue = this.practicePlayerManager.GetRandomCall(false);
                            itemUsed = this.UseOfflineDefenseItem(opponentNum, oldPrunedSet);
                        }
                    }

                    if (!itemUsed && !this.practicePlayerManager.SlashUsed && this.GameInfo.PlayerHasItemInfo.Slash)
                    {
                        if (this.GameInfo.OpponentHasItemInfo.Shuffle || this.GameInfo.OpponentHasItemInfo.Change)
                        {
                            this.practicePlayerManager.PrunedSet = oldPrunedSet;
                            this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplySlash(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber);
                            strCallValue = this.practicePlayerManager.GetRandomCall(false);
                            itemUsed = this.UseOfflineDefenseItem(opponentNum, oldPrunedSet);
                        }
                    }

                    if (!itemUsed && !this.practicePlayerManager.TargetUsed && this.GameInfo.PlayerHasItemInfo.Target)
                    {
                        if (this.GameInfo.OpponentHasItemInfo.Shuffle || this.GameInfo.OpponentHasItemInfo.Change)
                        {
                            this.practicePlayerManager.PrunedSet = oldPrunedSet;
                            string strTargetDigit = this.practicePlayerManager.GetTargetDigit();
                            this.practicePlayerManager.TargetDigit = strTargetDigit;

                            this.practicePlayerManager.ApplyTarget(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber, strTargetDigit, true);
                            strCallValue = this.practicePlayerManager.GetRandomCall(false);
                            itemUsed = this.UseOfflineDefenseItem(opponentNum, oldPrunedSet);
                        }
                    }

                    // Finally the candidates are checked the same way with no simulated item.
                    if (!itemUsed)
                    {
                        itemUsed = this.UseOfflineDefenseItem(opponentNum, oldPrunedSet);
                    }

                    // No defence: the attack-turn message passes the CPU's number with no item.
                    if (!itemUsed)
                    {
                        // do not use item
                        this.PrepareAndSendOfflineMsgAppStartOffenceNt(opponentNum, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }
                else
                {
                    // do not use item
                    this.PrepareAndSendOfflineMsgAppStartOffenceNt(opponentNum, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
            }
            catch (Exception e)
            {
                Debug.Log("exception = " + e.StackTrace);
            }
        }

        private bool UseOfflineDefenseItemShuffle(string opponentNum)
        {
            Debug.Log("CPU shuffle use");

            // The CPU spends its shuffle: the defence result first, then the attack-turn message
            // with the shuffled number.
            this.GameInfo.OpponentHasItemInfo.Shuffle = false;

            this.PrepareAndSendOfflineDefenseItem("00150", "01");

            string strCallValue = this.practicePlayerManager.GetShuffledCallValue(opponentNum);
            this.PrepareAndSendOfflineMsgAppStartOffenceNt(strCallValue, "00150", "01", string.Empty, string.Empty, string.Empty);
            // GameStartOffence has already run synchronously and stored strCallValue as
            // OpponentNumber before this line.
            this.practicePlayerManager.ApplyShuffle(this.GameInfo.OpponentNumber);
            this.GameInfo.OpponentNumber = strCallValue;
            this.CPUCallValue = strCallValue;

            this.lastSentDefenceItemUseReID = "00150";
            this.lastSentDefenceItemUseReClass = "01";

            this.GameCPUItemUse("00150");
            return true;
        }

        private bool UseOfflineDefenseItemChange(string opponentNum)
        {
            Debug.Log("CPU change use");

            System.Random mainRand = new System.Random();
            // The position comes from Next(0, 10) % length.
            int index = mainRand.Next(0, 10) % this.GameInfo.OpponentNumber.Length;
            int oldValue = this.GameInfo.OpponentNumber[index] - '0';
            int newValue = oldValue;

            // The new digit comes from the same half as the old one (0 to 4 or 5 to 9) and must
            // not already be in the number. For "274", changing the 2 leaves 0, 1 and 3, and the
            // loop redraws until one of those comes up.
            while (true)
            {
                newValue = mainRand.Next(0, 10) % 5;

                if (oldValue > 4)
                {
                    newValue += 5;
                }

                if (!this.GameInfo.OpponentNumber.Contains(newValue.ToString()))
                {
                    break;
                }
            }

            // Every occurrence of the old digit is replaced, so "274" with 2 changed to 3 gives
            // "374".
            string strCallValue = opponentNum.Replace(oldValue.ToString(), newValue.ToString());
            Debug.Log("oldValue = " + oldValue);
            Debug.Log("newValue = " + newValue);

            // The mask marks the changed position, right-aligned in five characters; Param2 and
            // Param3 carry the old and new digit.
            StringBuilder sbChangeDigit = new StringBuilder("00000");
            sbChangeDigit[index + (5 - this.GameInfo.OpponentNumber.Length)] = '1';

            this.GameInfo.OpponentHasItemInfo.Change = false;
            this.PrepareAndSendOfflineDefenseItem("00160", "01");
            this.PrepareAndSendOfflineMsgAppStartOffenceNt(strCallValue, "00160", "01",
                                                            sbChangeDigit.ToString(), oldValue.ToString(), newValue.ToString());
            this.practicePlayerManager.ApplyChange(this.GameInfo.OpponentNumber, sbChangeDigit.ToString(), oldValue.ToString());
            this.GameInfo.OpponentNumber = strCallValue;
            this.CPUCallValue = strCallValue;

            this.lastSentDefenceItemUseReID = "00160";
            this.lastSentDefenceItemUseReClass = "01";

            this.GameCPUItemUse("00160");
            return true;
        }

        private bool UseOfflineDefenseItem(string opponentNum, List<string> oldPrunedSet)
        {
            // The CPU defends only when fewer than 6 candidates remain, and the candidate list is
            // then restored to oldPrunedSet.
            if (this.practicePlayerManager.PrunedSet.Count < 6)
            {
                this.practicePlayerManager.PrunedSet = oldPrunedSet;

                // Holding both items, Next(0, 10) % 2 picks shuffle on the five even draws out of
                // ten and change otherwise.
                if (this.GameInfo.OpponentHasItemInfo.Shuffle && this.GameInfo.OpponentHasItemInfo.Change)
                {
                    System.Random random = new System.Random();

                    if (random.Next(0, 10) % 2 == 0)
                    {
                        return this.UseOfflineDefenseItemShuffle(opponentNum);
                    }
                    else
                    {
                        return this.UseOfflineDefenseItemChange(opponentNum);
                    }
                }
                else if (this.GameInfo.OpponentHasItemInfo.Shuffle)
                {
                    return this.UseOfflineDefenseItemShuffle(opponentNum);
                }
                else if (this.GameInfo.OpponentHasItemInfo.Change)
                {
                    return this.UseOfflineDefenseItemChange(opponentNum);
                }
            }

            // Returns false when 6 or more candidates remain or when the CPU holds neither item.
            return false;
        }

        private void UseOfflineTarget(string targetNumber)
        {
            // Target is shown in two steps, announcement then digit, and each is handled
            // synchronously.
            MsgAppTargetStartUseNt msgTargetStart = MsgManager.MsgAppTargetStartUseNt;
            msgTargetStart.InitializeNm(this.playerInfo.UserID);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgTargetStart.GetByteValue()));

            MsgAppTargetUseNt msgTarget = MsgManager.MsgAppTargetUseNt;
            msgTarget.InitializeNm(this.playerInfo.UserID);
            msgTarget.SetStringValue("Body/TargetNumber", targetNumber);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgTarget.GetByteValue()));
        }

        private void PrepareAndSendOfflineDefenseItem(string itemID, string itemClass)
        {
            // The defence result that GameDefenceItemUseCf turns into a Shuffle or Change event.
            MsgAppDefenceItemUseCf msgOut = MsgManager.MsgAppDefenceItemUseCf;
            msgOut.InitializeNm(this.PlayerInfo.UserID);
            msgOut.SetStringValue("Body/ItemID", itemID);
            msgOut.SetStringValue("Body/ItemClass", itemClass);

            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        private void PrepareAndSendOfflineMsgAppStartOffenceNt(string opponentNum, string itemID, string itemClass, string param1, string param2, string param3)
        {
            MsgAppStartOffenceNt msgout = MsgManager.MsgAppStartOffenceNt;
            msgout.InitializeNm(this.PlayerInfo.UserID);
            msgout.SetStringValue("Body/OpponentAnser", opponentNum);
            msgout.SetStringValue("Body/UseItemID", itemID);
            msgout.SetStringValue("Body/UseItemClass", itemClass);

            // Change parameters are written only when a mask is given, so shuffle and plain turns
            // leave them blank.
            if (!string.IsNullOrEmpty(param1))
            {
                msgout.SetStringValue("Body/Param1", param1);
                msgout.SetStringValue("Body/Param2", param2);
                msgout.SetStringValue("Body/Param3", param3);
            }

            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgout.GetByteValue()));
        }
    
        /// <summary>
        /// Send a CPU based high and low use notification to the player
        /// </summary>
        private void UseOfflineHighAndLow()
        {
            // Injected as the message GameHighAndLowUse parses, so the UI sees the CPU's
            // high-and-low.
            MsgAppHighAndLowUseNt msgOut = MsgManager.MsgAppHighAndLowUseNt;
            msgOut.InitializeNm(this.playerInfo.UserID);
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        private void UseOfflineSlash()
        {
            // Slash is shown through the one-step item message that Game1StepItemUse handles.
            MsgApp1StepItemUseNt msgOut = MsgManager.MsgApp1StepItemUseNt;
            msgOut.InitializeNm(this.playerInfo.UserID);
            msgOut.SetStringValue("Body/ItemID", "00170");
            this.sock_AsyncReceive(null, new Numer0nAsyncReceiveEventArgs(msgOut.GetByteValue()));
        }

        /// <summary>
        /// Offline mode method to set out game results for winning or losing simulation modes and completion of battle
        /// </summary>
        /// <param name="win">Boolean flag for winning or losing decision concerning application state on end of battle</param>
        private void PrepareOfflineGameResultMessage(bool win)
        {
            BonusInfo prizes = new BonusInfo();
            AcquistionTitleInfo achievement = new AcquistionTitleInfo();
            GameResultInfo game = new GameResultInfo();
            LevelUpInfo levelup = new LevelUpInfo();
            BonusInfo[] bonus = new BonusInfo[0];

            // Offline only: a win adds 20 chips to the stored player and reports GetChip 10, while
            // a loss reports LostChip 10 without changing chips. Online, the result carries no
            // chip change.
            if (this.numer0nModeOffline){
                if (win){
                    this.playerInfo.Chip += 20;
                    game.GetChip = 10;
                }
                else{
                    game.LostChip = 10;
                }
            }

            // Bonus, level-up and title results are null, so only the game result is reported.
            this.offlineBonusTitleInfo = new BonusTitleInfo();
            this.offlineBonusTitleInfo.BonusInfo = null;
            this.offlineBonusTitleInfo.GameResultInfo = game;
            this.offlineBonusTitleInfo.LevelUpInfo = null;
            this.offlineBonusTitleInfo.GetTitleInfo = null;
        }

        /// <summary>
        /// Create parent room value to store in buffer for onward battle mode operations
        /// </summary>
        private void SetOfflineRoomID()
        {
            MsgAppSelectRoomRq msgIn = MsgManager.MsgAppSelectRoomRq;
            msgIn.ClearNm();
            msgIn.SetByteValue(this.offlineMessage);

            //get room ID
            this.offlineRoomID = msgIn.GetStringValue("Body/RoomID");
        }

        private string GetUseDefenceItemID()
        {
            // Reads the item from the player's buffered defence reply. Anything other than "00150"
            // or "00160" counts as no defence in HandleOfflineMessaging.
            MsgAppDefenceItemUseRe msgIn = MsgManager.MsgAppDefenceItemUseRe;
            msgIn.ClearNm();
            msgIn.SetByteValue(this.offlineMessage);
            return msgIn.GetStringValue("Body/ItemID");
        }

        private string GetChangedDigitPosition()
        {
            // The mask and old digit of the player's change come from the message
            // GameSetChangeNumber built.
            MsgAppChangeSelNt msgIn = MsgManager.MsgAppChangeSelNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(this.offlineMessage);
            return msgIn.GetStringValue("Body/ChangeDigit");
        }

        private string GetTargetDigit()
        {
            // The digit the player targeted, from the buffered target message.
            MsgAppTargetSelNt msgIn = MsgManager.MsgAppTargetSelNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(this.offlineMessage);
            return msgIn.GetStringValue("Body/TargetNumber");
        }

        private string GetChangedDigitStatus()
        {
            MsgAppChangeSelNt msgIn = MsgManager.MsgAppChangeSelNt;
            msgIn.ClearNm();
            msgIn.SetByteValue(this.offlineMessage);
            return msgIn.GetStringValue("Body/OldValue");
        }

        /// <summary>
        /// Method to retrieve random call value when in offline mode
        /// </summary>
        /// <returns></returns>
        private string GetRandomCallValue()
        {
            //get call value
            if (this.GameInfo == null)
            {
                // a new battle (SelectRoom cleared GameInfo) starts from no call of the battle before
                this.currentCPUCallValue = string.Empty;
                this.currentPlayerCallValue = string.Empty;
                return this.practiceManager.GetCPUNumber();
            }

            // Otherwise the next call continues from the CPU's previous call at the current Turn.
            this.currentCPUCallValue = this.practiceManager.GetNextCallValue(this.GameInfo.PlayerNumber, this.currentCPUCallValue, this.GameInfo.Turn, true);
            return this.currentCPUCallValue;
        }

        /// <summary>
        /// Update game status bytestream component.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        public void UpdateGameStatus(byte[] bytes, int offset, int size)
        {
            // Applies much the same model updates as HandleOfflineMessaging, on the calling
            // thread, but injects no replies. It also stores the bytes, which GameChangeCPU may
            // later replay.
            this.offlineMessage = bytes;

            // 処理メッセージを下記のフラグを基に判定する
            string strMessage = Encoding.UTF8.GetString(bytes);
            // Kind is read from characters 8 to 11, as in HandleOfflineMessaging.
            string strKind = strMessage.Substring(8, 4);

            
            switch (strKind)
            {
                case "1021":
                    this.SetOfflineRoomID();
                    this.practiceManager.InitSet(this.offlineRoomID, true, this.cpuDifficultyLevel);
                    this.practicePlayerManager.InitSet(this.offlineRoomID, false, this.cpuDifficultyLevel);

                    // GameInfo is null after SelectRoom, so this draws the CPU's own number.
                    this.CPUCallValue = this.GetRandomCallValue();
                    break;

                case "1023":
                    var tempItemTurnContainer = this.practiceManager.GetOffenceItemSelectionTurns(0);

                    this.practiceManager.ItemTurns = tempItemTurnContainer;

                    break;

                case "1035":
                case "1036":
                    if (strKind.Equals("1036"))
                    {
                        this.practiceManager.ApplyChange(this.GameInfo.PlayerNumber, this.GetChangedDigitPosition(), this.GetChangedDigitStatus());
                    }
                    else
                    {
                        this.practiceManager.ApplyShuffle(this.GameInfo.PlayerNumber);
                    }
                    break;

                case "1051":
                    // Unlike the offline flow, 1045 here also feeds the second double call to the
                    // player-side model.
                    this.SetPlayerCurrentCallValue();
                    this.practicePlayerManager.GetNextCallValue(this.GameInfo.OpponentNumber, this.currentPlayerCallValue, 20, false);
                    break;

                case "1037":
                    this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplyHighAndLow(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber);
                    this.practicePlayerManager.HighLowUsed = true;
                    break;

                case "1065":
                    this.practicePlayerManager.PrunedSet = this.practicePlayerManager.ApplySlash(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber);
                    this.practicePlayerManager.SlashUsed = true;
                    break;

                case "1047":
                    this.practicePlayerManager.ApplyTarget(this.practicePlayerManager.PrunedSet, this.GameInfo.OpponentNumber, this.GetTargetDigit(), true);
                    this.practicePlayerManager.TargetUsed = true;
                    break;

                case "1043":
                    this.SetPlayerCurrentCallValue();
                    this.practicePlayerManager.GetNextCallValue(this.GameInfo.OpponentNumber, this.currentPlayerCallValue, 20, false);
                    break;

                case "1045":
                    this.SetPlayerCurrentCallValue();
                    this.practicePlayerManager.GetNextCallValue(this.GameInfo.OpponentNumber, this.currentPlayerCallValue, 20, false);
                    break;

                case "1041":
                    this.ApplyDoubleOpen();
                    break;

                // continue intention requested
                case "1075":
                    // Both models restart for the room on any continue request, whether or not a
                    // rematch follows.
                    this.practiceManager.InitSet(this.offlineRoomID, true, this.cpuDifficultyLevel);
                    this.practicePlayerManager.InitSet(this.offlineRoomID, false, this.cpuDifficultyLevel);
                   
                    break;

                default:
                    break;
            }
        }

        private void SetCPUTypeList()
        {
            System.Random random = new System.Random();
            // One draw from 1 to 1000 decides both choices below: even gives profiles 3 and 5
            // shuffle, odd gives them change.
            int random_num = random.Next(1, 1000 + 1);

            // Six profiles, Type 1 to 6, each with Offence and Defence values and the items it may
            // use.
            CPUType cpu = new CPUType();
            cpu.Type = 1;
            cpu.Offence = 0;
            cpu.Defence = 1;
            cpu.Shuffle = true;
            this.cpuType.Add(cpu);

            cpu = new CPUType();
            cpu.Type = 2;
            cpu.Offence = 0;
            cpu.Defence = 1;
            cpu.Change = true;
            this.cpuType.Add(cpu);

            cpu = new CPUType();
            cpu.Type = 3;
            cpu.Offence = 1;
            cpu.Defence = 1;
            cpu.Double = true;

            if ((random_num % 2) == 0)
            {
                cpu.Shuffle = true;
            }
            else
            {
                cpu.Change = true;
            }

            this.cpuType.Add(cpu);

            cpu = new CPUType();
            cpu.Type = 4;
            cpu.Offence = 2;
            cpu.Defence = 0;
            cpu.Double = true;
            cpu.Target = true;
            this.cpuType.Add(cpu);
            
            cpu = new CPUType();
            cpu.Type = 5;
            cpu.Offence = 2;
            cpu.Defence = 0;
            cpu.HighLow = true;
            cpu.Slash = true;

            if ((random_num % 2) == 0)
            {
                cpu.Shuffle = true;
            }
            else
            {
                cpu.Change = true;
            }

            this.cpuType.Add(cpu);

            cpu = new CPUType();
            cpu.Type = 6;
            cpu.Offence = 3;
            cpu.Defence = 0;
            cpu.Slash = true;
            cpu.HighLow = true;
            cpu.Target = true;
            this.cpuType.Add(cpu);
        }
    }
}
