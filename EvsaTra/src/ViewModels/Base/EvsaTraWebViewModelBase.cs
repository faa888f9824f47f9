/*
 * Holds a page URL for a web view and, once the page has appeared, publishes it so the view loads
 * it. Url can be assigned before the page appears; its change notice is held back until
 * OnAppearingAsync has checked network status and set IsReady. Then Url is raised once more and
 * copied into SourceUrl.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;

namespace EvsaTra.ViewModels.Base
{
    public class EvsaTraWebViewModelBase : EvsaTraViewModelBase
    {
        private bool isReady;
        private string url;
        private string sourceUrl;

        protected bool IsReady
        {
            get => isReady;
            private set
            {
                if (isReady == value) return;
                isReady = value;
                RaisePropertyChanged(nameof(IsReady));
            }
        }

        public EvsaTraWebViewModelBase(ILoggerFactory loggerFactory) : base(loggerFactory) { }

        public string Url
        {
            get => url;
            set
            {
                url = value;
                // Before the first appearance a new value is stored silently; OnAppearingAsync
                // raises it later.
                if (IsReady) RaisePropertyChanged(nameof(Url));
            }
        }

        public string SourceUrl
        {
            get => sourceUrl;
            set
            {
                if (string.Equals(sourceUrl, value, StringComparison.Ordinal))
                    return;
                sourceUrl = value;
                RaisePropertyChanged(nameof(SourceUrl));
            }
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);
            NetworkStatusService.NotifyIfNoInternetConnectionAvailable();

            // IsReady is set before the Url check, so any Url set after this point notifies at
            // once.
            IsReady = true;
            if (!string.IsNullOrEmpty(Url))
            {
                RaisePropertyChanged(nameof(Url));
                // SourceUrl ignores an ordinally equal value, so re-appearing with the same Url
                // does not raise SourceUrl again, though Url itself is raised at the line above.
                SourceUrl = Url;
            }
        }
    }
}
