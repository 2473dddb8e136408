/*
 * A game setting row with a validity window. Among enabled rows sharing a CategoryID and
 * SettingID, only the highest Priority is kept.
 */
using System;

namespace Numer0n.Core.Ms
{
    public class MsGameSettingItem : IMsBaseItem, IMsDateItem, IMsPriorityItem
    {
        public MsGameSettingItem()
        {
        }

        public string CategoryID { get; set; }
        public string SettingID { get; set; }
        public string PriorityKey { get { return CategoryID + SettingID; } }
        public int Priority { get; set; }
        public string Value { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
