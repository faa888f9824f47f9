/*
 * Covers the dashboard web view and app link handling on the app host. The dashboard test signs
 * in, shows the page and fetches the page's URL with the web view's own cookie container, which
 * shows that the session reaches the portal. The link tests send app link requests and check the
 * dialogs that the host records.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using EvsaTra.Config;
using EvsaTra.Views.WebViews;
using Xamarin.Forms;
using Xunit;

namespace EvsaTra.Tests.App
{
    public class WebViewTests
    {
        [Fact]
        public async Task DashboardOpensPortalPageWithSession()
        {
            await AppHost.SignInAsync("webview-user");
            var web = await AppHost.Run(async () =>
            {
                var page = new DashboardWebViewPage();
                page.SendAppearing();
                // Polls up to 100 times at 100 ms, which gives cookie loading about 10 seconds;
                // the test goes on either way and fails later if the cookies are missing.
                for (var i = 0; i < 100 && !page.CookiesLoaded; i++) await Task.Delay(100);
                return ((Grid)page.Content).Children.OfType<WebView>().Single();
            });

            var url = ((UrlWebViewSource)web.Source).Url;
            Assert.Equal(AppConstants.DashboardWebViewUrl, url);
            using var browser = new HttpClient(new HttpClientHandler { CookieContainer = web.Cookies });
            Assert.StartsWith("<html><body>webview-user<br/>", await browser.GetStringAsync(url));
        }

        private static Task<bool> OpenLink(string uri) => AppHost.Run(() =>
        {
            Application.Current.SendOnAppLinkRequestReceived(new Uri(uri));
            return true;
        });

        [Fact]
        public async Task HelloLinkShowsMessage()
        {
            await OpenLink("https://tracking-app.example/hello/Hi&there");
            // The expected message shows the & in the link text turned into a space.
            Assert.Equal("[alert] hello: Hi there (ok)", await AppHost.AnswerAsync(null));
        }

        [Fact]
        public async Task LinkOnOtherHostIsIgnored()
        {
            var before = EvsaTra.Host.Program.PendingDialogs;
            await OpenLink("https://other.example/hello/Hi");
            // A further round trip through the host gives any dialog raised by the link time to be
            // counted before the comparison.
            await AppHost.Run(() => true);
            Assert.Equal(before, EvsaTra.Host.Program.PendingDialogs);
        }
    }
}
