using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using EvsaTra.Api;
using EvsaTra.Core;
using Xamarin.Essentials;

namespace EvsaTra.Services
{
    public class OfflineCache : IOfflineCache
    {
        private const string CachePrefix = "z-ip.evsatra.offline_cache";
        private readonly IEvsaTraClient client;
        private readonly INetworkStatusService networkStatusService;
        private readonly ILogger<OfflineCache> logger;

        public OfflineCache(IEvsaTraClient client, INetworkStatusService networkStatusService, ILogger<OfflineCache> logger)
        {
            this.client = client;
            this.networkStatusService = networkStatusService;
            this.logger = logger;
        }

        /// <summary>
        /// Gets result from actual API and caches it if we currently have an internet connection.
        /// If we don&apos;t have an internet connection it uses the last value we cached with the same cache key.
        /// </summary>
        /// <param name="call">The API call to execute.</param>
        /// <param name="cacheKey">The cache key to store the result to.</param>
        /// <typeparam name="T">The data type of the result.</typeparam>
        /// <returns>The API call result or the previously cached value.</returns>
        public async Task<T> GetFromCacheIfOffline<T>(Func<IEvsaTraClient, Task<T>> call, string cacheKey)
        {
            var completeKey = CachePrefix + cacheKey;
            if (networkStatusService.IsInternetConnectionAvailable)
            {
                var result = await call(client);
                Preferences.Set(completeKey, JsonConvert.SerializeObject(result));
                return result;
            }

            if (Preferences.ContainsKey(completeKey))
                try
                {
                    return JsonConvert.DeserializeObject<T>(Preferences.Get(completeKey, ""));
                }
                catch (Exception exception)
                {
                    Preferences.Remove(completeKey);
                    logger.LogError(exception, "Error reading from cache; Reseting cache");
                }

            return default(T);
        }
    }
}
