/*
 * Keeps one process-wide SynchronizationContext behind a null-checked setter; it reads as null
 * until set, and each later call replaces it.
 */
using System;
using System.Threading;
using EvsaTra.Core.Annotations;

namespace EvsaTra.Config
{
    public static class AppHelper
    {
        public static SynchronizationContext SynchronizationContext { get; private set; }

        public static void SetSynchronizationContext([NotNull]SynchronizationContext synchronizationContext)
        {
            SynchronizationContext = synchronizationContext ?? throw new ArgumentNullException(nameof(synchronizationContext));
        }
    }
}
