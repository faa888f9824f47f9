/*
 * Bit flags for kinds of implicit use; values are meant to be combined with bitwise OR.
 */
using System;

namespace EvsaTra.Core.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1|2|4 = 7, so it leaves out InstantiatedNoFixedConstructorSignature (8).
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }
}
