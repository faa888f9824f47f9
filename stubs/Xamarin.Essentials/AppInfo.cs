// Stand-in for Xamarin.Essentials' AppInfo and VersionTracking: a light theme, and the version of the app
// (the entry assembly) as the installed version.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static AppTheme RequestedTheme => AppTheme.Light;
    }

    public enum AppTheme
    {
        Unspecified,
        Light,
        Dark
    }

    public static class VersionTracking
    {
        private static System.Version Version => Assembly.GetEntryAssembly()?.GetName().Version ?? new System.Version(1, 0, 0, 0);

        public static string CurrentVersion => Version.ToString(3);

        public static string CurrentBuild => Version.Revision.ToString();
    }
}
