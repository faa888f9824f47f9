/*
 * Shows the training page in a web view; the URL is assigned before the base appearing logic runs,
 * so it is already in place there.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Base;

namespace EvsaTra.ViewModels.WebViews
{
    public class TrainingWebViewModel : EvsaTraWebViewModelBase
    {
        [Preserve]
        public TrainingWebViewModel(ILoggerFactory loggerFactory) : base(loggerFactory)
        {
        }

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            Url = AppConstants.TrainingWebViewUrl;
            await base.OnAppearingAsync(arg);
        }
    }
}
