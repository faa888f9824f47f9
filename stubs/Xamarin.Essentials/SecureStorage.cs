// Stand-in for Xamarin.Essentials' SecureStorage: the phone's key store is a JSON file, securestorage.json,
// under the app's data folder (FileSystem).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly object Sync = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "securestorage.json");

        private static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        private static void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            // Values are written as plain JSON text, without the encryption Xamarin.Essentials
            // gets from the platform key store.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static Task<string> GetAsync(string key)
        {
            lock (Sync) return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            lock (Sync)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (Sync)
            {
                var values = Load();
                var removed = values.Remove(key);
                if (removed) Save(values);
                return removed;
            }
        }
    }
}
