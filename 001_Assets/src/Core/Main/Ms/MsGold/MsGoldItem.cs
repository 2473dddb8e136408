/*
 * A gold product row with a validity window. It has no priority or sort, so a query keeps every
 * enabled row in stored order.
 */
using System;

namespace Numer0n.Core.Ms
{
    public class MsGoldItem : IMsBaseItem, IMsDateItem
    {
        public MsGoldItem()
        {
        }

        public string ProductID { get; set; }
        public int Price { get; set; }
        public int Num { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
