/*
 * Extends IMsBaseItem with a single read-only integer Sort value.
 */
namespace Numer0n.Core.Ms
{
    public interface IMsSortItem : IMsBaseItem
    {
        /*==================
         * Getter Only
         *==================*/
        int                  Sort { get; }
    }
}
