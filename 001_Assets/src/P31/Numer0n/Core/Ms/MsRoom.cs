/*
 * Room master data: MsRoom adds nothing to MsBase, so all behaviour comes from the base, typed to
 * MsRoomItem rows holding a room ID, a bet and a start/end date range.
 */
using System;

namespace Numer0n.Core.Ms
{
    #region MsRoom
    /// <summary>マスタクラス</summary>
    public class MsRoom : MsBase<MsRoomItem>
    {

    }
    #endregion

    #region MsRoomItem
    /// <summary>マスタ設定項目</summary>
    public class MsRoomItem : IMsBaseItem, IMsDateItem
    {
        public string RoomID { get; set; }
        public int Bet { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
    #endregion
}
