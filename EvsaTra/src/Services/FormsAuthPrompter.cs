/*
 * Shows the login page as a modal prompt on the UI thread, then waits until the application
 * reports a modal page being popped.
 */
using System;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Core.Annotations;
using EvsaTra.Views.Startup;
using Xamarin.Forms;

namespace EvsaTra.Services
{
    public class FormsAuthPrompter : IAuthPrompter
    {
        [Preserve]
        public FormsAuthPrompter()
        {
        }

        public async Task<bool> PromptLoginAsync()
        {
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                var loginPage = new LoginPage();
                loginPage.ViewModel.IsModalPrompt = true;
                await Application.Current.NavigationProxy.PushModalAsync(loginPage);
            });

            var tcs = new TaskCompletionSource<bool>();

            void OnModalStackPopped(object sender, ModalPoppedEventArgs args)
            {
                // Unregister event handler
                Application.Current.ModalPopped -= OnModalStackPopped;
                // The handler removes itself on the first ModalPopped event, so the task completes
                // once, and always with true, however the login ended.
                tcs.TrySetResult(true);
            }

            Application.Current.ModalPopped += OnModalStackPopped;

            return await tcs.Task;
        }
    }
}
