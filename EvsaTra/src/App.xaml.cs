/*
 * Starts the app. The constructor sets Android keyboard resizing and the accent colour, sends
 * Xamarin.Forms dependency lookups to the DependencyConfig container, and blocks until Init picks
 * the first page. Logged-in users get the shell, and it reopens the cockpit if the saved tracking
 * state is not stopped; everyone else gets the login/register flow. Lifecycle events are passed on
 * through MessagingCenter.
 */
using Autofac;
using EvsaTra.Api;
using EvsaTra.Common;
using EvsaTra.Config;
using EvsaTra.Map;
using EvsaTra.Sensors;
using EvsaTra.Views.Startup;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;

namespace EvsaTra
{
    public partial class App
    {
        private readonly IAuthService authService;

        public App()
        {
            // Resize shrinks the window when the soft keyboard opens, so focused inputs stay
            // visible.
            Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

            if (DesignMode.IsDesignModeEnabled)
            {
                DependencyConfig.Initialize<Services.DesignTimeDependencyConfig>();
            }

            Color.SetAccent(Color.FromHex("#eb6b05"));
            Xamarin.Forms.Internals.DependencyResolver.ResolveUsing((type) =>
            {
                // Returning null for unregistered types lets Xamarin.Forms fall back to its own
                // construction instead of Resolve throwing.
                return DependencyConfig.Instance.Container.IsRegistered(type) ? DependencyConfig.Instance.Container.Resolve(type) : null;
            });

            // Must be resolved before Init runs, because Init uses it to check login state.
            authService = DependencyConfig.Instance.GetInstance<IAuthService>();

            InitializeComponent();

            // Wait blocks the UI thread so MainPage is set before the constructor returns;
            // failures arrive wrapped in an AggregateException.
            Init().Wait();
        }

        private async Task Init()
        {
            if (await authService.IsLoggedIn())
            {
                MainPage = new AppShell();

                //resume tracking
                if (AppSettings.LastState != null && AppSettings.LastState.Status != Core.TrackingStatus.Stopped)
                {
                    DependencyConfig.Instance.GetInstance<Acr.UserDialogs.IUserDialogs>().ShowInfo("Resuming tracking...");
                    // Runs only after MainPage is an AppShell, so Shell.Current is available for
                    // the route.
                    await Shell.Current.GoToAsync("//cockpit", false);
                }
            }
            else
            {
                MainPage = new LoginRegisterNavigationPage(new SelectionPage());
            }
        }

        protected override async void OnAppLinkRequestReceived(Uri uri)
        {
            // A path like /hello/text yields the segments "/", "hello/" and "text", so a length of
            // three means exactly two path parts.
            if (uri.Host.EndsWith("tracking-app.example", StringComparison.OrdinalIgnoreCase) && uri.Segments != null && uri.Segments.Length == 3)
            {
                var action = uri.Segments[1].Replace("/", "");
                var msg = uri.Segments[2];

                if (action == "hello")
                {
                    if (!string.IsNullOrEmpty(msg))
                    {
                        Device.BeginInvokeOnMainThread(async () => {
                            // Ampersands become spaces; the alert is marshalled to the main thread
                            // because it is UI work.
                            await Current.MainPage.DisplayAlert("hello", msg.Replace("&", " "), "ok");
                        });
                    }
                }
                else
                {
                    await Launcher.OpenAsync(uri);
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Subscribers match the AppMessages key with the App as sender.
            MessagingCenter.Send(this, AppMessages.Start);
        }

        protected override void OnSleep()
        {
            base.OnSleep();

            MessagingCenter.Send(this, AppMessages.Sleep);
        }

        protected override void OnResume()
        {
            base.OnResume();

            MessagingCenter.Send(this, AppMessages.Resume);
        }
    }
}
