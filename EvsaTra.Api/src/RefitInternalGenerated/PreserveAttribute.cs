/*
 * Empty marker attribute allowed on classes, methods and constructors.
 */
using System;

namespace EvsaTra.Api.RefitInternalGenerated
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor)]
    internal sealed class PreserveAttribute : Attribute
    {
    }
}
