/*
 * Defines the status, order, player, log and bookmark codes used across the app layer, several of
 * which give two or three names to one number. Aliased names compare equal, so either spelling
 * works in a comparison. A switch can hold only one case label per value, though, and
 * Enum.ToString on an aliased value may return any of its names, so such values should not be told
 * apart by their text.
 */
namespace Numer0n.Core.App
{
    /// <summary>
    /// アプリケーションの接続状態
    /// </summary>
    public enum AppStatus
    {
        /// <summary>未接続</summary>
        Disconnect = 0,

        /// <summary>接続済み（メニュー）</summary>
        Normal = 1,

        /// <summary>ルーム選択中（対戦相手待ち）</summary>
        SelectRoom = 2,
        /// <summary>
        /// ConnectedRoom and RoomSearch share 2 with SelectRoom, so a check against any of the
        /// three matches the same status.
        /// </summary>
        ConnectedRoom = 2,
        RoomSearch = 2,

        /// <summary>対戦中</summary>
        Game = 3,
        /// <summary>
        /// ConnectedGame is another name for Game (3).
        /// </summary>
        ConnectedGame = 3,

        /// <summary>対戦結果</summary>
        Result = 4,
    }

    /// <summary>
    /// 対戦中の状態変化（AppChangeGameStatusNotify で通知する）
    /// </summary>
    public enum GameStatus
    {
        /// <summary>攻撃</summary>
        Offence = 0,

        /// <summary>防御アイテム使用待ち</summary>
        DefenceItemUseWait = 1,

        /// <summary>防御アイテム使用</summary>
        DefenceItemUse = 2,

        /// <summary>勝利</summary>
        Win = 3,
        /// <summary>
        /// From here most statuses carry a second name with a Player or Opponent prefix, and each
        /// pair shares one number.
        /// </summary>
        PlayerWin = 3,

        /// <summary>敗北</summary>
        Lost = 4,
        PlayerLose = 4,

        /// <summary>ギブアップ</summary>
        PlayerGiveUp = 5,

        /// <summary>相手のギブアップ</summary>
        OpponentGiveUp = 6,

        /// <summary>再戦</summary>
        Continue = 7,

        /// <summary>相手のシャッフル</summary>
        Shuffle = 8,
        OpponentShuffle = 8,

        /// <summary>相手のシャッフル完了（新しい数字）</summary>
        ShuffleComplate = 9,
        OpponentShuffleNumber = 9,

        /// <summary>相手のチェンジ</summary>
        Change = 10,
        OpponentChange = 10,

        /// <summary>相手のチェンジ完了（桁、新しい値）</summary>
        ChangeComplate = 11,
        OpponentChangeSelect = 11,

        /// <summary>相手のハイ＆ロー</summary>
        HighAndLow = 12,
        OpponentHighLow = 12,

        /// <summary>相手のターゲット</summary>
        Target = 13,
        OpponentTarget = 13,

        /// <summary>相手のターゲット数字指定</summary>
        TargetComplate = 14,
        OpponentTargetSelect = 14,

        /// <summary>相手のタイム</summary>
        Time = 15,
        OpponentTime = 15,

        /// <summary>相手のダブル</summary>
        Double = 16,
        OpponentDouble = 16,

        /// <summary>ダブルで公開された桁</summary>
        DoubleOpen = 17,
        /// <summary>
        /// DoubleCard equals DoubleOpen (17), the digit revealed by Double.
        /// </summary>
        DoubleCard = 17,

        /// <summary>相手のダブル１回目のコール</summary>
        DoubleDefence1 = 18,
        OpponentDoubleCall1 = 18,

        /// <summary>相手のダブル２回目のコール</summary>
        DoubleDefence2 = 19,
        OpponentDoubleCall2 = 19,

        /// <summary>相手のスラッシュ</summary>
        Slash = 20,
        OpponentSlash = 20,

        /// <summary>CPU対戦への切替</summary>
        ChangeCPU = 21,
        /// <summary>
        /// CpuGame equals ChangeCPU (21), the switch to a CPU match.
        /// </summary>
        CpuGame = 21,
    }

    /// <summary>
    /// 対戦相手のブックマーク状態
    /// </summary>
    public enum OpponentBookmark
    {
        /// <summary>未登録</summary>
        NonBookmark = 0,
        /// <summary>
        /// None and NonBookmark are both 0, so a default-initialised OpponentBookmark reads as not
        /// bookmarked.
        /// </summary>
        None = 0,

        /// <summary>登録済み</summary>
        Bookmarked = 1,

        /// <summary>登録上限</summary>
        LimitOver = 2,
    }

    /// <summary>
    /// 先攻・後攻
    /// </summary>
    public enum GameOrder
    {
        /// <summary>未決定</summary>
        Pending = 0,

        /// <summary>先攻</summary>
        Before = 1,

        /// <summary>後攻（相手が先攻）</summary>
        After = 2,
        /// <summary>
        /// Second and Opponent are both 2, the same as After, while a default GameOrder is Pending
        /// (0).
        /// </summary>
        Second = 2,
        Opponent = 2,
    }

    /// <summary>
    /// プレイヤー種別
    /// </summary>
    public enum PlayerKind
    {
        /// <summary>ゲスト</summary>
        Guest = 0,
        /// <summary>
        /// The member on this line shares 0 with Guest, and the one three lines below shares 1 with
        /// Numer0n, so a default PlayerKind matches Guest.
        /// </summary>
        ログインユーザ = 0,

        /// <summary>Numer0nユーザー</summary>
        Numer0n = 1,
        本登録ユーザ = 1,

        /// <summary>Facebookユーザー</summary>
        Facebook = 2,

        /// <summary>プレイヤー</summary>
        Player = 3,
    }

    /// <summary>
    /// プレイヤー権限
    /// </summary>
    public enum PlayerAuth
    {
        /// <summary>一般</summary>
        General = 0,

        /// <summary>特別</summary>
        Special = 1,

        /// <summary>開発者</summary>
        Developer = 2,
    }

    /// <summary>
    /// クエストの保存に使ったログイン種別
    /// </summary>
    public enum QuestUserType
    {
        /// <summary>
        /// None is 0, so an unset QuestUserType is None rather than Unknown (1).
        /// </summary>
        None = 0,
        Unknown = 1,
        Android = 2,
        Facebook = 3,
    }

    /// <summary>
    /// 対戦ログの種別
    /// </summary>
    public enum Numer0nLogType
    {
        /// <summary>コール（EAT/BITE）</summary>
        Number = 0,
        /// <summary>
        /// EatAndBite and Number are both 0, the entry for a call result.
        /// </summary>
        EatAndBite = 0,

        /// <summary>
        /// Values here run 1 to 8 in order, and Refuge below reuses 2, the value of Change, as its
        /// summary describes.
        /// </summary>
        Shuffle = 1,
        Change = 2,
        HighAndLow = 3,
        Slash = 4,
        Target = 5,
        Time = 6,
        Double = 7,
        Power = 8,
        /// <summary>BattleLogScript の名前でのチェンジ（ChangeInfo を表示する）</summary>
        Refuge = 2,
        SlashAndEatBite = 10,
        SpecReveal = 11,
    }

    /// <summary>
    /// 対戦ログの発生元
    /// </summary>
    public enum LogClass
    {
        /// <summary>プレイヤー</summary>
        Player = 0,
        /// <summary>
        /// Official aliases Player (0) and Master aliases Opponent (1), so LogClass has only two
        /// distinct values.
        /// </summary>
        Official = 0,

        /// <summary>対戦相手</summary>
        Opponent = 1,
        Master = 1,
    }
}
