/*
 * A price table that uses all three MsBase query steps: date, priority and sort.
 */
namespace Numer0n.Core.Ms
{
    public class MsPrice : MsBase<MsPriceItem>
    {
        public MsPrice()
        {
        }
    }
}
