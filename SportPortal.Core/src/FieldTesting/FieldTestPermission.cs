/*
 * Permissions combined as bit flags; None is zero, and All sets all four bits, value 15.
 */
using System;

namespace SportPortal.Core.FieldTesting
{
    [Flags]
    public enum FieldTestPermission
    {
        None = 0,
        CanEdit = 1,
        CanAddResults = 2,
        CanView = 4,
        CanDelete = 8,
        
        All = CanEdit | CanAddResults | CanView | CanDelete
    }
}
