/*
 * Points the web view at the fixed dashboard address on every appearance.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Base;

namespace EvsaTra.ViewModels.WebViews;

public class DashboardWebViewModel : EvsaTraWebViewModelBase
{
    [Preserve]
    public DashboardWebViewModel(
        ILoggerFactory loggerFactory)
        : base(loggerFactory)
    {
    }

    public override async Task OnAppearingAsync(CancellationToken arg)
    {
        // Url is assigned before the base OnAppearingAsync runs.
        this.Url = AppConstants.DashboardWebViewUrl;

        await base.OnAppearingAsync(arg);
    }
}
