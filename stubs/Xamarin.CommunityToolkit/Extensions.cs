// Stand-in for the Xamarin.CommunityToolkit extensions: snack bars are printed to the console; a popup
// is announced on the console, listed as shown and awaited until it is dismissed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        /// <summary>What the popups on screen show, the latest last; the host shows it over the page.</summary>
        public static readonly List<View> Shown = new List<View>();

        public static Task<T> ShowPopupAsync<T>(this INavigation navigation, Popup<T> popup)
        {
            Console.WriteLine($"[popup] {popup.GetType().Name}");
            var content = popup.Content;
            Shown.Add(content);
            popup.Dismissed += (s, e) => Shown.Remove(content);
            return popup.Result;
        }
    }

    public static class VisualElementExtension
    {
        public static Task<bool> DisplaySnackBarAsync(this VisualElement visualElement, SnackBarOptions snackBarOptions)
        {
            Console.WriteLine($"[snackbar] {snackBarOptions.MessageOptions?.Message}");
            return Task.FromResult(false);
        }
    }
}
