// Stand-in for Xamarin.Essentials' Preferences: the served package throws on this runtime, so
// values are kept as JSON in preferences.json under the app's data folder (FileSystem).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object Sync = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        /// <summary>
        /// Every call reads preferences.json afresh, and Store rewrites the whole file. A file that
        /// is not a JSON object of string values makes each call throw JsonException, a failure
        /// that the platform stores behind Xamarin.Essentials do not have.
        /// </summary>
        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        private static T Get<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (Sync)
            {
                return Load().TryGetValue(key, out var value) && value != null ? parse(value) : defaultValue;
            }
        }

        private static void Store(string key, string value)
        {
            lock (Sync)
            {
                var values = Load();
                if (value == null) values.Remove(key);
                else values[key] = value;
                Directory.CreateDirectory(FileSystem.AppDataDirectory);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }

        public static bool ContainsKey(string key)
        {
            lock (Sync) return Load().ContainsKey(key);
        }

        public static void Remove(string key) => Store(key, null);

        public static void Clear()
        {
            lock (Sync) File.Delete(FilePath);
        }

        public static string Get(string key, string defaultValue) => Get(key, defaultValue, v => v);
        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, bool.Parse);
        public static int Get(string key, int defaultValue) => Get(key, defaultValue, v => int.Parse(v, CultureInfo.InvariantCulture));
        public static long Get(string key, long defaultValue) => Get(key, defaultValue, v => long.Parse(v, CultureInfo.InvariantCulture));
        public static double Get(string key, double defaultValue) => Get(key, defaultValue, v => double.Parse(v, CultureInfo.InvariantCulture));
        public static float Get(string key, float defaultValue) => Get(key, defaultValue, v => float.Parse(v, CultureInfo.InvariantCulture));
        public static DateTime Get(string key, DateTime defaultValue) => Get(key, defaultValue, v => DateTime.FromBinary(long.Parse(v, CultureInfo.InvariantCulture)));

        public static void Set(string key, string value) => Store(key, value);
        public static void Set(string key, bool value) => Store(key, value.ToString());
        public static void Set(string key, int value) => Store(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, long value) => Store(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, double value) => Store(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void Set(string key, float value) => Store(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void Set(string key, DateTime value) => Store(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }
}
