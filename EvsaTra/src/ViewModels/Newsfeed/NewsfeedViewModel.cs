/*
 * Shows the user's newsfeed as a paged list that fills on first appearance, refreshes from offset
 * zero and appends further pages on demand. GetNewsFeedAsync is the single loader: it reads the
 * page at currentIndex, clears the list only for the first page, and advances currentIndex by the
 * number of items it received. IsBusy, CanLoadMore and the collection's contents drive the command
 * enablement and the empty-state flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Api.Models.Feed;
using EvsaTra.Core.Annotations;
using ZiP.App.Mvvm.Input;
using EvsaTra.ViewModels.Base;
using Xamarin.Forms;

namespace EvsaTra.ViewModels.Newsfeed
{
    public class NewsfeedViewModel : EvsaTraViewModelBase
    {
        [Preserve]
        public NewsfeedViewModel(ILoggerFactory loggerFactory) : base(loggerFactory)
        {
        }

        public ICommand TapItem => CreateCommand<Feed>(async x =>
        {
            if (x != null)
                await Shell.Current.GoToAsync($"//newsfeed/details?activityId={x.ActivityId};{(x.ActivityOwner ? "" : x.UserId)};{x.Name}");
        });

        private Feed feed;

        public Feed Feed
        {
            get => feed;
            set
            {
                if (Equals(Feed, value))
                    return;
                feed = value;
                RaisePropertyChanged(nameof(Feed));
            }
        }


        /// <summary>
        /// Offset of the next page to request, which is also the number of items loaded since the
        /// last refresh; zero means nothing has been loaded yet.
        /// </summary>
        private int currentIndex = 0;

        private ObservableCollection<Feed> newsfeedCollection = new ObservableCollection<Feed>();

        public ObservableCollection<Feed> NewsfeedCollection
        {
            get => newsfeedCollection;
            set
            {
                if (Equals(NewsfeedCollection, value))
                    return;
                newsfeedCollection = value;
                RaisePropertyChanged(nameof(ShowEmptyMessage));
                RaisePropertyChanged(nameof(NewsfeedCollection));
            }
        }


        /// <summary>
        /// Computed, so it raises no change event by itself and the loader raises it by hand after
        /// every change to IsBusy or the list.
        /// </summary>
        public bool ShowEmptyMessage => !IsBusy && !NewsfeedCollection.Any();

        [CommandDependsOn(nameof(IsBusy))]
        public ICommand RefreshCommand => CreateCommand(async () =>
        {
            // Resetting the offset makes the loader clear the list and replace it with the first
            // page.
            currentIndex = 0;
            await GetNewsFeedAsync(CancellationToken.None);
        }, () => !IsBusy);

        [CommandDependsOn(nameof(CanLoadMore), nameof(IsBusy))]
        public ICommand LoadMoreCommand => CreateCommand(async () => { await GetNewsFeedAsync(CancellationToken.None); },
            () => CanLoadMore && !IsBusy);

        private bool canLoadMore;

        public bool CanLoadMore
        {
            get => canLoadMore;
            set
            {
                if (canLoadMore == value)
                    return;
                canLoadMore = value;
                // Raised for the command as well so that bound controls re-query LoadMoreCommand's
                // can-execute state.
                RaisePropertyChanged(nameof(LoadMoreCommand));
                RaisePropertyChanged(nameof(CanLoadMore));
            }
        }


        /// <summary>
        /// Page size sent to the client, 10 items per request by default.
        /// </summary>
        private int loadCount = 10;

        public int LoadCount
        {
            get => loadCount;
            set
            {
                if (loadCount == value)
                    return;
                loadCount = value;
                RaisePropertyChanged(nameof(LoadCount));
            }
        }

        public ICommand StartRecording => CreateCommand(() => { Shell.Current.GoToAsync("//cockpit"); });


        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            NetworkStatusService.NotifyIfNoInternetConnectionAvailable();
            
            // Loads only while the offset is still zero, so coming back to the page keeps the
            // loaded items, and a first load that got no items or failed is retried.
            if (currentIndex == 0)
                await GetNewsFeedAsync(CancellationToken.None);
        }

        private async Task GetNewsFeedAsync(CancellationToken token)
        {
            IsBusy = true;

            // Without a connection the loader returns at once but still clears IsBusy, so the
            // commands are enabled again.
            if (!NetworkStatusService.IsInternetConnectionAvailable)
            {
                IsBusy = false;
                return;
            }

            try
            {
                var response = await Client.GetNewsFeedAsync(currentIndex, LoadCount, token);



                if (response != null)
                {
                    if (currentIndex == 0)
                        NewsfeedCollection.Clear();

                    // For example, two pages of 10 items bring the offset to 20, and the next call
                    // requests items from 20 on.
                    currentIndex += response.Length;

                    // A page with no items ends paging, and any page with items keeps paging open
                    // even if it is shorter than LoadCount.
                    if (response.Length == 0)
                        CanLoadMore = false;
                    else
                        CanLoadMore = true;

                    foreach (var feedItem in response)
                    {
                        NewsfeedCollection.Add(feedItem);
                    }
                }
                else
                {
                    CanLoadMore = false;
                }

                RaisePropertyChanged(nameof(ShowEmptyMessage));
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so the list, the offset and CanLoadMore keep
                // their earlier values.
                Logger.LogWarning(e, "Couldn't get Newsfeed");
            }

            IsBusy = false;
            RaisePropertyChanged(nameof(ShowEmptyMessage));
        }
    }
}
