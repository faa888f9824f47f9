/*
 * Code-behind for the app's Shell: it builds the UI, registers named routes for pages opened by
 * URI navigation, and starts the view model if there is one. It also overrides property-change
 * notification to record the UTC time whenever the flyout closes. A command opens the login page
 * modally and closes the flyout.
 */
using System;
using System.Windows.Input;
using EvsaTra.ViewModels;
using EvsaTra.Views.Cockpit;
using EvsaTra.Views.Equipment;
using EvsaTra.Views.Newsfeed;
using EvsaTra.Views.Recordings;
using EvsaTra.Views.Startup;
using EvsaTra.Views.User;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell
    {
        /// <summary>
        /// UTC time the flyout last closed; stays default(DateTime) until the first close.
        /// </summary>
        DateTime _lastFlyoutHiddenUtcDateTime;

        public AppShell()
        {
            InitializeComponent();

            RegisterRoutes();

#pragma warning disable CA1501 // Severe coupling should be avoided
            // Runs after InitializeComponent so any binding context set there is seen; if it is
            // not an AppShellViewModel, OnAppearing is not called.
            if (BindingContext is AppShellViewModel context) context.OnAppearing();
#pragma warning restore CA1501 // Severe coupling should be avoided
        }


        DateTime LastFlyoutHiddenUtcDateTime
        {
            get => _lastFlyoutHiddenUtcDateTime;
            set
            {
                // Equal values return early, so no redundant PropertyChanged is raised.
                if (DateTime.Equals(_lastFlyoutHiddenUtcDateTime, value)) return;

                _lastFlyoutHiddenUtcDateTime = value;

                OnPropertyChanged();
            }
        }


        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Setting the timestamp raises OnPropertyChanged again under its own name, which fails
            // this check, so there is no recursion.
            if (propertyName == nameof(FlyoutIsPresented) && FlyoutIsPresented ==false)
            {
                LastFlyoutHiddenUtcDateTime = DateTime.UtcNow;
            }
        }

        void RegisterRoutes()
        {
            Routing.RegisterRoute("login", typeof(LoginPage));

            Routing.RegisterRoute("recordings/details", typeof(Views.Recordings.Detail.RecordingDetailPage));
            Routing.RegisterRoute("newsfeed/details", typeof(Views.WebViews.ActivityWebViewPage));
            Routing.RegisterRoute("userprofile", typeof(UserProfilePage));
            Routing.RegisterRoute("cockpit/finish", typeof(ActivityFinishedPage));

            //Settings
            Routing.RegisterRoute("settings/sensors", typeof(Views.Sensors.SensorsPage));
            Routing.RegisterRoute("settings/sensors/data", typeof(Views.Sensors.SensorDataPage));
            Routing.RegisterRoute("settings/feedback", typeof(Views.FeedbackPage));

            //Routes
            Routing.RegisterRoute("routes", typeof(Views.Routes.RoutesPage));
            
        }


        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public ICommand LoginCommand => new Command(GoToLogin);

        void GoToLogin()
        {
            // The push is not awaited, so the flyout closes without waiting for the modal page to
            // appear.
            Navigation.PushModalAsync(new LoginPage());
            FlyoutIsPresented = false;
        }
    }
}
