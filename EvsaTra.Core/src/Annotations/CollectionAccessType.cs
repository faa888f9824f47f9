/*
 * Bit flags for collection access; UpdatedContent is 6, which is ModifyExistingContent (2) plus
 * bit 4.
 */
using System;

namespace EvsaTra.Core.Annotations
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = 6
    }
}
