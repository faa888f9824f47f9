using System;
using System.IO;
using System.Linq;

namespace EvsaTra.Services
{
    public class FileTileCache : ITileCache
    {
        private readonly string basePath;

        public FileTileCache()
        {
            basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Tiles");
        }

        /// <summary>Builds the name of the file.</summary>
        /// <returns>The file name.</returns>
        /// <param name="provider">Provider.</param>
        /// <param name="zoom">Zoom.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        private string GetFileName(string provider, int zoom, int x, int y)
        {
            return Path.Combine(basePath, provider, zoom.ToString(), x.ToString(), y + ".png");
        }

        /// <summary>Determines whether this instance is cached the specified provider zoom x y.</summary>
        /// <returns><c>true</c> if this instance is cached the specified provider zoom x y; otherwise, <c>false</c>.</returns>
        /// <param name="provider">Provider.</param>
        /// <param name="zoom">Zoom.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public bool IsCached(string provider, int zoom, int x, int y)
        {
            return File.Exists(GetFileName(provider, zoom, x, y));
        }

        /// <summary>Gets the specified provider, zoom, x and y.</summary>
        /// <returns>The get.</returns>
        /// <param name="provider">Provider.</param>
        /// <param name="zoom">Zoom.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public byte[] Get(string provider, int zoom, int x, int y)
        {
            return File.ReadAllBytes(GetFileName(provider, zoom, x, y));
        }

        /// <summary>Put the specified provider, zoom, x, y and data.</summary>
        /// <param name="provider">Provider.</param>
        /// <param name="zoom">Zoom.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        /// <param name="data">Data.</param>
        public void Put(string provider, int zoom, int x, int y, byte[] data)
        {
            var fileName = GetFileName(provider, zoom, x, y);

            var directory = new DirectoryInfo(Path.GetDirectoryName(fileName) ?? throw new InvalidOperationException());

            if (!directory.Exists)
            {
                directory.Create();
            }

            File.WriteAllBytes(fileName, data);
        }

        /// <inheritdoc />
        public void ClearCache()
        {
            var directory = new DirectoryInfo(basePath);

            if (directory.Exists)
            {
                directory.Delete(true);
            }
        }

        /// <inheritdoc />
        public long GetCacheSize()
        {
            var directory = new DirectoryInfo(basePath);

            if (directory.Exists)
            {
                return directory.EnumerateFiles("*.*", SearchOption.AllDirectories).Sum(x => x.Length);
            }

            return 0;
        }
    }
}
