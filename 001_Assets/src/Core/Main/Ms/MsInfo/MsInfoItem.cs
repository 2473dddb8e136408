/*
 * A file name pair valid from StartDate (inclusive) to EndDate (exclusive). No priority or sort
 * step applies.
 */
using System;

namespace Numer0n.Core.Ms
{
    public class MsInfoItem : IMsBaseItem, IMsDateItem
    {
        public MsInfoItem()
        {
        }

        public string FileName { get; set; }
        public string DetFileName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
