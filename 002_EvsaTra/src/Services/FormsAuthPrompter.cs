using System;
using System.Threading.Tasks;
using EvsaTra.Api;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Startup;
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
                var dependencyConfig = DependencyConfig.Instance;
                var loginViewModel = dependencyConfig.GetInstance<LoginViewModel>();
                loginViewModel.IsModalPrompt = true;
                await Application.Current.NavigationProxy.PushModalAsync(new LoginPage());
            });

            var tcs = new TaskCompletionSource<bool>();

            void OnModalStackPopped(object sender, ModalPoppedEventArgs args)
            {
                // Unregister event handler
                Application.Current.ModalPopped -= OnModalStackPopped;
                tcs.TrySetResult(true);
            }

            Application.Current.ModalPopped += OnModalStackPopped;

            return await tcs.Task;
        }
    }
}
