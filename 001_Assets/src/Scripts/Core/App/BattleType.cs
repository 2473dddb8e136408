namespace Numer0n.Core.App
{
    /// <summary>
    /// 対戦の開始方法。
    /// 0～2 は部屋選択要求（Body/BattleType）で送る値と同じ。
    /// </summary>
    public enum BattleType
    {
        /// <summary>
        /// 通常の対戦（先攻）。
        /// </summary>
        First = 0,
        /// <summary>
        /// フレンド対戦の要求側。
        /// </summary>
        Friend_Request = 1,
        /// <summary>
        /// フレンド対戦の受諾側。
        /// </summary>
        Friend_Accept = 2,
        /// <summary>
        /// 後攻（画面の表示の切り替えにだけ使われ、作成するメソッドはない）。
        /// </summary>
        Second = 3,
        /// <summary>
        /// フレンドとの対戦（対戦後に続けて対戦するかの判定にだけ使われ、作成するメソッドはない）。
        /// </summary>
        FriendMatch = 4,
    }
}
