/*
 * A table of file name pairs, each valid within a date window.
 */
namespace Numer0n.Core.Ms
{
    public class MsInfo : MsBase<MsInfoItem>
    {
        public MsInfo()
        {
        }
    }
}
