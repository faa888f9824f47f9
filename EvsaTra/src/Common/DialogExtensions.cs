/*
 * Extension methods on the dialog service that each show a toast with the given message, differing
 * only in background color.
 */
using Acr.UserDialogs;

namespace EvsaTra.Common
{
    public static class DialogExtensions
    {
        public static void ShowError(this IUserDialogs dialogs, string message)
        {
            // The color is read from AppColors at call time, so Application.Current and its
            // resources must already exist before any of these runs.
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Error;
            dialogs.Toast(toastCfg);
        }

        public static void ShowInfo(this IUserDialogs dialogs, string message)
        {
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Info;
            dialogs.Toast(toastCfg);
        }

        public static void ShowWarning(this IUserDialogs dialogs, string message)
        {
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Warning;
            dialogs.Toast(toastCfg);
        }

        public static void ShowSuccess(this IUserDialogs dialogs, string message)
        {
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Success;
            dialogs.Toast(toastCfg);
        }
    }
}
