// Stand-in for the FFImageLoading package: an image service whose preloads download images into a disk
// cache folder, keyed by the MD5 of their address; images are never decoded or shown.
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Config;
using FFImageLoading.Helpers;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public interface IImageService
    {
        Configuration Config { get; }
        Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false);
        TaskParameter LoadUrl(string url, TimeSpan? cacheDuration = null);
        TaskParameter LoadFile(string filepath);
    }

    public class ImageService : IImageService
    {
        static readonly HttpClient http = new HttpClient();

        public static IImageService Instance { get; } = new ImageService();

        public Configuration Config { get; } = new Configuration();

        /// <summary>
        /// In this stub cacheType and removeSimilar are ignored and only the disk file for the
        /// key's hash is deleted; FFImageLoading also clears its memory cache for CacheType.All.
        /// </summary>
        public Task InvalidateCacheEntryAsync(string key, CacheType cacheType, bool removeSimilar = false)
        {
            var path = Config.DiskCache.PathOf(Config.MD5Helper.MD5(key));
            if (File.Exists(path)) File.Delete(path);
            return Task.CompletedTask;
        }

        /// <summary>
        /// cacheDuration is ignored here; FFImageLoading uses it to set how long the cached image
        /// stays valid.
        /// </summary>
        public TaskParameter LoadUrl(string url, TimeSpan? cacheDuration = null) => new TaskParameter(() => Download(url));

        /// <summary>
        /// Nothing is read in this stub, unlike FFImageLoading, which loads the file when it is
        /// preloaded.
        /// </summary>
        public TaskParameter LoadFile(string filepath) => new TaskParameter(() => Task.CompletedTask);

        async Task Download(string url)
        {
            var path = Config.DiskCache.PathOf(Config.MD5Helper.MD5(url));
            if (File.Exists(path)) return;
            try
            {
                var bytes = await http.GetByteArrayAsync(url).ConfigureAwait(false);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                await File.WriteAllBytesAsync(path, bytes).ConfigureAwait(false);
                Config.Logger?.Debug("Image cached: " + url);
            }
            catch (Exception ex)
            {
                if (Config.Logger != null) Config.Logger.Error("Image download failed: " + url, ex);
                else Console.WriteLine($"[image] {url}: {ex.Message}");
            }
        }
    }
}

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public IMD5Helper MD5Helper { get; set; } = new MD5Helper();
        public IDiskCache DiskCache { get; set; } = new SimpleDiskCache(Path.Combine(Path.GetTempPath(), "image-cache"));
        public IMiniLogger Logger { get; set; }
    }
}

namespace FFImageLoading.Helpers
{
    public interface IMD5Helper
    {
        string MD5(string input);
    }

    public interface IMiniLogger
    {
        void Debug(string message);
        void Error(string errorMessage, Exception ex);
    }

    public class MD5Helper : IMD5Helper
    {
        public string MD5(string input) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(input)));
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { All }

    public interface IDiskCache
    {
        Task<bool> ExistsAsync(string key);
        string PathOf(string key);
    }

    public class SimpleDiskCache : IDiskCache
    {
        readonly string folder;

        public SimpleDiskCache(string folder) => this.folder = folder;

        public Task<bool> ExistsAsync(string key) => Task.FromResult(File.Exists(PathOf(key)));

        public string PathOf(string key) => Path.Combine(folder, key);
    }
}

namespace FFImageLoading.Work
{
    public enum LoadingPriority { Normal = 0, Highest = 100 }

    public interface ITransformation
    {
    }

    public class TaskParameter
    {
        readonly Func<Task> load;

        public TaskParameter(Func<Task> load) => this.load = load;

        public void Preload() => _ = load();
    }
}
