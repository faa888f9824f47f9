/*
 * Stores tile bytes keyed by provider, zoom, x and y, and also clears the cache and reports its
 * size.
 */
namespace EvsaTra.Services
{
    public interface ITileCache
    {
        bool IsCached(string provider, int zoom, int x, int y);

        byte[] Get(string provider, int zoom, int x, int y);

        void Put(string provider, int zoom, int x, int y, byte[] data);

        void ClearCache();

        long GetCacheSize();
    }
}
