/*
 * A price row using all three MsBase steps: a date window, one winner per ItemID and SubID, and an
 * ascending Sort order.
 */
using System;

namespace Numer0n.Core.Ms
{
    public class MsPriceItem : IMsBaseItem, IMsDateItem, IMsPriorityItem, IMsSortItem
    {
        public MsPriceItem()
        {
        }

        public string ItemID { get; set; }
        public string SubID { get; set; }
        public string ItemClass { get; set; }
        public int Sort { get; set; }
        /// <summary>
        /// Example: ItemID "A" and SubID "01" give the key "A01", and rows sharing that key keep
        /// only the highest Priority.
        /// </summary>
        public string PriorityKey { get { return ItemID + SubID; } }
        public int Priority { get; set; }
        public string MonetaryUnit { get; set; }
        public int Price { get; set; }
        public int Num { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
