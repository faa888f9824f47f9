/*
 * Loads cookies through the API client each time the page appears, copies the cookie handler's
 * cookies onto the web view, and then lets a bound web view model run its own appearing work.
 * Subclasses set the binding context. CookiesLoaded and the activity indicator mark this loading
 * window.
 */
using System.Threading;
using EvsaTra.Api;
using EvsaTra.Config;
using EvsaTra.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.WebViews {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseWebViewPage : ContentPage {
        private readonly IEvsaTraClient client;
        private readonly BaseCookieHandler cookieHandler;
        private bool _cookiesLoaded;

        public bool CookiesLoaded {
            get => _cookiesLoaded;
            set {
                // An equal value returns early, so no change notification is raised.
                if (_cookiesLoaded == value) {
                    return;
                }
                _cookiesLoaded = value;
                OnPropertyChanged(nameof(CookiesLoaded));
            }
        }

        public BaseWebViewPage() {
            InitializeComponent();
            cookieHandler = DependencyConfig.Instance.GetInstance<BaseCookieHandler>();
            client = DependencyConfig.Instance.GetInstance<IEvsaTraClient>();
        }

        protected override async void OnAppearing() {
            ActivityIndicator.IsVisible = true;
            // This is reset on every appearance, so bindings see the loading state again.
            CookiesLoaded = false;
            // The fetch is awaited first, so the handler's cookies are read only after it
            // completes.
            await client.GetCookiesAsync(default(CancellationToken));
            WebView.Cookies = cookieHandler.Cookies;

            if (BindingContext is EvsaTraWebViewModelBase viewModel) {
                await viewModel.OnAppearingAsync(CancellationToken.None);
            }

            CookiesLoaded = true;
            ActivityIndicator.IsVisible = false;
        }

    }
}
