/*
 * Builds the address a web view loads for one activity. It uses a per-user shared page when both
 * ids are known, and otherwise the activity page with the id in the fragment.
 */
using System;
using Microsoft.Extensions.Logging;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.ViewModels.Base;

namespace EvsaTra.ViewModels.WebViews;

public class ActivitiesWebViewModel : EvsaTraWebViewModelBase
{
    private string activityId;

    private string userId;

    private string title;

    [Preserve]
    public ActivitiesWebViewModel(
        ILoggerFactory loggerFactory)
        : base(loggerFactory)
    {
    }

    public string Title
    {
        get => this.title;
        set
        {
            if (string.Equals(this.title, value, StringComparison.Ordinal))
            {
                return;
            }

            this.title = value;
            this.RaisePropertyChanged(nameof(Title));
        }
    }

    /// <summary>
    /// Both ids are stored before the URL is recomputed. If activityId is null or empty, Url keeps
    /// its previous value.
    /// </summary>
    public void LoadActivity(string activityId, string userId)
    {
        this.activityId = activityId;
        this.userId = userId;

        this.UpdateURL();
    }

    private void UpdateURL()
    {
        if (!string.IsNullOrEmpty(this.activityId) && !string.IsNullOrEmpty(this.userId))
        {
            // For userId "u1" and activityId "a9", the path "activities/Shared/mobile/u1/a9" is
            // resolved against the base. Under Uri rules, the base path must end in "/" for its
            // last segment to be kept.
            this.Url = new Uri(
                    AppConstants.EvsaTraBaseUri,
                    $"activities/Shared/mobile/{this.userId}/{this.activityId}")
                .ToString();
        }
        else if (!string.IsNullOrEmpty(this.activityId))
        {
            this.Url = new Uri(
                    AppConstants.EvsaTraBaseUri,
                    $"activities/mobile/#!?acid={this.activityId}")
                .ToString();
        }
    }
}
