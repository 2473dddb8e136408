/*
 * Declares no members, so it only marks the types that implement it.
 */
namespace Numer0n.Core.Ms
{
    public interface IMsBaseItem
    {
        /*==================
         * 目印のみ（項目なし）
         *==================*/
    }
}
