/*
 * Extends IMsBaseItem with a read-only string PriorityKey and an integer Priority.
 */
namespace Numer0n.Core.Ms
{
    public interface IMsPriorityItem : IMsBaseItem
    {
        /*==================
         * Getter Only
         *==================*/
        string               PriorityKey { get; }
        int                  Priority { get; }
    }
}
