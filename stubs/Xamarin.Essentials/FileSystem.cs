// Stand-in for Xamarin.Essentials' FileSystem: the app's data folder is the EVSATRA_HOME
// setting (default: EvsaTra under the user's local application data), caches lie under it.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var home = Environment.GetEnvironmentVariable("EVSATRA_HOME");
                return string.IsNullOrEmpty(home)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvsaTra")
                    : home;
            }
        }

        public static string CacheDirectory => Path.Combine(AppDataDirectory, "cache");
    }
}
