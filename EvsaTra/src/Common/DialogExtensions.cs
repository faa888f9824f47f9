using Acr.UserDialogs;

namespace EvsaTra.Common
{
    /// <summary>
    /// Each helper shows a toast that differs only in its background colour.
    /// </summary>
    public static class DialogExtensions
    {
        public static void ShowError(this IUserDialogs dialgos, string message)
        {
            var toastCfg = new ToastConfig(message);
            // The colour is read when the toast is shown, so the application resources must
            // already be loaded.
            toastCfg.BackgroundColor = AppColors.Error;
            dialgos.Toast(toastCfg);
        }

        public static void ShowInfo(this IUserDialogs dialgos, string message)
        {
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Info;
            dialgos.Toast(toastCfg);
        }

        public static void ShowWarning(this IUserDialogs dialgos, string message)
        {
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Warning;
            dialgos.Toast(toastCfg);
        }

        public static void ShowSuccess(this IUserDialogs dialgos, string message)
        {
            var toastCfg = new ToastConfig(message);
            toastCfg.BackgroundColor = AppColors.Success;
            dialgos.Toast(toastCfg);
        }
    }
}
