/*
 * Applies a light or dark resource set to the running Xamarin.Forms application and records which
 * one is active. ChangeTheme turns Default into the system's requested theme and copies the chosen
 * dictionary's entries into Application.Current.Resources. It then sets the platform status bar
 * colour from the resulting PrimaryDarkColor.
 */
using EvsaTra.Config;
using EvsaTra.Core;
using EvsaTra.Core.Models;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace EvsaTra.Styles
{
    public static class ThemeHelper
    {
        /// <summary>
        /// Starts from the saved setting. After ChangeTheme it is never Default, so a later Default
        /// request never matches it and is always reapplied.
        /// </summary>
        public static Theme CurrentTheme = AppSettings.ThemeOption;

        /// <summary>
        /// Change the current theme
        /// </summary>
        /// <param name="theme">New Theme</param>
        /// <param name="forceTheme">Forces theme Update</param>
        public static void ChangeTheme(Theme theme, bool forceTheme = false)
        {
            if (theme == CurrentTheme && !forceTheme) return;

            var currentResources = Application.Current.Resources;
            ResourceDictionary themeResources;

            if (theme == Theme.Default)
            {
                theme = AppInfo.RequestedTheme == AppTheme.Dark ? Theme.Dark : Theme.Light;
            }

            switch (theme)
            {
                case Theme.Dark:
                    themeResources = new DarkTheme();
                    break;
                case Theme.Light:
                    themeResources = new LightTheme();
                    break;
                // Any other value falls back to the dark set.
                default:
                    themeResources = new DarkTheme();
                    break;
            }

            // Entries are overwritten in place rather than the dictionary being replaced, so keys
            // the new theme lacks keep their earlier values.
            ManuallyCopyThemes(themeResources, currentResources);

            CurrentTheme = theme;

            //FIX FOR ANDROID STATUS BAR COLOR
            var color = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryDarkColor"];
            // The ?. skips the status bar when no IEnvironment implementation is registered.
            DependencyService.Get<IEnvironment>()?.SetStatusBarColor(ColorConverters.FromHex(color.ToHex()), false);
        }

        private static void ManuallyCopyThemes(ResourceDictionary fromResource, ResourceDictionary toResource)
        {
            foreach (var key in fromResource.Keys)
                toResource[key] = fromResource[key];
        }
    }
}
