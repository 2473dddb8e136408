namespace Numer0n.Core.Common
{
    //--------------------------------------------
    // 定数定義
    //--------------------------------------------
    /// <summary>
    /// Numer0nCoreGameLibで使用する定数定義
    /// </summary>
    public static class Numer0nConst
    {
        #region 定数

        //-- アイテム関連
        /// <summary>アイテム購入の最大回数</summary>
        public const int BuyItemMaxNum = 48;
        /// <summary>攻守所持アイテム数</summary>
        public const int BattleItemNum = 3;

        //-- ID登録関連
        /// <summary>最大登録フレンド数</summary>
        public const int MaxRegistFriendNum = 30;

        //-- ID登録関連
        /// <summary>最大Facebookフレンド数</summary>
        public const int MaxFacebookFriendNum = 30;

        /// <summary>iOSプラットフォーム</summary>
        public const string Plaftform_IOS = "ios";

        /// <summary>Androidプラットフォーム</summary>
        public const string Plaftform_ANDROID = "android";

        /// <summary>Amazonプラットフォーム</summary>
        public const string Plaftform_AMAZON = "amazon";
		
		//-- チュートリアル
		/// <summary>チュートリアル最高レベル</summary>
		public const int	MaxTutorialLevel = 6;
		
		//-- クエスト
		/// <summary>クエスト クリア報酬(チップ)</summary>
		public const int	QuestPrize_Chip = 10;
		/// <summary>クエスト クリア報酬(チケット)</summary>
		public const int	QuestPrize_Ticket = 1;
		/// <summary>クエスト グレー画面の透明度</summary>
		public const float	QuestGreyBackAlpha = 0.7f;
        /// <summary>クエスト 最大レベル</summary>
        public const int    MaxQuestLevel = 20;
        #region オフライン機能
        /// <summary>オフライン同期最大待ち時間(秒)</summary>
        public  const int   OfflineSynTimeOut = 50;
        #endregion
        #endregion
    }
    //--------------------------------------------
    // 定数定義
    //--------------------------------------------
    /// <summary>
    /// 管理用テーブル定数定義
    /// </summary>
    public static class MsSettingConst
    {
        #region 定数

        //チケット上限
        public const string TicketUpperLimit = "00001";

        //チップ上限
        public const string ChipUpperLimit = "00002";

        //ゴールド上限
        public const string GoldUpperLimit = "00003";

        //ハイアンドロー制限
        public const string HighLowLimit = "00110";

        //ダブル制限
        public const string DoubleLimit = "00120";

        //ヒット＆ターゲット制限
        public const string TargetLimit = "00130";

        //ジャストタイム制限
        public const string TimeLimit = "00140";

        //シャッフル制限
        public const string ShuffleLimit = "00150";

        //チェンジ制限
        public const string ChangeLimit = "00160";

        //スラッシュ制限
        public const string SlashLimit = "00170";

        /// <summary>数字指定する時間</summary>
        public const string SetNumberTime = "10001";

        /// <summary>防御アイテム使用時間</summary>
        public const string DefenceItemUseTime = "10002";

        /// <summary>攻撃時間</summary>
        public const string OffenceTime = "10003";

        /// <summary>食う噛む演出時間</summary>
        public const string ShowEatBiteTime = "10004";

        /// <summary>ターン通知時間 (ユーザの攻撃時間と共用)</summary>
        public const string TurnNotifyTime = "10005";

        /// <summary>防御するアイテムを考える時間</summary>
        public const string ItemThinkTime = "10006";

        /// <summary>&lt;続ける&gt;を選択したときの待ち時間</summary>
        public const string ContinueWaitTime = "10007";

        #endregion
    }
}
