/*
 * Title master data with the same shape as the room master: MsTitle inherits all behaviour from
 * MsBase, typed to MsTitleItem rows with an ID, a category and a date range.
 */
using System;

namespace Numer0n.Core.Ms
{
    #region MsTitle
    /// <summary>マスタクラス</summary>
    public class MsTitle : MsBase<MsTitleItem>
    {

    }
    #endregion

    #region MsTitleItem
    /// <summary>マスタ設定項目</summary>
    public class MsTitleItem : IMsBaseItem, IMsDateItem
    {
        public int TitleID { get; set; }
        public int Category { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public MsTitleItem() { }

        /// <summary>
        /// Copies the four arguments straight into the properties, with no validation; the empty
        /// constructor above leaves them at their defaults.
        /// </summary>
        public MsTitleItem(int intTitleID, int intCategory, DateTime dtmStartDate, DateTime dtmEndDate)
        {
            this.TitleID = intTitleID;
            this.Category = intCategory;
            this.StartDate = dtmStartDate;
            this.EndDate = dtmEndDate;
        }
    }
    #endregion
}
