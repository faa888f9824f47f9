/*
 * Shows the login page modally on the UI thread, with its view model marked as a modal prompt. It
 * then completes with true once the next modal page is popped from the application.
 */
using EvsaTra.ViewModels.Startup;
using EvsaTra.Views.Equipment;
using EvsaTra.Views.Startup;
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace EvsaTra.Config
{
    public static class LoginPromptHelper
    {
        public static async Task<bool> PromptLoginAsync()
        {
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                var vm = DependencyConfig.Instance.GetInstance<LoginViewModel>();
                vm.IsModalPrompt = true;

                await Application.Current.NavigationProxy.PushModalAsync(new LoginPage());
            });

            var tcs = new TaskCompletionSource<bool>();

            void handler(object sender, ModalPoppedEventArgs args)
            {
                // The handler removes itself, so only the first pop completes the task and no
                // subscription is left behind.
                Application.Current.ModalPopped -= handler;
                tcs.TrySetResult(true);
            }

            Application.Current.ModalPopped += handler;

            return await tcs.Task;
        }
    }
}
