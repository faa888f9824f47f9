using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Config;

namespace EvsaTra.Services
{
    /// <summary>
    /// Downloads the map tiles of an area into the tile cache, for offline use.
    /// </summary>
    public static class TileDownloadUtil
    {
        public const string Provider = "OpenStreet";
        private const int MinZoom = 10, MaxZoom = 15;
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Fetches every tile of zoom levels 10 to 15 that covers the area between the two corners and is not
        /// cached yet; the tiles come from the portal (tiles/{z}/{x}/{y}.png). Reports the progress in percent.
        /// </summary>
        public static async Task DownloadTilesInArea(ITileCache cache, double lat, double lon, double latEnd, double lonEnd,
            IProgress<double> progress, CancellationToken token)
        {
            var tiles = new List<(int z, int x, int y)>();
            for (var z = MinZoom; z <= MaxZoom; z++)
            {
                int x1 = TileX(Math.Min(lon, lonEnd), z), x2 = TileX(Math.Max(lon, lonEnd), z);
                int y1 = TileY(Math.Max(lat, latEnd), z), y2 = TileY(Math.Min(lat, latEnd), z);
                for (var x = x1; x <= x2; x++)
                    for (var y = y1; y <= y2; y++)
                        tiles.Add((z, x, y));
            }

            var done = 0;
            foreach (var (z, x, y) in tiles)
            {
                token.ThrowIfCancellationRequested();
                if (!cache.IsCached(Provider, z, x, y))
                {
                    var url = new Uri(AppConstants.EvsaTraBaseUri, $"tiles/{z}/{x}/{y}.png");
                    var data = await Http.GetByteArrayAsync(url, token).ConfigureAwait(false);
                    cache.Put(Provider, z, x, y, data);
                }

                progress?.Report(++done * 100.0 / tiles.Count);
            }
        }

        private static int TileX(double lon, int zoom) => Clamp((int)Math.Floor((lon + 180) / 360 * (1 << zoom)), zoom);

        private static int TileY(double lat, int zoom)
        {
            var rad = lat * Math.PI / 180;
            return Clamp((int)Math.Floor((1 - Math.Log(Math.Tan(rad) + 1 / Math.Cos(rad)) / Math.PI) / 2 * (1 << zoom)), zoom);
        }

        private static int Clamp(int tile, int zoom) => Math.Max(0, Math.Min((1 << zoom) - 1, tile));
    }
}
