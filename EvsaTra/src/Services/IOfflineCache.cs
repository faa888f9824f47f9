/*
 * Wraps a call against IEvsaTraClient together with a cache key and returns its typed result
 * asynchronously.
 */
using EvsaTra.Api;
using System;
using System.Threading.Tasks;

namespace EvsaTra.Services {
  public interface IOfflineCache {
    Task<T> GetFromCacheIfOffline<T>(Func<IEvsaTraClient, Task<T>> call, string cacheKey);
  }
}
