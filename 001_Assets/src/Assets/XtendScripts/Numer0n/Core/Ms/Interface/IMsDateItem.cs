/*
 * Extends IMsBaseItem with a read-only StartDate and EndDate pair.
 */
using System;

namespace Numer0n.Core.Ms
{
    public interface IMsDateItem : IMsBaseItem
    {
        /*==================
         * Getter Only
         *==================*/
        DateTime               StartDate { get; }
        DateTime               EndDate { get; }
    }
}
