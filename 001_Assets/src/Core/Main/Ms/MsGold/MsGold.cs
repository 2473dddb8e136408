/*
 * A table of gold products, filtered by date when queried.
 */
namespace Numer0n.Core.Ms
{
    public class MsGold : MsBase<MsGoldItem>
    {
        public MsGold()
        {
        }
    }
}
