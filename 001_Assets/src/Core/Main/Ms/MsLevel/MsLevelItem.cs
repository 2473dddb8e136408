/*
 * A level row with Low and High integers; MsBase does not filter, deduplicate or sort it.
 */
namespace Numer0n.Core.Ms
{
    public class MsLevelItem : IMsBaseItem
    {
        public MsLevelItem()
        {
        }

        public int Level { get; set; }
        public int Low { get; set; }
        public int High { get; set; }
    }
}
