/*
 * Shows short snackbar messages on the current main page. The four methods differ only in the
 * background colour used for error, info, warning and success.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views.Options;

using Xamarin.Forms;
using EvsaTra.Common;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class SnackbarService : ISnackbarService
    {
        public SnackbarService()
        {
        }

        /// <summary>
        /// Each call reads Application.Current.MainPage at the moment it runs, so the message shows
        /// on whichever root page is current then.
        /// </summary>
        public void ShowError(string message)
        {
            var topWindow = Xamarin.Forms.Application.Current.MainPage;
            // The returned task is not awaited, so the method returns before the snackbar is
            // dismissed.
            topWindow.DisplaySnackBarAsync(new SnackBarOptions
            {
                MessageOptions = new MessageOptions { Message = message },
                BackgroundColor = AppColors.Error
            });
        }

        public void ShowInfo(string message)
        {
            var topWindow = Xamarin.Forms.Application.Current.MainPage;
            topWindow.DisplaySnackBarAsync(new SnackBarOptions
            {
                MessageOptions = new MessageOptions { Message = message },
                BackgroundColor = AppColors.Info
            });
        }

        public void ShowWarning(string message)
        {
            var topWindow = Xamarin.Forms.Application.Current.MainPage;
            topWindow.DisplaySnackBarAsync(new SnackBarOptions
            {
                MessageOptions = new MessageOptions { Message = message },
                BackgroundColor = AppColors.Warning
            });
        }

        public void ShowSuccess(string message)
        {
            var topWindow = Xamarin.Forms.Application.Current.MainPage;
            topWindow.DisplaySnackBarAsync(new SnackBarOptions
            {
                MessageOptions = new MessageOptions { Message = message },
                BackgroundColor = AppColors.Success
            });
        }
    }
}
