/*
 * Holds string and integer constants for the game's network messages and practice battles.
 * MsgClass gives a message's two-letter class (request, confirm, indicate, response, notify,
 * stamp). MsgKind gives its four-digit kind code, grouped by leading digits: 01xx login, 10xx
 * in-game and account actions, 11xx friend IDs, 15xx offline suspend and resume, 16xx and 17xx CPU
 * battles, 18xx practice sync, 19xx quest, 20xx play-cycle completion. Codes are strings, so
 * leading zeros count: "0101" is not "101". PracticeBattleInfo mixes integer phase values with the
 * string results "1" and "2", so each must be compared with its own type.
 */
namespace Numer0n.Core.Common
{
    //--------------------------------------------
    // 定数定義
    //--------------------------------------------
    /// <summary>
    /// Numer0nメッセージ種別定数
    /// </summary>
    public static class MsgClass
    {
        #region Constant
        /// <summary>リクエスト電文</summary>
        public const string REQUEST = "RQ";

        /// <summary>確定送信電文</summary>
        public const string CONFIRM = "CF";

        /// <summary>通知要求</summary>
        public const string INDICATE = "IN";

        /// <summary>確定返信電文</summary>
        public const string RESPONCE = "RE";

        /// <summary>通知</summary>
        public const string NOTIFY = "NT";

        /// <summary>タイムスタンプ通知</summary>
        public const string STAMP = "CT";
        #endregion
    }

    /// <summary>
    /// Numer0nメッセージコード定数
    /// </summary>
    public static class MsgKind
    {
        #region Constant
        /// <summary>ログイン要求</summary>
        public const string NUMER0N_LOGIN = "0101";

        /// <summary>Numer0nユーザー作成要求</summary>
        public const string NUMER0N_USER_CREATE = "0102";

        /// <summary>Facebookログイン要求</summary>
        public const string FACEBOOK_LOGIN = "0103";

        /// <summary>アプリケーザー接続要求</summary>
        public const string APP_CONNECT = "1001";

        /// <summary>アプリケーザー切断要求</summary>
        public const string APP_DISCONNECT = "1002";

        /// <summary>ルーム選択要求</summary>
        public const string APP_SELECT_ROOM = "1021";

        /// <summary>ゲーム開始要求</summary>
        public const string APP_START_GAME = "1022";

        /// <summary>数字指定要求</summary>
        public const string APP_SET_NUMBER = "1023";

        /// <summary>ルーム選択キャンセル要求</summary>
        public const string APP_CANCEL_SELECT_ROOM = "1024";

        /// <summary>切断前の数字指定要求</summary>
        public const string APP_SET_NUMBER_BEFORE_DISCONNECT = "1025";

        /// <summary>アイテム選択要求（使用しない）</summary>
        public const string APP_SELECT_ITEM = "1026";

        /// <summary>防御アイテム使用待機要求</summary>
        public const string APP_DEFENCE_ITEM_USE_WAIT = "1031";

        /// <summary>攻撃開始要求</summary>
        public const string APP_START_OFFENCE = "1032";

        /// <summary>防御アイテム使用要求</summary>
        public const string APP_DEFENCE_ITEM_USE = "1033";

        /// <summary>防御アイテム使用要求2（シャッフルで使用）</summary>
        public const string APP_DEFENCE_ITEM_USE2 = "1034";

        /// <summary>シャッフル選択要求</summary>
        public const string APP_SHUFFLE_SEL = "1035";

        /// <summary>チェンジ選択要求</summary>
        public const string APP_CHANGE_SEL = "1036";

        /// <summary>ハイ＆ロー選択要求</summary>
        public const string APP_HIGH_AND_LOW_SEL = "1037";

        /// <summary>ハイ＆ロー宣言使用要求</summary>
        public const string APP_HIGH_AND_LOW_USE = "1038";

        /// <summary>ダブル選択要求</summary>
        public const string APP_DOUBLE_SEL = "1039";

        /// <summary>ダブル宣言使用要求</summary>
        public const string APP_DOUBLE_USE = "1040";

        /// <summary>ダブルコール要求</summary>
        public const string APP_DOUBLE_OPEN = "1041";

        /// <summary>ダブルコール2要求</summary>
        public const string APP_DOUBLE_OPEN2 = "1042";

        /// <summary>ダブルコール回数1選択要求</summary>
        public const string APP_DOUBLE_CALL1_SEL = "1043";

        /// <summary>ダブルコール回数1宣言使用要求</summary>
        public const string APP_DOUBLE_CALL1_USE = "1044";

        /// <summary>ダブルコール回数2選択要求</summary>
        public const string APP_DOUBLE_CALL2_SEL = "1045";

        /// <summary>ダブルコール回数2宣言使用要求</summary>
        public const string APP_DOUBLE_CALL2_USE = "1046";

        /// <summary>ヒット＆ターゲット選択要求</summary>
        public const string APP_TARGET_SEL = "1047";

        /// <summary>ヒット＆ターゲット宣言使用要求</summary>
        public const string APP_TARGET_USE = "1048";

        /// <summary>ジャストタイム選択要求</summary>
        public const string APP_TIME_SEL = "1049";

        /// <summary>ジャストタイム宣言使用要求</summary>
        public const string APP_TIME_USE = "1050";

        /// <summary>コール選択要求(使用しない)</summary>
        public const string APP_CALL_SEL = "1051";

        /// <summary>☆はスタートを含まない使用アイテム選択要求</summary>
        public const string APP_TARGET_START_SEL = "1053";

        /// <summary>☆はスタートを含まない使用アイテム宣言使用要求</summary>
        public const string APP_TARGET_START_USE = "1054";

        /// <summary>CPU勝敗切り替え要求</summary>
        public const string APP_CHANGE_CPU = "1061";

        /// <summary>CPU対戦要求</summary>
        public const string APP_CPU_GAME = "1062";

        /// <summary>使用アイテム選択要求(1Step目)</summary>
        public const string APP_1STEP_ITEM_SEL = "1065";
        
        /// <summary>使用アイテム使用要求(1Step目)</summary>
        public const string APP_1STEP_ITEM_USE = "1066";
        
        /// <summary>対戦終了通知</summary>
        public const string APP_WIN = "1071";
        
        /// <summary>対戦終了要求(LOSE)</summary>
        public const string APP_LOST = "1072";

        /// <summary>対戦終了要求(あきらめる)</summary>
        public const string APP_GIVE_UP = "1073";

        /// <summary>対戦終了要求(みる)</summary>
        public const string APP_GIVE_UP2 = "1074";

        /// <summary>もう一回</summary>
        public const string APP_CONTINUE = "1075";

        /// <summary>アイコン変更</summary>
        public const string APP_CHANGE_ICON = "1081";

        /// <summary>ユーザーネーム変更</summary>
        public const string APP_CHANGE_USER_NAME = "1082";

        /// <summary>ランキング取得</summary>
        public const string APP_GET_RANKING = "1083";

        /// <summary>アイテムバイ</summary>
        public const string APP_BUY_ITEM = "1084";

        /// <summary>アイテムバイ2</summary>
        public const string APP_BUY_ITEM2 = "1085";
        
        /// <summary>ゴールド保管場ランキング取得</summary>
        public const string APP_GET_GOLD_ROOM_RANKING = "1086";

        /// <summary>アプリケーション例外発生</summary>
        public const string APP_EXCEPTION = "1099";

        /// <summary>ID検索要求</summary>
        public const string APP_ID_REGIST = "1101";

        /// <summary>ID削除要求</summary>
        public const string APP_ID_DELETE = "1102";

        /// <summary>フレンドリスト要求</summary>
        public const string APP_REGIST_ID_LIST = "1103";
        
        /// <summary>Facebookフレンドステータス取得</summary>
        public const string APP_GET_FACEBOOK_STATUS= "1104";

        /// <summary>対戦要求</summary>
        public const string APP_ID_BATTLE = "1105";
        
        /// <summary>対戦キャンセル要求</summary>
        public const string APP_ID_BATTLE_CANCEL = "1106";
        
        /// <summary>対戦辞退要求</summary>
        public const string APP_ID_BATTLE_DENIAL = "1107";
        
        /// <summary>
        /// This is the only kind in the 12xx range and the only MsgKind constant here without a
        /// summary. It sits between the ID-battle codes 1105 to 1107 and the 1301 stamp code. Like
        /// every MsgKind value it is a four-digit string, so match it by string equality, not by
        /// numeric value.
        /// </summary>
        public const string APP_UNCONFIRMED_REWARD_RESULT = "1201";
        
        /// <summary>IDバトル終了通知</summary>
        public const string APP_ID_BATTLE_STAMP = "1301";

        /// <summary>マスコットスタンプ購入</summary>
        public const string APP_BUY_STAMP = "1401";

        /// <summary>オフライン対戦通信中断</summary>
        public const string APP_BATTLE_SUSPEND = "1561";

        /// <summary>オフライン対戦通信再開</summary>
        public const string APP_BATTLE_RESUME = "1562";

        /// <summary>オフライン対戦通信再接続タイムオーバー</summary>
        public const string APP_BATTLE_RECONNENT_TIMEOUT = "1563";

        /// <summary>対戦CPUの選択</summary>
        public const string APP_BATTLE_CPU_SELECT_CALL_LG = "1601";
        
        /// <summary>不運確定アイテムの使用</summary>
        public const string APP_BATTLE_CPU_ITEM_USE_LG = "1602";

        /// <summary>CPUが勝利したときの特別通知</summary>
        public const string APP_BATTLE_CPU_WIN_NT = "1701";

        /// <summary>特訓データ同期要求</summary>
        public const string APP_PRACTICE_DATA_SYNC_RQ = "1801";

        /// <summary>特訓データ同期確認</summary>
        public const string APP_PRACTICE_DATA_SYNC_CF = "1802";

        /// <summary>クエスト中を示す特別通知</summary>
        public const string APP_BATTLE_QUEST_MODE_NT = "1901";

        /// <summary>1サイクル遊び終了要求</summary>
        public const string APP_PLAY_CYCLE_COMPLETE_RQ = "2001";

        /// <summary>1サイクル遊び終了応答</summary>
        public const string APP_PLAY_CYCLE_COMPLETE_CF = "2002";

        #endregion
    }

    //--------------------------------------------
    // 特訓情報定数定義
    //--------------------------------------------
    /// <summary>
    /// 特訓情報定数定義
    /// </summary>
    public static class PracticeBattleInfo
    {
        #region 定数
        /// <summary>特訓開始</summary>
        public const int START = 1;

        /// <summary>特訓開始終了</summary>
        public const int START_END = 2;

        /// <summary>特訓終了</summary>
        public const int END = 3;

        /// <summary>特訓中間</summary>
        public const int INTERMEDIATE = 4;

        /// <summary>特訓結果勝ち</summary>
        public const string WIN = "1";

        /// <summary>特訓結果負け</summary>
        public const string LOSE = "2";

        /// <summary>練習テーブルで消費するチップ</summary>
        public const int PracticeBattleBetChip = 10;

        #endregion
    
    }
}
