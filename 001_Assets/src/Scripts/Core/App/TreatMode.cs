namespace Numer0n.Core.App
{
    /// <summary>
    /// フレンド対戦の掛け金の支払い方法。
    /// 値は対戦要求のおごりフラグ（Body/TreatFlag、Body/TreatMode）と同じ。
    /// </summary>
    public enum TreatMode
    {
        /// <summary>
        /// おごりなし：お互いが自分の掛け金を支払う（受諾側の呼び名）。
        /// </summary>
        Both = 0,
        /// <summary>
        /// おごりなし（要求側の呼び名）。
        /// </summary>
        Gold = 0,
        /// <summary>
        /// おごりあり：要求側が二人分の掛け金を支払う（要求側の呼び名）。
        /// </summary>
        Available = 1,
        /// <summary>
        /// おごりあり（受諾側の呼び名）。受諾側は掛け金を支払わない。
        /// </summary>
        Multi = 1,
        /// <summary>
        /// おごりあり（要求画面の切り替えボタンの呼び名）。
        /// </summary>
        Ticket = 1,
    }
}
