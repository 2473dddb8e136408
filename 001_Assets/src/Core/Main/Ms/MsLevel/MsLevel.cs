/*
 * The level table. Its rows carry no dates, so every row is always enabled.
 */
namespace Numer0n.Core.Ms
{
    public class MsLevel : MsBase<MsLevelItem>
    {
        public MsLevel()
        {
        }
    }
}
