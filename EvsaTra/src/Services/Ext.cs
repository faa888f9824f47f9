/*
 * Runs an async delegate over a sequence with bounded concurrency. The source is split into maxDoP
 * partitions, and each partition awaits its items one after another. The returned task completes
 * when all partitions finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public static class Ext
    {
        public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> funcBody, int maxDoP = 4, CancellationToken token = default)
        {
            return Task.WhenAll(
                Partitioner
                    .Create(source)
                    .GetPartitions(maxDoP)
                    .AsParallel()
                    .Select(async partition =>
                    {
                        using (partition)
                        {
                            // Cancellation is checked only between items. It stops new items from
                            // starting but does not interrupt a running delegate, and the task
                            // completes without throwing.
                            while (partition.MoveNext() && !token.IsCancellationRequested)
                            {
                                await funcBody(partition.Current);
                            }
                        }
                    }));
        }
    }
}
