/*
 * Implements INumer0nApp without any network traffic: each request stores its argument in a field
 * and starts a new Thread that sleeps for a fixed time. That thread then changes PlayerInfo,
 * GameInfo or Status in memory and fires the matching delegate on the worker thread. A game runs
 * through SelectRoom, which sets Status to Game, then GameSetNumber, GameCallNumber, the
 * defence-item calls and GameWin or GameGiveUp, which move Status to Result, and then
 * GameContinue. The opponent's numbers and guesses come from Random, and login and continue
 * outcomes come from Numer0nSystem.MockInfo. Status, GameInfo and intTurn are shared by these
 * threads without locking, and many interface methods simply return true.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Numer0n.Core.Login;
using Numer0n.Core.App;
using Numer0n.Core.Common;
namespace Numer0n.Core.App
{
    /// <summary>
    /// Numer0nアプリケーションのモッククラス
    /// </summary>
    public class Numer0nAppMock : INumer0nApp
    {
        /// <summary>
        /// 接続を保持するスレッド
        /// </summary>
        private Thread _trdConnect = null;

        /// <summary>
        /// プレイヤーのID情報
        /// </summary>
        private PlayerInfo playerInfo;

        /// <summary>
        /// ゲストのプレイヤー情報
        /// </summary>
        private GuestInfo guestInfo;

        /// <summary>
        /// スタンプの情報
        /// </summary>
        private StampInfo[] stampInfo;

        /// <summary>
        /// プレイヤーの最後に受信したメッセージの種類
        /// </summary>
        private string lastReceivedMsgKind;

        /// <summary>
        /// プレイヤーの最後に送信したメッセージの種類
        /// </summary>
        private string lastSentMsgKind;

        /// <summary>
        /// プレイヤーの最後に受信したメッセージのレコードクラス
        /// </summary>
        private string lastReceivedMsgClass;

        /// <summary>
        /// プレイヤーの最後に送信したメッセージのレコードクラス
        /// </summary>
        private string lastSentMsgClass;

        /// <summary>
        /// プレイヤーの最後に送信した防御アイテムの使用（応答）のメッセージの送信ID
        /// </summary>
        private string lastSentDefenceItemUseReID;

        /// <summary>
        /// プレイヤーの最後に送信した防御アイテムの使用（応答）のメッセージのレコードクラス
        /// </summary>
        private string lastSentDefenceItemUseReClass;

        /// <summary>
        /// プレイヤーが切断中
        /// </summary>
        private bool playerDisconnected;

        /// <summary>
        /// キューにたまった古いメッセージの破棄処理中
        /// </summary>
        private bool clearingPendingQueue;

        /// <summary>
        /// CPU 戦闘中
        /// </summary>
        private bool isCPU;

        /// <summary>
        /// プレイヤーが最後にメッセージを受け取った時間
        /// </summary>
        private DateTime lastReceivedMsgTime;

        /// <summary>
        /// 対戦相手が最後にメッセージを受け取った時間
        /// </summary>
        private DateTime lastReceivedMsgTimeOpponent;

        /// <summary>
        /// プレイヤー側のタイムアウトまでの制限時間
        /// </summary>
        private int playerConnTimeoutLimit;

        /// <summary>
        /// 対戦相手側のタイムアウトまでの制限時間
        /// </summary>
        private int opponentConnTimeoutLimit;

        /// <summary>
        /// プレイヤー側のリトライ上限回数
        /// </summary>
        private int playerConnRetryTimeoutLimit;

        /// <summary>
        /// プレイヤー側のネットワーク監視項目の KeepAlive チェックの間隔
        /// </summary>
        private int playerConnKeepAliveInterval;

        #region オフラインNumer0nモード

        /// <summary>
        /// Numer0nのオフラインモードかどうか
        /// </summary>
        private bool numer0nModeOffline = false;

        /// <summary>
        /// CPUの難易度レベル
        /// </summary>
        private int cpuDifficultyLevel;

        /// <summary>
        /// オンラインCPUプロキシモードかどうか
        /// </summary>
        private bool onlineCPUProxyMode;

        /// <summary>
        /// Numer0nのクエストモードかどうか
        /// </summary>
        private bool numer0nQuestMode = false;

        /// <summary>
        /// Numer0nのプレイサイクルモードかどうか
        /// </summary>
        private bool numer0nPlayCycleMode = false;

        /// <summary>
        /// オフライン時に切断通知するか
        /// </summary>
        private bool offlineServerDisconnect;

        /// <summary>
        /// 実践バトル用のお知らせ情報を同期済みかフラグ
        /// </summary>
        private bool practiBattleInfoSynced = false;

        #endregion

        #region Functions which are used in spawned thread

        /// <summary>
        /// ユーザ名変更を行うスレッド
        /// </summary>
        private Thread trdChangeUserName = null;

        /// <summary>
        /// プレイヤーの新しいユーザ名
        /// </summary>
        private string strNewUserName = null;

        /// <summary>
        /// ユーザアイコン変更を行うスレッド
        /// </summary>
        private Thread trdChangeUserIcon = null;

        /// <summary>
        /// プレイヤーの新しいユーザアイコンコード
        /// </summary>
        private string strUserIconCd = null;

        /// <summary>
        /// ゴールドを購入を行うスレッド
        /// </summary>
        private Thread trdBuyGold = null;

        /// <summary>
        /// ゴールドの種別
        /// </summary>
        private ShopGoldItem shopGoldItem;

        /// <summary>
        /// ゴールド以外のアイテムの購入を行うスレッド
        /// </summary>
        private Thread trdBuyItem = null;

        /// <summary>
        /// ゴールド以外のアイテムの購入情報
        /// </summary>
        private ShopItem[] shopItem = null;

        /// <summary>
        /// ランキング情報の取得を行うスレッド
        /// </summary>
        private Thread trdGetRanking = null;

        /// <summary>
        /// ゲームのターン数
        /// </summary>
        private int intTurn = 0;

        /// <summary>
        /// ゲーム継続するか
        /// </summary>
        private bool bolContinue = false;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Numer0nAppMock()
        {
            // The guest record is created once and never replaced, so the PlayerInfo getter has an
            // object to return before login and after Disconnect clears playerInfo.
            this.guestInfo = new GuestInfo();
            // Status starts at Disconnect; within this class only a successful RunConnect moves it
            // to Normal.
            this.Status = AppStatus.Disconnect;
            // The value is in milliseconds. The other connection limits are never assigned in this
            // class, so their properties report the int default of 0.
            this.playerConnKeepAliveInterval = 10000; //10 seconds
        }

        /// <summary>
        /// 対戦相手のCPUの種類
        /// </summary>
        public List<CPUType> CPUTypeList { get; set; } = new List<CPUType>();

        /// <summary>
        /// 実行中のクエスト番号
        /// </summary>
        private int questNo = 1;

        /// <summary>
        /// 実行中のクエスト番号
        /// </summary>
        public int RunningQuestNo
        {
            // Starts at 1 from the field initializer until a caller sets another number.
            get { return questNo; }
            set { questNo = value; }
        }

        public bool Numer0nPlayCycleMode { get => numer0nPlayCycleMode; set => numer0nPlayCycleMode = value; }
        public bool Numer0nQuestMode { get => numer0nQuestMode; set => numer0nQuestMode = value; }
        public bool OnlineCPUProxyMode { get => onlineCPUProxyMode; set => onlineCPUProxyMode = value; }
        public int CPUDifficultyLevel { get => cpuDifficultyLevel; set => cpuDifficultyLevel = value; }

        /// <summary>
        /// プラクティスバトル用獲得称号情報
        /// </summary>
        public BonusTitleInfo PracticeBattleBonusTitleInfo { get; set; }

        public bool Numer0nModeOffline { get => numer0nModeOffline; set => numer0nModeOffline = value; }

        /// <summary>
        /// 実践バトル用のお知らせ情報を同期済みかフラグ
        /// </summary>
        public bool PractiBattleInfoSynced
        {
            get { return practiBattleInfoSynced; }
            set { practiBattleInfoSynced = value; }
        }

        /// <summary>
        /// 対戦相手のCPUの種類
        /// </summary>
        public CPUTypeInfo CPUTypeInfo { get; set; }

        /// <summary>
        /// オフライン時に切断通知するか
        /// </summary>
        public bool OfflineServerDisconnect { get => offlineServerDisconnect; }

        /// <summary>
        /// プレイヤー側のタイムアウトまでの制限時間
        /// </summary>
        public int PlayerConnTimeoutLimit { get => playerConnTimeoutLimit; }

        /// <summary>
        /// 対戦相手側のタイムアウトまでの制限時間
        /// </summary>
        public int OpponentConnTimeoutLimit { get => opponentConnTimeoutLimit; }

        /// <summary>
        /// プレイヤー側のリトライ上限回数
        /// </summary>
        public int PlayerConnRetryTimeoutLimit { get => playerConnRetryTimeoutLimit; }

        /// <summary>
        /// プレイヤー側のネットワーク監視項目の KeepAlive チェックの間隔
        /// </summary>
        public int PlayerConnKeepAliveInterval { get => playerConnKeepAliveInterval; }

        /// <summary>
        /// 対戦相手が最後にメッセージを受け取った時間
        /// </summary>
        public DateTime LastReceivedMsgTimeOpponent { get => lastReceivedMsgTimeOpponent; }

        /// <summary>
        /// プレイヤーが最後にメッセージを受け取った時間
        /// </summary>
        public DateTime LastReceivedMsgTime { get => lastReceivedMsgTime; }

        /// <summary>
        /// CPU 戦闘中
        /// </summary>
        public bool IsCPU { get => isCPU; }

        /// <summary>
        /// キューにたまった古いメッセージの破棄処理中
        /// </summary>
        public bool ClearingPendingQueue
        {
            get { return clearingPendingQueue; }
            set { clearingPendingQueue = value; }
        }

        /// <summary>
        /// プレイヤーが切断中
        /// </summary>
        public bool PlayerDisconnected
        {
            get { return playerDisconnected; }
            set { playerDisconnected = value; }
        }

        /// <summary>
        /// プレイヤーの最後に送信した防御アイテムの使用（応答）のメッセージの送信ID
        /// </summary>
        public string LastSentDefenceItemUseReID
        {
            get { return lastSentDefenceItemUseReID; }
            set { lastSentDefenceItemUseReID = value; }
        }

        /// <summary>
        /// プレイヤーの最後に送信した防御アイテムの使用（応答）のメッセージのレコードクラス
        /// </summary>
        public string LastSentDefenceItemUseReClass
        {
            get { return lastSentDefenceItemUseReClass; }
            set { lastSentDefenceItemUseReClass = value; }
        }

        /// <summary>
        /// プレイヤーの最後に受信したメッセージの種類
        /// </summary>
        public string LastReceivedMsgKind
        {
            get { return lastReceivedMsgKind; }
            set { lastReceivedMsgKind = value; }
        }

        /// <summary>
        /// プレイヤーの最後に送信したメッセージの種類
        /// </summary>
        public string LastSentMsgKind
        {
            get { return lastSentMsgKind; }
            set { lastSentMsgKind = value; }
        }

        /// <summary>
        /// プレイヤーの最後に受信したメッセージのレコードクラス
        /// </summary>
        public string LastReceivedMsgClass
        {
            get { return lastReceivedMsgClass; }
            set { lastReceivedMsgClass = value; }
        }

        /// <summary>
        /// プレイヤーの最後に送信したメッセージのレコードクラス
        /// </summary>
        public string LastSentMsgClass
        {
            get { return lastSentMsgClass; }
            set { lastSentMsgClass = value; }
        }

        /// <summary>
        /// スタンプの情報を保存する
        /// </summary>
        public StampInfo[] StampInfo
        {
            get { return stampInfo; }
            set { stampInfo = value; }
        }

        /// <summary>
        /// サーバ情報
        /// </summary>
        public ServerInfo ServerInfo { get; private set; }

        /// <summary>
        /// アプリケーションの初期化状態
        /// </summary>
        public AppStatus Status { get; private set; }

        /// <summary>
        /// プレイヤーのID情報
        /// </summary>
        public PlayerInfo PlayerInfo
        {
            get
            {
                // Falls back to guestInfo whenever playerInfo is null, which happens before
                // RunConnect succeeds and after Disconnect. Writes made through PlayerInfo in that
                // state, such as Gold added by RunBuyGold, land on the guest record and persist
                // across later Disconnect calls.
                if (this.playerInfo == null)
                    return this.guestInfo;
                else
                    return this.playerInfo;
            }
            private set
            {
                // Only the playerInfo field is written; assigning null here makes the getter fall
                // back to guestInfo again.
                this.playerInfo = value;
            }
        }

        /// <summary>
        /// 登録フレンド情報
        /// </summary>
        public FriendInfo[] RegistFriendsInfo { get; private set; }

        /// <summary>
        /// FacebookフレンドのID一覧
        /// </summary>
        public string[] FacebookFriendsID { get; private set; }

        /// <summary>
        /// Facebookフレンド情報
        /// </summary>
        public FriendInfo[] FacebookFriendsInfo { get; private set; }

        /// <summary>
        /// フレンド対戦要求
        /// </summary>
        public BattleRequestInfo[] BattleRequestInfoList { get; private set; }

        /// <summary>
        /// ゲーム情報
        /// </summary>
        public GameInfo GameInfo { get; set; }

        /// <summary>
        /// お知らせ情報
        /// </summary>
        public NewsInfo NewsInfo { get { return Numer0nApp.GetNewsInfo(); } }

        /// <summary>
        /// ログインボーナスまたはタイトル取得情報
        /// </summary>
        public BonusTitleInfo LoginBonusTitleInfo { get; set; }

        /// <summary>
        /// ショップ情報
        /// </summary>
        public ShopInfo ShopInfo { get { return Numer0nApp.GetShopInfo(); } }

        /// <summary>
        /// ランキング情報
        /// </summary>
        public RankingInfo[] RankingInfo { get; private set; }

        /// <summary>
        /// ゴールドラウンドランキング情報
        /// </summary>
        public GoldRoomRankingInfo[] GoldRoomRankingInfo { get; private set; }

        /// <summary>
        /// 対戦部屋情報
        /// </summary>
        public RoomInfo[] RoomInfo { get { return Numer0nApp.GetRoomInfo(); } }

        /// <summary>
        /// タイトル情報
        /// </summary>
        public TitleInfo TitleInfo { get { return Numer0nApp.GetTitleInfo(this.PlayerInfo); } }

        /// <summary>
        /// 未確認報酬取得情報
        /// </summary>
        public RewardInfo RewardInfo { get; private set; }

        /// <summary>
        /// メニューバナー情報
        /// </summary>
        public MenuBannerInfo[] MenuBannerInfo { get; private set; }

        /// <summary>
        /// 接続完了時に呼ばれるイベント
        /// </summary>
        public AppResultDelegate ConnectResult { get; set; }

        /// <summary>
        /// サーバからの切断時に呼ばれるイベント
        /// </summary>
        public AppDisconnectDelegate ServerDisconnect { get; set; }

        /// <summary>
        /// 対戦相手から切断されたときに呼ばれるイベント
        /// </summary>
        public AppDisconnectDelegate GameDisconnect { get; set; }

        /// <summary>
        /// 対戦相手が再接続されたときに呼ばれるイベント
        /// </summary>
        public AppDisconnectDelegate GameReconnect { get; set; }

        /// <summary>
        /// ユーザ名変更結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate ChangeUserNameResult { get; set; }

        /// <summary>
        /// ユーザアイコン変更結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate ChangeUserIconResult { get; set; }

        /// <summary>
        /// ゴールド購入結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate BuyGoldResult { get; set; }

        /// <summary>
        /// 購入アイテムの購入結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate BuyItemResult { get; set; }

        /// <summary>
        /// スタンプ購入結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate BuyStampResult { get; set; }

        /// <summary>
        /// プレイサイクル終了のイベント呼び出し
        /// </summary>
        public AppResultDelegate PlayCycleCompleteResult { get; set; }

        /// <summary>
        /// ランキング情報を取得結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate GetRankingInfoResult { get; set; }

        /// <summary>
        /// ゴールドラウンドランキング情報を取得結果のイベント呼び出し
        /// </summary>
        public AppResultDelegate GetGoldRoomRankingInfoResult { get; set; }

        /// <summary>
        /// 対戦開始通知のイベント呼び出し
        /// </summary>
        public AppNotifyDelegate StartGameNotify { get; set; }

        /// <summary>
        /// 対戦部屋選択をキャンセルされた通知のイベント呼び出し
        /// </summary>
        public AppNotifyDelegate CancelSelectRoomNotify { get; set; }

        /// <summary>
        /// フレンド対戦が拒否された通知のイベント呼び出し
        /// </summary>
        public AppNotifyDelegate DenialFriendBattleNotify { get; set; }

        /// <summary>
        /// 切断前に数字が決定された通知のイベント呼び出し
        /// </summary>
        public AppNotifyDelegate SetNumberBeforeDisconnectNotify { get; set; }

        /// <summary>
        /// ゲーム状態変更通知のイベント呼び出し
        /// </summary>
        public AppChangeGameStatusNotifyDelegate AppChangeGameStatusNotify { get; set; }

        /// <summary>
        /// 接続中に追加された未確認の報酬取得結果
        /// </summary>
        public AppNotifyDelegate OnGetUnconfirmedRewardResult { get; set; }

        /// <summary>
        /// アプリケーションでリトライ処理が中止された通知のイベント呼び出し
        /// </summary>
        public AppNotifyDelegate AppExceptionNotify { get; set; }

        /// <summary>
        /// 接続済みかどうか
        /// </summary>
        public bool IsConnected
        {
            // Derived from the player kind rather than from Status, so it follows whichever record
            // PlayerInfo returns, real or guest fallback.
            get { return this.PlayerInfo.PlayerKind != PlayerKind.Guest; }
        }

        /// <summary>
        /// アプリケーションに接続する
        /// </summary>
        /// <param name="strUserID">ユーザID</param>
        /// <param name="srv">サーバ情報</param>
        /// <param name="bolTutorialComplete">チュートリアル完了したか</param>
        /// <param name="strFacebookFriends">FacebookフレンドのID一覧</param>
        public void Connect(string strUserID, AppServerInfo srv, bool bolTutorialComplete, string[] strFacebookFriends)
        {
            // Disconnect runs first so that server, game, player, bonus and ranking data are
            // cleared and Status is reset before a new attempt. strUserID, bolTutorialComplete and
            // strFacebookFriends are not read anywhere in this method.
            this.Disconnect();

            // Only the server ID, host and port are copied out of srv.
            this.ServerInfo = new ServerInfo(srv.ServerID, srv.Host, srv.Port);

            // The login runs on a worker thread, so Connect returns at once and ConnectResult
            // fires later on that thread.
            this._trdConnect = new System.Threading.Thread(new ThreadStart(this.RunConnect));
            this._trdConnect.Start();
        }

        /// <summary>
        /// アプリケーションに接続する
        /// </summary>
        private void RunConnect()
        {
            // The outcome is decided entirely by Numer0nSystem.MockInfo.AppLoginResult; no
            // connection is made to ServerInfo.
            if (Numer0nSystem.MockInfo.AppLoginResult)
            { // 接続成功
                this.Status = AppStatus.Normal;
                this.LoginBonusTitleInfo = Numer0nSystem.MockInfo.LoginBonusTitleInfo;
                // Replacing playerInfo here ends the guest fallback, so IsConnected now depends on
                // the kind of the MockInfo player record.
                this.PlayerInfo = Numer0nSystem.MockInfo.PlayerInfo;
                // A fresh, empty RewardInfo is set on each successful login.
                this.RewardInfo = new RewardInfo();

                // ConnectResult is invoked without a null check, so a handler has to be assigned
                // before Connect is called.
                ConnectResult(true, null);
            }
            else
            { // 接続エラー
                // On failure Status stays at Disconnect, which the Disconnect call in Connect set,
                // and the handler receives false with the code string "0000".
                ConnectResult(false, "0000");
            }
            // Clearing the field after the callback returns marks that no connect thread is in
            // progress.
            this._trdConnect = null;
        }

        /// <summary>
        /// 未確認報酬取得
        /// </summary>
        /// <returns>送信キュー登録結果</returns>
        public bool UnconfirmedRewardResult()
        {
            // Returns true without queuing anything, so OnGetUnconfirmedRewardResult is never
            // fired by this class.
            return true;
        }

        /// <summary>
        /// ユーザ名を変更する
        /// </summary>
        /// <param name="strNewUserName">新しいユーザ名</param>
        /// <returns>処理が可能かの状態</returns>
        public bool ChangeUserName(string strNewUserName)
        {
            // The name is handed to the worker through a shared field, so two quick calls can both
            // apply the later name if the first thread has not read it yet.
            this.strNewUserName = strNewUserName;

            // スレッド処理を行う
            this.trdChangeUserName = new Thread(new ThreadStart(this.RunChangeUserName));
            // The thread is started at once and the method reports true whether or not the change
            // will succeed; the real outcome arrives only through ChangeUserNameResult.
            this.trdChangeUserName.Start();

            return true;
        }

        /// <summary>
        /// ユーザ名をを変更する
        /// </summary>
        private void RunChangeUserName()
        {
            // The guest check is made on the worker thread, so a guest caller still gets true from
            // ChangeUserName and learns of the failure only through the callback with code "0000".
            if (this.PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                ChangeUserNameResult(false, "0000");
                return;
            }
            // Writes directly into the record PlayerInfo returns at this moment.
            this.PlayerInfo.UserName = this.strNewUserName;
            if (ChangeUserNameResult != null)
            {
                this.ChangeUserNameResult(true, null);
            }
        }

        /// <summary>
        /// ユーザアイコン画像を変更する
        /// </summary>
        /// <param name="strNewIconID">新しいユーザアイコンコード</param>
        /// <returns>処理が可能かの状態</returns>
        public bool ChangeUserIcon(string strNewIconID)
        {
            // The icon code is passed to the worker through a shared field, with the same
            // overwrite behaviour as the user name.
            this.strUserIconCd = strNewIconID;

            // スレッド処理を行う
            this.trdChangeUserIcon = new Thread(new ThreadStart(this.RunChangeUserIcon));
            this.trdChangeUserIcon.Start();

            return true;
        }

        /// <summary>
        /// ユーザアイコン画像を変更する
        /// </summary>
        private void RunChangeUserIcon()
        {
            // As with the user name, a guest is rejected only on the worker thread and
            // ChangeUserIcon has already returned true.
            if (this.PlayerInfo.PlayerKind == PlayerKind.Guest)
            {
                ChangeUserIconResult(false, "0000");
                return;
            }
            // The icon code is written into the current PlayerInfo record.
            this.PlayerInfo.IconImage = this.strUserIconCd;
            if (ChangeUserIconResult != null)
            {
                this.ChangeUserIconResult(true, null);
            }
        }

        /// <summary>
        /// ゴールドを購入する
        /// </summary>
        /// <param name="gold">購入するゴールドのアイテムコード</param>
        public void BuyGold(ShopGoldItem gold)
        {
            // Stored for RunBuyGold to read on the worker thread; a second call before that thread
            // runs replaces it.
            this.shopGoldItem = gold;

            // スレッド処理を行う
            this.trdBuyGold = new Thread(new ThreadStart(this.RunBuyGold));
            this.trdBuyGold.Start();
        }

        /// <summary>
        /// ゴールドを購入する
        /// </summary>
        public void RunBuyGold()
        {
            // The thread field is cleared as soon as the worker starts, not when it finishes.
            trdBuyGold = null;
            // Adds the item count to the balance with no payment step, for example Gold 100 with
            // ItemNum 500 becomes 600.
            this.PlayerInfo.Gold += this.shopGoldItem.ItemNum;
            if (BuyGoldResult != null)
            {
                // The handler is passed false and a null code after the gold has been added.
                this.BuyGoldResult(false, null);
            }
        }

        /// <summary>
        /// ゴールド以外のアイテムを購入する
        /// </summary>
		public bool BuyItem(ShopItem[] item)
        {
            // The array reference is kept and only enumerated later on the worker thread, so
            // changes the caller makes to its elements before then are what get applied.
            this.shopItem = item;

            // スレッド処理を行う
            this.trdBuyItem = new Thread(new ThreadStart(this.RunBuyItem));
            this.trdBuyItem.Start();

            return true;
        }

        /// <summary>
        /// ゴールド以外のアイテムを購入する
        /// </summary>
        private void RunBuyItem()
        {
            // As in RunBuyGold, the thread field is cleared at the start of the run.
            trdBuyItem = null;

            // Each purchased line is applied in turn. A null array makes foreach throw on the
            // worker thread, and BuyItemResult is then never fired.
            foreach (ShopItem shopItem in this.shopItem)
            {
                // The item ID string selects one of nine counters to raise by ItemNum. Any other
                // ID raises nothing, but the price below is still charged.
                switch (shopItem.ID)
                {
                    case "00001":
                        this.PlayerInfo.Ticket += shopItem.ItemNum;
                        break;
                    case "00002":
                        this.PlayerInfo.Chip += shopItem.ItemNum;
                        break;
                    case "00160":
                        this.PlayerInfo.Item.Change += shopItem.ItemNum;
                        break;
                    case "00120":
                        this.PlayerInfo.Item.Double += shopItem.ItemNum;
                        break;
                    case "00110":
                        this.PlayerInfo.Item.HighAndLow += shopItem.ItemNum;
                        break;
                    case "00150":
                        this.PlayerInfo.Item.Shuffle += shopItem.ItemNum;
                        break;
                    case "00130":
                        this.PlayerInfo.Item.Target += shopItem.ItemNum;
                        break;
                    case "00140":
                        this.PlayerInfo.Item.Time += shopItem.ItemNum;
                        break;
                    case "00170":
                        this.PlayerInfo.Item.Slash += shopItem.ItemNum;
                        break;
                }
                // The price is charged once per line, whatever ItemNum is, and no balance is
                // checked, so counters can go negative. For example, Chip 20 and two chip-priced
                // lines at 15 each end at -10, while a gold-priced line with ItemNum 3 and Price
                // 300 adds 3 and subtracts 300 from Gold.
                if (shopItem.MonetaryUnit == PurchasePriceAndUnit.MonetaryUnitKind.Chip)
                {
                    this.PlayerInfo.Chip -= shopItem.Price;
                }
                else
                {
                    this.PlayerInfo.Gold -= shopItem.Price;
                }
            }

            if (BuyItemResult != null)
            {
                // Success is reported unconditionally once every line has been applied.
                this.BuyItemResult(true, null);
            }
        }

        /// <summary>
        /// ランキング情報を取得する
        /// </summary>
        public bool GetRankingInfo()
        {
            // スレッド処理を行う
            this.trdGetRanking = new Thread(new ThreadStart(this.RunGetRanking));
            // Returns true immediately; the data appears in RankingInfo only when the worker
            // finishes.
            this.trdGetRanking.Start();

            return true;
        }

        /// <summary>
        /// ランキング情報を取得する
        /// </summary>
        private void RunGetRanking()
        {
            trdGetRanking = null;
            // Always builds exactly 100 entries, replacing any earlier ranking.
            RankingInfo[] rankInfo = new RankingInfo[100];
            for (int i = 0; i < rankInfo.Length; i++)
            {
                // For index i, the first argument is i + 1 and the third is (100 - i) * 2. So i =
                // 0 gives 1, "User0" and 200, and i = 99 gives 100, "User99" and 2.
                rankInfo[i] = new RankingInfo(i + 1, "User" + i, (100 - i) * 2);
            }
            // The property is assigned only after the array is completely filled, so readers see
            // either the old array or a full new one.
            this.RankingInfo = rankInfo;
            // イベント呼び出し
            if (this.GetRankingInfoResult != null)
            {
                this.GetRankingInfoResult(true, null);
            }
        }

        /// <summary>
        /// ゴールドラウンドランキング情報を取得する
        /// </summary>
        public bool GetGoldRoomRankingInfo()
        {
            // Returns true without fetching; GoldRoomRankingInfo stays unset and
            // GetGoldRoomRankingInfoResult is never fired by this class.
            return true;
        }

        /// <summary>
        /// 対戦部屋を選択する
        /// </summary>
        public bool SelectRoom(BattleInfo info)
        {
            //フレンド対戦はここで対戦要求情報を保持しておく
            if (BattleRequestInfoList != null)
            {
                // Any pending friend-battle requests are disposed and the list is dropped before
                // matching starts. The info argument is not used.
                for (int i = 0; i < BattleRequestInfoList.Length; i++)
                {
                    BattleRequestInfoList[i].Dispose();
                }
                BattleRequestInfoList = null;
            }

            // The thread is held only in a local variable, so nothing can wait on or track it.
            Thread trd = new Thread(new ThreadStart(this.RunSelectRoom));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 対戦部屋を選択する
        /// </summary>
        private void RunSelectRoom()
        {
            // Status becomes SelectRoom only once the worker runs, so a CancelSelectRoom issued
            // before that returns false.
            this.Status = AppStatus.SelectRoom;

            // A 3000 ms pause stands for the time spent waiting for an opponent.
            Thread.Sleep(3000);

            // A new GameInfo with a fixed opponent profile, turn 1 and no bookmark replaces any
            // previous game.
            GameInfo info = new GameInfo();
            PlayerInfo opponent = new PlayerInfo();
            opponent.UserName = "Haruto";
            opponent.UserID = "1827362819";
            opponent.IconImage = "021";
            opponent.LastTitle = "001";
            info.OpponentInfo = opponent;
            info.Turn = 1;
            info.OpponentBookmark = OpponentBookmark.NonBookmark;
            this.GameInfo = info;

            // Game is the status that GameSetNumber, GameCallNumber and the item methods require
            // before they do anything.
            this.Status = AppStatus.Game;
            // Resets the turn counter. The next RunDefenceItemUseWait writes Turn = 0 over the 1
            // set above and raises intTurn to 1, and the following RunOpponentCallNumber writes
            // Turn = 1 and raises it to 2.
            intTurn = 0;
            if (this.StartGameNotify != null)
            {
                this.StartGameNotify();
            }
        }

        /// <summary>
        /// 対戦部屋選択をキャンセルする
        /// </summary>
        public bool CancelSelectRoom(BattleInfo info)
        {
            // Cancelling is accepted only while the worker from SelectRoom has Status at
            // SelectRoom.
            if (this.Status != AppStatus.SelectRoom)
                return false;

            Thread trd = new Thread(new ThreadStart(this.RunCancelSelectRoom));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 対戦部屋選択をキャンセルする
        /// </summary>
        private void RunCancelSelectRoom()
        {
            // The cancel result is delayed by 3000 ms before Status is reset.
            Thread.Sleep(3000);

            // Moving back to Normal ends the room-selection state.
            this.Status = AppStatus.Normal;

            if (this.CancelSelectRoomNotify != null)
            {
                this.CancelSelectRoomNotify();
            }
        }

        /// <summary>
        /// プラクティスバトル用 CPU戦を開始する
        /// </summary>
        /// <returns>true:成功 / false:失敗</returns>
        public bool CpuGameRequest()
        {
            // Returns true without starting any CPU game or changing Status.
            return true;
        }

        /// <summary>
        /// オフライン時のプラクティスバトルのための戦績情報を同期する
        /// </summary>
        /// <param name="battleInfo">戦績情報</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool GameSyncPracticeData(String battleInfo)
        {
            // Returns true; the battleInfo string is not used.
            return true;
        }

        /// <summary>
        /// Numer0n のプレイサイクルを終了する
        /// </summary>
        /// <param name="username">プレイヤーのユーザネーム</param>
        /// <param name="iconid">プレイヤーのアイコンID</param>
        /// <param name="isSkipped">スキップしたかどうか</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool AppPlayCycleComplete(string username, string iconid, bool isSkipped)
        {
            // Returns true; none of the arguments are used and PlayCycleCompleteResult is not
            // fired.
            return true;
        }

        /// <summary>
        /// クエストモードの進行状況同期要求をサーバへ送信する
        /// </summary>
        /// <returns>true:成功 / false:失敗</returns>
        public bool GameSetQuestMode()
        {
            // Returns true without sending or storing anything.
            return true;
        }

        /// <summary>
        /// 数字を決定する
        /// </summary>
        /// <param name="strNumber">数字</param>
        public bool GameSetNumber(string strNumber, params string[] strHaveItems)
        {
            // Rejected unless a game is in progress.
            if (this.Status != AppStatus.Game)
                return false;

            // The player's number is stored before the thread starts, so it is visible in GameInfo
            // immediately. The strHaveItems values are not used.
            this.GameInfo.PlayerNumber = strNumber;

            // Starts the chain RunDefenceItemUseWait then RunOffence, which produces the
            // opponent's number and then hands the first offence to the player.
            Thread trd = new Thread(new ThreadStart(this.RunDefenceItemUseWait));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 防御アイテムの使用フェイズになるのを待つ処理
        /// </summary>
        private void RunDefenceItemUseWait()
        {
            // Waits 3000 ms before the opponent's number is chosen.
            Thread.Sleep(3000);
            Random r = new Random();
            string num = string.Empty;
            // Draws digits 0 to 9 and appends only ones not yet present until three are collected,
            // so the result has three distinct digits and may start with 0. For example, draws 4,
            // 4, 7, 1 give "471".
            do
            {
                string digit = r.Next(10).ToString();
                if (num.IndexOf(digit) == -1)
                    num += digit;
            } while (num.Length < 3);
            // The opponent's secret number is overwritten every time this method runs.
            this.GameInfo.OpponentNumber = num;
            // The current counter becomes Turn and is then advanced for the next phase.
            this.GameInfo.Turn = intTurn;
            intTurn++;

            if (this.AppChangeGameStatusNotify != null)
            {
                // The handler receives the DefenceItemUseWait state, the generated opponent number
                // and a fixed "*****" string.
                this.AppChangeGameStatusNotify(GameStatus.DefenceItemUseWait, num, "*****");
            }

            // The offence phase follows on a separate thread.
            Thread trd2 = new Thread(new ThreadStart(this.RunOffence));
            trd2.Start();
        }

        /// <summary>
        /// 攻撃フェイズになるのを待つ処理
        /// </summary>
        private void RunOffence()
        {
            // After 8000 ms the player's offence phase begins. The handler is invoked directly
            // here, so it has to be assigned before a game starts.
            Thread.Sleep(8000);

            this.AppChangeGameStatusNotify(GameStatus.Offence, null, null);
        }

        /// <summary>
        /// 数字を宣言する
        /// </summary>
        /// <param name="strNumber">数字</param>
        public bool GameCallNumber(string strNumber)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The call is recorded with true as its second argument, the same value
            // GameDoubleCallNumber1Sel uses.
            this.GameInfo.PlayerCallNumber(strNumber, true);

            // The opponent's defence phase is simulated next.
            Thread trd = new Thread(new ThreadStart(this.RunDefenceItemUse));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 防御アイテムの使用フェイズになるのを待つ処理
        /// </summary>
        private void RunDefenceItemUse()
        {
            // Waits 2000 ms before the defence-phase notification.
            Thread.Sleep(2000);

            // strChange stays "0" when an opponent number already exists and becomes "1" only when
            // this method has to create one.
            string strChange = "0";
            // OpponentNumber is normally set by RunDefenceItemUseWait. This branch fills it when
            // the player calls before that thread has finished or when it is empty.
            if (string.IsNullOrEmpty(this.GameInfo.OpponentNumber))
            {
                Random r = new Random();
                string num = string.Empty;
                do
                {
                    string digit = r.Next(10).ToString();
                    if (num.IndexOf(digit) == -1)
                        num += digit;
                } while (num.Length < 3);
                this.GameInfo.OpponentNumber = num;
                strChange = "1";
            }

            if (this.AppChangeGameStatusNotify != null)
            {
                // Sends the DefenceItemUse state with the opponent number and the strChange flag.
                // From here the player's defence choice leads to RunOpponentCallNumber.
                this.AppChangeGameStatusNotify(GameStatus.DefenceItemUse, this.GameInfo.OpponentNumber, strChange);
            }
        }

        /// <summary>
        /// 数字を当てたことを宣言する
        /// </summary>
        public bool GameWin()
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The winning call is recorded with the opponent's actual number, so the call history
            // ends on the correct guess whatever the player entered.
            this.GameInfo.PlayerCallNumber(this.GameInfo.OpponentNumber, true);

            Thread trd = new Thread(new ThreadStart(this.RunGameWin));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 数字を当てたことを宣言する
        /// </summary>
        private void RunGameWin()
        {
            // Waits 1000 ms before the result is published.
            Thread.Sleep(1000);

            #region loginBonusInfo
            // The result carries GetExp 15 and GetChip 30. No PlayerInfo counter is changed on
            // this path.
            BonusTitleInfo info = new BonusTitleInfo();
            info.GameResultInfo = new GameResultInfo();
            info.GameResultInfo.GetExp = 15;
            info.GameResultInfo.GetChip = 30;
            this.GameInfo.ResultInfo = info;
            #endregion loginBonusInfo
            // Result is the status GameContinue requires.
            this.Status = AppStatus.Result;
            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.Win, null, null);
            }
        }

        /// <summary>
        /// ハイアンドロー補充アイテムを使用する
        /// </summary>
        public bool GameUseHighAndLow()
        {
            if (this.Status != AppStatus.Game)
                return false;

            // Applied only to the local GameInfo, with no thread and no notification.
            this.GameInfo.PlayerHighAndLow();

            return true;
        }

        /// <summary>
        /// ダブル補充アイテムを使用する
        /// </summary>
        public bool GameUseDouble()
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The player's Double is recorded at once; the opponent's matching reveal follows
            // after a delay.
            this.GameInfo.PlayerDouble();

            Thread trd = new Thread(new ThreadStart(this.RunGameUseDouble));
            trd.Start();

            return true;
        }

        /// <summary>
        /// ダブル補充アイテムを使用する
        /// </summary>
        private void RunGameUseDouble()
        {
            // Waits 10000 ms before the reveal.
            Thread.Sleep(10000);

            // A fixed digit code is used as the opponent's revealed position and is sent in the
            // notification below. The handler is invoked without a null check.
            this.GameInfo.PlayerDoubleForOpponent("00001");

            this.AppChangeGameStatusNotify(GameStatus.DoubleOpen, "00001", null);
        }

        /// <summary>
        /// ダブル補充アイテムを使用して数字を宣言する（1つ目）
        /// </summary>
        /// <param name="strNumber">数字</param>
        public bool GameDoubleCallNumber1Sel(string strNumber)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The first Double selection passes true as the second argument.
            this.GameInfo.PlayerCallNumber(strNumber, true);

            return true;
        }

        /// <summary>
        /// ダブル補充アイテムを使用して数字を宣言する（2つ目）
        /// </summary>
        /// <param name="strNumber">数字</param>
        public bool GameDoubleCallNumber2Sel(string strNumber)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The second Double selection passes false, which is the only difference from the
            // first selection.
            this.GameInfo.PlayerCallNumber(strNumber, false);

            return true;
        }

        /// <summary>
        /// ターゲット補充アイテムを使用する(Start)
        /// </summary>
        /// <returns>true:成功 / false:失敗</returns>
        public bool GameStartTarget()
        {
            // Returns true and changes no state.
            return true;
        }

        /// <summary>
        /// ターゲット補充アイテムを使用する
        /// </summary>
        /// <param name="strValue">プレイヤーが有効にしたい数字</param>
        public bool GameUseTarget(string strValue)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The chosen value goes straight to GameInfo; nothing is sent to the opponent side.
            this.GameInfo.PlayerTarget(strValue);

            return true;
        }

        /// <summary>
        /// タイム補充アイテムを使用する
        /// </summary>
        public bool GameUseTime()
        {
            if (this.Status != AppStatus.Game)
                return false;

            // Recorded locally only, with no thread and no notification.
            this.GameInfo.PlayerTime();

            return true;
        }

        /// <summary>
        /// シャッフル補充アイテム使用(Start)
        /// </summary>
        /// <returns>true:成功 / false:失敗</returns>
        public bool GameUseShuffle()
        {
            // Returns true and changes no state.
            return true;
        }

        /// <summary>
        /// シャッフル補充アイテムを使用する
        /// </summary>
        /// <param name="strNewNumber">シャッフル後の自分の数字</param>
        public bool GameSetShuffleNumber(string strNewNumber)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // The old number is kept so that PlayerShuffle receives both the previous and the new
            // value.
            string oldNewNumber = this.GameInfo.PlayerNumber;
            // Surrounding whitespace is trimmed before storing, and a null argument throws at
            // Trim.
            this.GameInfo.PlayerNumber = strNewNumber.Trim();

            this.GameInfo.PlayerShuffle(oldNewNumber, this.GameInfo.PlayerNumber);

            // After a shuffle the opponent's turn is simulated, just as when no defence item is
            // used.
            Thread trd = new Thread(new ThreadStart(this.RunOpponentCallNumber));
            trd.Start();

            return true;
        }

        /// <summary>
        /// チェンジ補充アイテム使用(Start)
        /// </summary>
        /// <returns>true:成功 / false:失敗</returns>
        public bool GameUseChange()
        {
            // Returns true and changes no state.
            return true;
        }

        /// <summary>
        /// チェンジ補充アイテムを使用する
        /// </summary>
        /// <param name="strChangeDigit">入れ替える箇所</param>
        /// <param name="strNewValue">変更したい値</param>
        public bool GameSetChangeNumber(string strChangeDigit, string strNewValue)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // A null new value becomes empty, so the Replace below deletes the chosen digit, for
            // example "123" with "2" removed becomes "13".
            if (string.IsNullOrEmpty(strNewValue))
                strNewValue = string.Empty;

            string value = string.Empty;
            string newNumber = this.GameInfo.PlayerNumber;
            // The code "00000" means no change: value stays empty, the number is kept, and
            // PlayerChange is still called with an empty value.
            if (!string.Equals(strChangeDigit, "00000"))
            {
                // チェンジ成功
                value = Numer0nCommon.GetDigitValue(strChangeDigit, this.GameInfo.PlayerNumber);
                // Replace swaps every occurrence of the looked-up value, for example "123" with
                // value "2" and new value "7" gives "173".
                newNumber = GameInfo.PlayerNumber.Replace(value, strNewValue);
            }

            this.GameInfo.PlayerNumber = newNumber;

            this.GameInfo.PlayerChange(strChangeDigit, value, strNewValue);

            // The opponent's turn follows the change.
            Thread trd = new Thread(new ThreadStart(this.RunOpponentCallNumber));
            trd.Start();

            return true;
        }

        /// <summary>
        /// スラッシュ補充アイテム使用(Start)
        /// </summary>
        /// <returns>true:成功 / false:失敗</returns>
        public bool GameUseSlash()
        {
            // Returns true and changes no state.
            return true;
        }

        /// <summary>
        /// 防御アイテムを利用しない
        /// </summary>
        public bool GameNotUseDefenceItem()
        {
            if (this.Status != AppStatus.Game)
                return false;

            // Skipping the defence item goes straight to the opponent's call.
            Thread trd = new Thread(new ThreadStart(this.RunOpponentCallNumber));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 数字を宣言する
        /// </summary>
        private void RunOpponentCallNumber()
        {
            // Waits 5000 ms before the opponent's guess.
            Thread.Sleep(5000);

            // The opponent's guess is three distinct random digits, built as in
            // RunDefenceItemUseWait and independent of the player's number.
            Random r = new Random();
            string num = string.Empty;
            do
            {
                string digit = r.Next(10).ToString();
                if (num.IndexOf(digit) == -1)
                    num += digit;
            } while (num.Length < 3);
            // Turn takes the current counter, which is then advanced, continuing the sequence
            // started in RunDefenceItemUseWait.
            this.GameInfo.Turn = intTurn;
            intTurn++;
            // The guess is recorded with true as the second argument.
            this.GameInfo.OpponentCallNumber(num, true);

            if (this.AppChangeGameStatusNotify != null)
            {
                // Reports DefenceItemUseWait with the opponent's own number and its new guess.
                // RunOffence then returns the offence to the player after 8000 ms, closing the
                // turn loop.
                this.AppChangeGameStatusNotify(GameStatus.DefenceItemUseWait, this.GameInfo.OpponentNumber, num);
            }

            Thread trd = new Thread(new ThreadStart(this.RunOffence));
            trd.Start();
        }

        /// <summary>
        /// 自分の数字がダブル補充アイテムで公開される数字であることを宣言する
        /// </summary>
        /// <param name="strOpenDigit">公開される桁</param>
        public bool GameDoubleOpenDigit(string strOpenDigit)
        {
            if (this.Status != AppStatus.Game)
                return false;

            // Recorded locally only; no thread is started.
            this.GameInfo.OpponentDoubleForPlayer(strOpenDigit);

            return true;
        }

        /// <summary>
        /// ギブアップする
        /// </summary>
        public bool GameGiveUp()
        {
            // Unlike the other game calls, this method has no Status check before the worker is
            // started.
            Thread trd = new Thread(new ThreadStart(this.RunGameGiveUp));
            trd.Start();

            return true;
        }

        /// <summary>
        /// ギブアップの処理を実行する
        /// </summary>
        private void RunGameGiveUp()
        {
            // Waits 1000 ms before the result is written.
            Thread.Sleep(1000);

            // The result starts from MockInfo.LoginBonusTitleInfo, and its GameResultInfo is
            // replaced with a new record carrying GetExp 10 and LostChip 10.
            this.GameInfo.ResultInfo = Numer0nSystem.MockInfo.LoginBonusTitleInfo;
            this.GameInfo.ResultInfo.GameResultInfo = new GameResultInfo();
            this.GameInfo.ResultInfo.GameResultInfo.GetExp = 10;
            this.GameInfo.ResultInfo.GameResultInfo.LostChip = 10;
            // The player record is updated directly: Chip falls by 10, for example 50 to 40, the
            // confront and lost counters rise by one, and Exp rises by 5, while the reported
            // GetExp is 10.
            this.PlayerInfo.Chip -= 10;
            this.PlayerInfo.ConfrontCount++;
            this.PlayerInfo.LostCount++;
            this.PlayerInfo.Exp += 5;
            // Result is the status GameContinue requires.
            this.Status = AppStatus.Result;

            if (this.AppChangeGameStatusNotify != null)
            {
                this.AppChangeGameStatusNotify(GameStatus.PlayerGiveUp, null, null);
            }
        }

        /// <summary>
        /// ゲームを継続する
        /// </summary>
        /// <param name="bolContinue">true:継続 / false:終了</param>
        public bool GameContinue(bool bolContinue)
        {
            // Continuing is accepted only after a win or give-up has set Status to Result.
            if (this.Status != AppStatus.Result)
                return false;

            // The choice is stored for RunGameContinue to read on the worker thread.
            this.bolContinue = bolContinue;

            // Declining returns true at once, with no thread and no notification, and Status stays
            // at Result.
            if (!bolContinue)
                return true;

            Thread trd = new Thread(new ThreadStart(this.RunGameContinue));
            trd.Start();

            return true;
        }

        /// <summary>
        /// ゲームを継続する
        /// </summary>
        private void RunGameContinue()
        {
            // Waits 5000 ms before the continue result.
            Thread.Sleep(5000);

            if (this.AppChangeGameStatusNotify != null)
            {
                // Continue reports "01" only when MockInfo.ContinueResult and the stored choice
                // are both true; Status is left unchanged on that branch.
                if (Numer0nSystem.MockInfo.ContinueResult && this.bolContinue)
                {
                    this.AppChangeGameStatusNotify(GameStatus.Continue, "01", null);
                }
                else
                {
                    // Otherwise Status returns to Normal and "00" is reported. Both branches sit
                    // inside the null check, so with no handler Status stays at Result.
                    this.Status = AppStatus.Normal;
                    this.AppChangeGameStatusNotify(GameStatus.Continue, "00", null);
                }
            }
        }

        /// <summary>
        /// アプリケーションから切断する
        /// </summary>
        public void Disconnect()
        {
            // Clears server, game, player, login bonus and ranking data. Because the playerInfo
            // field itself is nulled, PlayerInfo falls back to the guest record. Friend lists,
            // battle requests and stamps are left as they are, and threads already running are not
            // stopped.
            this.ServerInfo = null;
            this.GameInfo = null;
            this.playerInfo = null;
            this.LoginBonusTitleInfo = null;
            this.RankingInfo = null;
            this.Status = AppStatus.Disconnect;
        }

        /// <summary>
        /// フレンドを登録する
        /// </summary>
        /// <param name="strUserID">ユーザID</param>
        public bool RegistFriend(string strUserID)
        {
            // Returns true without storing the friend.
            return true;
        }

        /// <summary>
        /// フレンドを削除する
        /// </summary>
        /// <param name="strUserID">ユーザID</param>
        public bool DeleteFriend(string strUserID)
        {
            // Returns true without removing anything.
            return true;
        }

        /// <summary>
        /// 登録フレンド情報を取得する
        /// </summary>
        public bool GetRegistFriendsInfo()
        {
            // Old entries are disposed and the property is set to null, so it reads null until the
            // worker has built the new list.
            if (RegistFriendsInfo != null)
            {
                for (int i = 0; i < RegistFriendsInfo.Length; i++)
                {
                    RegistFriendsInfo[i].Dispose();
                }
                RegistFriendsInfo = null;
            }

            // Returns true immediately; the list appears in RegistFriendsInfo after the worker's
            // delay.
            Thread trd = new Thread(new ThreadStart(this.RunGetRegistFriendsInfo));
            trd.Start();

            return true;
        }

        /// <summary>
        /// 登録フレンド情報を取得する
        /// </summary>
        private void RunGetRegistFriendsInfo()
        {
            // Waits 1000 ms before the list is built.
            Thread.Sleep(1000);

            // Builds twelve fixed entries: three individual ones followed by nine identical ones
            // from the loop.
            List<FriendInfo> friends = new List<FriendInfo>();
            friends.Add(FriendInfo.Create("0000000001", "00000000000000000000", "Test1", "001", "0", "001", "192.168.3.50", "50005"));
            friends.Add(FriendInfo.Create("0000000001", "100000000000001     ", "Sakura", "000", "1", "001", "192.168.3.50", "50005"));
            friends.Add(FriendInfo.Create("0000000001", "100000000000002     ", "Minato", "000", "2", "001", "192.168.3.50", "50005"));
            for (int i = 0; i < 9; i++)
            {
                friends.Add(FriendInfo.Create("0000000001", "00000000000000000000", "WWWWWWWWWW", "021", "2", "001", "192.168.3.50", "50005"));
            }
            // Nothing is invoked when the array is ready, so callers detect completion only when
            // RegistFriendsInfo becomes non-null.
            this.RegistFriendsInfo = friends.ToArray();
        }

        /// <summary>
        /// Facebookフレンド情報を取得する
        /// </summary>
        public bool GetFacebookFriendsInfo()
        {
            // The property reads null until the worker assigns the new array.
            this.FacebookFriendsInfo = null;

            Thread trd = new Thread(new ThreadStart(this.RunGetFacebookFriendsInfo));
            trd.Start();

            return true;
        }

        /// <summary>
        /// Facebookフレンド情報とフレンド対戦要求を取得する
        /// </summary>
        private void RunGetFacebookFriendsInfo()
        {
            // Waits 1000 ms before both lists are set.
            Thread.Sleep(1000);

            List<FriendInfo> friends = new List<FriendInfo>();
            // The friend list is set to an empty array, not null, so a non-null value still
            // signals that the fetch finished.
            this.FacebookFriendsInfo = friends.ToArray();

            // Ten fixed battle requests are built: five individual ones and five identical ones
            // from the loop. SelectRoom and DenialFriendBattle later dispose this same list.
            List<BattleRequestInfo> requests = new List<BattleRequestInfo>();
            requests.Add(BattleRequestInfo.Create("0000000001", "00000000000000000000", "Test1", "001", "IG01", "000000030", "0"));
            requests.Add(BattleRequestInfo.Create("0000000001", "100000000000001     ", "Sakura", "000", "IG01", "000000030", "1"));
            requests.Add(BattleRequestInfo.Create("0000000001", "100000000000002     ", "Minato", "000", "IG01", "000000030", "0"));
            requests.Add(BattleRequestInfo.Create("0000000001", "00000000000000000000", "WWWWWWWWWW", "021", "IC01", "000088888", "0"));
            requests.Add(BattleRequestInfo.Create("0000000001", "00000000000000000000", "WWWWWWWWWW", "021", "IT01", "000000100", "0"));
            for (int i = 0; i < 5; i++)
            {
                requests.Add(BattleRequestInfo.Create("0000000001", "00000000000000000000", "WWWWWWWWWW", "021", "IC01", "000000100", "0"));
            }
            // Replaces the list without disposing any previous entries.
            this.BattleRequestInfoList = requests.ToArray();
        }

        /// <summary>
        /// フレンド対戦を拒否する
        /// </summary>
        public bool DenialFriendBattle()
        {
            // Denying disposes and drops every pending request; no thread runs and
            // DenialFriendBattleNotify is not fired.
            if (BattleRequestInfoList != null)
            {
                for (int i = 0; i < BattleRequestInfoList.Length; i++)
                {
                    BattleRequestInfoList[i].Dispose();
                }
                BattleRequestInfoList = null;
            }

            return true;
        }

        #region スタンプ
        /// <summary>
        /// ゲーム中にスタンプを使用する
        /// </summary>
        /// <param name="stampIndex">スタンプのインデックス</param>
        /// <returns>処理が可能かの状態</returns>
        public bool GameUseStamp(int stampIndex)
        {
            // Returns true and sends nothing; stampIndex is not used.
            return true;
        }

        /// <summary>
        /// スタンプを購入する
        /// </summary>
        /// <param name="pkgID">スタンプパッケージID</param>
        /// <param name="intendedUserID">贈りたい人のユーザID</param>
        /// <returns>処理が可能かの状態</returns>
        public bool AppBuyStamp(int pkgID, string intendedUserID)
        {
            // Returns true without a purchase, and BuyStampResult is not fired.
            return true;
        }

        /// <summary>
        /// スタンプライブラリ情報を取得する
        /// </summary>
        /// <param name="strJSON">スタンプライブラリ情報を格納したファイル</param>
        public StampInfo[] GetStampLibraryInfo(string strJSON)
        {
            // Returns null whatever JSON is passed, and the StampInfo property is not changed.
            return null;
        }
        #endregion
        #region オフラインヌメロンモード
        /// <summary>
        /// Does nothing; no retry is started.
        /// </summary>
        public void StartConnectionRetryProcess()
        {
            return;
        }

        /// <summary>
        /// オフラインNumer0n確認
        /// </summary>
        /// <param name="level">難易度</param>
        public void SetOfflineNumer0nMode(int level)
        {
            // Does nothing: level is ignored and neither numer0nModeOffline nor cpuDifficultyLevel
            // is changed.
            return;
        }
        /// <summary>
        /// ゲームのメッセージオフライン用作成
        /// </summary>
        public void CreateOfflineMessage(byte[] bytes, int offset, int size, bool rc)
        {
        }

        /// <summary>
        /// オフライン時のGameInfoを更新する.
        /// </summary>
        public void UpdateGameStatus(byte[] bytes, int offset, int size)
        {
        }

        /// <summary>
        /// 実践バトルから抜けた場合の終了処理を行う
        /// </summary>
        public void CleanUpPractice()
        {
        }

        #endregion オフラインヌメロンモード
    }
}
