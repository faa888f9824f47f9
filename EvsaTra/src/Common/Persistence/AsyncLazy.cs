/*
 * Defers the factory until the first await, runs it once on the thread pool through Lazy, and
 * gives every awaiter the same cached task, faulted or not.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace EvsaTra.Common.Persistence
{
    public class AsyncLazy<T>
    {
        private readonly Lazy<Task<T>> instance;

        public AsyncLazy(Func<T> factory)
        {
            instance = new Lazy<Task<T>>(() => Task.Run(factory));
        }

        public AsyncLazy(Func<Task<T>> factory)
        {
            instance = new Lazy<Task<T>>(() => Task.Run(factory));
        }

        public TaskAwaiter<T> GetAwaiter()
        {
            return instance.Value.GetAwaiter();
        }
    }
}
