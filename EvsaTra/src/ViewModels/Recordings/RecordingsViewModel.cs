/*
 * Backs the recordings list with a sorted-insert helper for lists and a view model that fills
 * Items from the local database or the file service, filters them by date and syncs them with the
 * server. OnAppearingAsync maps the database rows into Items and may start a silent seven-day
 * sync. SyncActivities pulls from ActivityService, reloads the database and merges new rows into
 * Items with the sorted insert. Loading and filtering replace Items as a whole, while deletes and
 * sync merges edit it in place and raise the change notifications by hand. A message subscription
 * removes entries that the detail view deletes.
 */
using GalaSoft.MvvmLight.Command;
using Xamarin.Essentials;
using AutoMapper;
using EvsaTra.Helper;
using EvsaTra.Import;
using EvsaTra.Interfaces;
using EvsaTra.Models;
using EvsaTra.ViewModels.Settings;
using EvsaTra.ViewModels.Viewmodels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.CommunityToolkit;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using System.Collections;
using System.Threading;
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Messaging;
using EvsaTra.Common.Persistence;
using EvsaTra.Config;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.Base;
using Xamarin.Forms.Internals;

namespace EvsaTra.ViewModels.Recordings
{
    /// <summary>
    /// Inserts a value into a list that is already sorted in ascending order, using binary search
    /// instead of re-sorting; the generic and non-generic overloads run the same algorithm.
    /// </summary>
    public static class IListInsertIntoSortedListExtensions
    {
        public static void InsertIntoSortedList<T>(this IList<T> list, T value) where T : IComparable<T>
        {
            InsertIntoSortedList(list, value, (a, b) => a.CompareTo(b));
        }

        /// <summary>
        /// Searches the half-open range [iFirst, iLast). When it finds an equal element it inserts
        /// directly before it; otherwise the range narrows until iFirst is the first position
        /// holding a greater element. Example with list 1,3,5 and value 4: index 1 holds 3 &lt; 4,
        /// so iFirst becomes 2; index 2 holds 5 &gt; 4, so iLast becomes 2; the loop ends and 4 is
        /// inserted at index 2.
        /// </summary>
        public static void InsertIntoSortedList<T>(this IList<T> list, T value, Comparison<T> comparison)
        {
            var iFirst = 0;
            var iLast = list.Count;
            while (iLast > iFirst)
            {
                // Taking the middle as an offset from iFirst avoids the int overflow that (iFirst
                // + iLast) / 2 could hit on very large lists.
                var iMiddle = iFirst + (iLast - iFirst) / 2;
                var middle = list[iMiddle];

                var comparisonResult = comparison(middle, value);
                if (comparisonResult == 0)
                {
                    list.Insert(iMiddle, value); // value already exists in list, inserts value before value already in list.
                    return;
                }

                if (comparisonResult < 0)
                {
                    iFirst = iMiddle + 1;
                }
                else
                {
                    iLast = iMiddle;
                }
            }

            // An empty list skips the loop and inserts at index 0; a value larger than every
            // element leaves iFirst equal to Count, so it is appended.
            list.Insert(iFirst, value);
        }


        /// <summary>
        /// Same binary-search insert for a non-generic IList, comparing with IComparable.CompareTo.
        /// </summary>
        public static void InsertIntoSortedList(this IList list, IComparable value)
        {
            InsertIntoSortedList(list, value, (a, b) => a.CompareTo(b));
        }

        public static void InsertIntoSortedList(this IList list, IComparable value, Comparison<IComparable> comparison)
        {
            int iFirst = 0;
            int iLast = list.Count;
            while (iLast > iFirst)
            {
                int iMiddle = iFirst + (iLast - iFirst) / 2;
                // Each probed element is cast to IComparable, so an element that does not
                // implement it throws InvalidCastException.
                IComparable middle = (IComparable) list[iMiddle];

                int comparisonResult = comparison(middle, value);
                if (comparisonResult == 0)
                {
                    list.Insert(iMiddle, value); // value already exists in list, inserts value before value already in list.
                    return;
                }

                if (comparisonResult < 0)
                {
                    iFirst = iMiddle + 1;
                }
                else
                {
                    iLast = iMiddle;
                }
            }

            list.Insert(iFirst, value);
        }
    }

    public class RecordingsViewModel : EvsaTraViewModelBase
    {
        #region private Variable

        /// <summary>
        /// Source for RefreshWithView and FilterActivity. Only the provider constructor assigns it,
        /// so it is null when the view model is built from the logger factory alone.
        /// </summary>
        readonly IFileService fileService;
        /// <summary>
        /// Kept so SyncSettings can hand it to the settings view model.
        /// </summary>
        readonly ServiceProvider provider;
        readonly MergeCSVService mergeCSVService;

        #endregion private Variable

        #region constructor

        /// <summary>
        /// Chains to the logger-factory constructor first, so Items and the deletion subscription
        /// exist before the commands are built and an auto-sync starts.
        /// </summary>
        public RecordingsViewModel(ServiceProvider provider, ILoggerFactory loggerFactory) : this(loggerFactory)
        {
            fileService = provider.FileService;
            this.provider = provider;
            this.mergeCSVService = new(provider);
            initCommand();
            // Not awaited: the constructor returns while a started synchronization may still be
            // running.
            SyncOnLoad();
        }

        #endregion constructor

        #region public Commands

        public ICommand SynchronizationCommand { get; set; }

        public ICommand SyncSettingsCommand { get; set; }

        public ICommand DeleteItemsCommand { get; set; }

        /// <summary>
        /// Filteroption
        /// </summary>
        public ICommand FilterAllCommand { get; set; }
        public ICommand FilterTodayCommand { get; set; }
        public ICommand FilterYesterdayCommand { get; set; }
        public ICommand FilterLastWeekCommand { get; set; }
        public ICommand FilterOlderThanWeekCommand { get; set; }
        public ICommand FilterCustomCommand { get; set; }


        public ICommand SyncToday { get; set; }
        public ICommand SyncYesterday { get; set; }
        public ICommand SyncOlderThanWeek { get; set; }
        public ICommand SyncCustom { get; set; }


        #endregion public Commands

        #region public Properties

        private RecordingItem _selectedItem { get; set; }

        /// <summary>
        /// The setter always raises PropertyChanged, even when the value is unchanged; SyncSettings
        /// needs a non-null selection before it navigates.
        /// </summary>
        public RecordingItem SelectedItem { get => _selectedItem; set { _selectedItem = value; RaisePropertyChanged(); } }
        #endregion public Properties

        #region public Methods

        /// <summary>
        /// Syncs only when the AutoSyncRecordings key exists in the application properties and
        /// holds true; a missing key means no sync.
        /// </summary>
        private async void SyncOnLoad()
        {
            if (App.Current.Properties.ContainsKey(Constants.AutoSyncRecordings))
            {
                bool autoSync = (bool)App.Current.Properties[Constants.AutoSyncRecordings];
                if (autoSync)
                    await Synchronization();
            }
        }

        /// <summary>
        /// Sets IsBusy for the whole run and clears it in finally. A failure is logged and shown as
        /// a snackbar instead of rethrown, and Items stays as it was because RefreshWithView runs
        /// only after a successful sync.
        /// </summary>
        private async Task Synchronization(bool isSwipe = false)
        {
            IsBusy = true;
            try
            {
                await fileService.Synchronization();
                RefreshWithView();
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Error synchronizing recordings");
                Snackbar.ShowError(AppResources.RecordingsSyncActivitiesError);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void RefreshWithView()
        {
            // Replaces the collection with a copy of the file service's items, which goes through
            // the Items setter and its notifications.
            Items = new(fileService.Items);
        }

        /// <summary>
        /// Called once from the provider constructor. The command properties raise no change
        /// notification, so they must be set before any binding reads them.
        /// </summary>
        private void initCommand()
        {

            SynchronizationCommand = new AsyncCommand(() => Synchronization(false));
            SyncSettingsCommand = new AsyncCommand(SyncSettings);
            DeleteItemsCommand = new AsyncCommand(DeleteItems);

            /// Filteroptionen
            FilterAllCommand = new Command(() => FilterActivity(RecordingFilter.ALL));
            FilterTodayCommand = new Command(() => FilterActivity(RecordingFilter.TODAY));
            FilterYesterdayCommand = new Command(() => FilterActivity(RecordingFilter.YESTERDAY));
            FilterLastWeekCommand = new Command(() => FilterActivity(RecordingFilter.LASTWEEK));
            FilterOlderThanWeekCommand = new Command(() => FilterActivity(RecordingFilter.OLDERTHANWEEK));
            FilterCustomCommand = new AsyncCommand(FilterActivityCustom);

            ///Merge csv
            SyncToday = new AsyncCommand(() => mergeCSVService.mergeCSV(DateTime.Now, DateTime.Now));
            // Today and yesterday pass the same date as start and end, so each merge covers a
            // single day.
            SyncYesterday = new AsyncCommand(() => mergeCSVService.mergeCSV(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(-1)));
            // This window runs from 49 to 8 days back, the same range as the OLDERTHANWEEK filter.
            SyncOlderThanWeek = new AsyncCommand(() => mergeCSVService.mergeCSV(DateTime.Now.AddDays(-49), DateTime.Now.AddDays(-8)));
            SyncCustom = new AsyncCommand(syncMergeCustom);
        }

        /// <summary>
        /// Offers fixed dd.MM.yyyy strings in two action sheets and returns without merging if
        /// either sheet is dismissed.
        /// </summary>
        private async Task syncMergeCustom()
        {
            string startDateData = await App.Current.MainPage.DisplayActionSheet("Startdatum", null, null, "01.01.2021", "02.01.2021");
            string endDateData = await App.Current.MainPage.DisplayActionSheet("Enddatum", null, null, "01.01.2021", "02.01.2021");
            if (string.IsNullOrEmpty(startDateData) || string.IsNullOrEmpty(endDateData))
                return;

            // Splits the text on dots and reads parts 2, 1 and 0 as year, month and day, e.g.
            // "02.01.2021" becomes 2 January 2021.
            DateTime startDateTime = new DateTime(Convert.ToInt32(startDateData.Split('.')[2]), Convert.ToInt32(startDateData.Split('.')[1]), Convert.ToInt32(startDateData.Split('.')[0]));
            DateTime endDateTime = new DateTime(Convert.ToInt32(endDateData.Split('.')[2]), Convert.ToInt32(endDateData.Split('.')[1]), Convert.ToInt32(endDateData.Split('.')[0]));
            await mergeCSVService.mergeCSV(startDateTime, endDateTime);
        }

        private async Task FilterActivityCustom()
        {
        }

        /// <summary>
        /// Always rebuilds Items from the file service's full list, so filters never stack; ALL and
        /// any value without its own case fall through to the unfiltered copy.
        /// </summary>
        private void FilterActivity(RecordingFilter filter)
        {
            List<RecordingItem> result;
            var source = fileService.Items;

            switch (filter)
            {
                case RecordingFilter.TODAY:
                    // Compares calendar dates only, so any start time today matches.
                    result = new List<RecordingItem>(source.Where(x => x.Start.Date == DateTime.Now.Date));
                    break;
                case RecordingFilter.YESTERDAY:
                    result = new List<RecordingItem>(source.Where(x => x.Start.Date == DateTime.Now.AddDays(-1).Date));
                    break;
                case RecordingFilter.LASTWEEK:
                    // A rolling window of the past 7 × 24 hours up to now, not calendar days; a
                    // start 7 days and 1 minute ago is excluded.
                    result = new List<RecordingItem>(source.Where(x => x.Start >= DateTime.Now.AddDays(-7) && x.Start <= DateTime.Now));
                    break;
                case RecordingFilter.OLDERTHANWEEK:
                    // Starts between 49 and 8 days ago; anything older than 49 days matches only
                    // the ALL filter.
                    result = new List<RecordingItem>(source.Where(x => x.Start >= DateTime.Now.AddDays(-49) && x.Start <= DateTime.Now.AddDays(-8)));
                    break;
                default:
                    result = new List<RecordingItem>(source);
                    break;
            }
            Items = new ObservableCollection<RecordingItem>(result);

        }

        /// <summary>
        /// Waits for a bool answer to the confirm-all-delete message on the main page; only true
        /// deletes every item in the file service and refreshes the list.
        /// </summary>
        private async Task DeleteItems()
        {
            var confirmation = await Xamarin.Forms.MessagingCenter.Instance.Ask<bool>(App.Current.MainPage, Constants.MsgConfirmAllDelete);
            if (confirmation)
            {
                await fileService.DeleteAllItems();
                RefreshWithView();
            }
        }



        /// <summary>
        /// Does nothing without a selection; otherwise pushes a SettingsViewmodel for the selected
        /// item onto the main page's navigation stack.
        /// </summary>
        private async Task SyncSettings()
        {
            if (SelectedItem is null)
                return;

            await App.Current.MainPage.Navigation.PushAsync(new SettingsViewmodel(SelectedItem, provider));
        }
        #endregion public Methods

        /// <summary>
        /// Handle of the subscription to the detail view's deletion message; Dispose releases it.
        /// </summary>
        private IDisposable activityDeleteDisposable;

        /// <summary>
        /// Also reached through the provider constructor. It starts Items as an empty collection,
        /// so Items is never null after construction, and subscribes ActivityDeleted to deletions
        /// from RecordingsDetailViewModel.
        /// </summary>
        [Core.Annotations.Preserve]
        public RecordingsViewModel(ILoggerFactory loggerFactory) : base(loggerFactory)
        {
            Items = new ObservableCollection<RecordingItem>();
            activityDeleteDisposable = MessagingCenter.Subscribe<RecordingsDetailViewModel, string>
                (this, RecordingsDetailViewModel.ActivityDeletedMessageDefinition, ActivityDeleted);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            
            // Ends deliveries to ActivityDeleted once the view model is disposed.
            activityDeleteDisposable.Dispose();
        }

        private void ActivityDeleted(RecordingsDetailViewModel sender, string activityId)
        {
            // Finds the item by id and removes it in place; an unknown id gives index -1 and
            // nothing is removed.
            var index = Items.IndexOf(x => x.Id == activityId);
            if(index >= 0)
                Items.RemoveAt(index);
        }

        private ObservableCollection<RecordingItem> items;

        public ObservableCollection<RecordingItem> Items
        {
            get => items;
            private set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning the same instance does nothing, while any new collection, even one
                // with equal contents, replaces it.
                if (Equals(Items, value))
                    return;
                items = value;
                // HasItems is derived from Items, so both notifications are raised on each
                // replacement.
                RaisePropertyChanged(nameof(HasItems));
                RaisePropertyChanged(nameof(Items));
            }
        }


        /// <summary>
        /// CreateAsyncCommand is called on every read of the property. A null item is ignored;
        /// otherwise Shell navigates to the details route with the item's id in the query.
        /// </summary>
        public ICommand TapRecord => CreateAsyncCommand<RecordingItem>(async x =>
        {
            if (x != null)
                await Shell.Current.GoToAsync($"//recordings/details?activityId={x.Id}");
        });

        /// <summary>
        /// When the last server sync started; null until the first one. OnAppearingAsync uses it to
        /// keep automatic syncs at least 5 minutes apart.
        /// </summary>
        private DateTime? lastSync;

        public ICommand SyncLastWeek
        {
            get
            {
                // !IsBusy is evaluated when the property is read, not when the command runs.
                return CreateAsyncCommand(async () => { await SyncActivities(TimeSpan.FromDays(7)); },
                    !IsBusy, nameof(SyncLastWeek));
            }
        }

        public ICommand SyncActivitiesCommand =>
            CreateAsyncCommand(async () =>
                {
                    try 
                    {
                        string[] options =
                        {
                            AppResources.TimeRangeLastWeek,
                            AppResources.TimeRangeLastYear,
                            AppResources.TimeRangeAll
                        };
                        var selected = await Dialogs.ActionSheetAsync(AppResources.CommonSync, AppResources.CommonCancel, null, null, options);

                        // Array.IndexOf maps the chosen label back to its position; cancelling or
                        // dismissing yields -1, which hits default and returns without syncing.
                        int index = Array.IndexOf(options, selected);

                        TimeSpan duration;
                        switch (index)
                        {
                            case 0:
                                duration = TimeSpan.FromDays(7);
                                break;
                            
                            case 1:
                                duration = TimeSpan.FromDays(365);
                                break;
                            
                            case 2:
                                // 36500 days, about a century, stands for "all".
                                duration = TimeSpan.FromDays(36500);
                                break;
                            default:
                                return;
                        }

                        await SyncActivities(duration);
                    }
                    finally
                    {
                        // Clears IsBusy even when the user cancels before SyncActivities sets it.
                        IsBusy = false;
                    }
                },
                !IsBusy, nameof(SyncActivitiesCommand));

        public ICommand DeleteCommand => CreateAsyncCommand<RecordingItem>(async x =>
        {
            // A null item counts as a failure and shows the error snackbar. The item is removed
            // from Items only after ActivityService reports that the server delete succeeded.
            var success = x != null;
            if (success) 
                success = await ActivityService.DeleteActivity(x.Id);

            if (success)
            {
                Snackbar.ShowSuccess(AppResources.RecordingsDeleteSuccess);
                Items.Remove(x);
                RaisePropertyChanged(nameof(Items));
                RaisePropertyChanged(nameof(HasItems));
            }
            else
                Snackbar.ShowError(AppResources.RecordingsDeleteError);
        });

        /// <summary>
        /// Flow: busy flag, connectivity check, optional progress dialog, server sync, then a
        /// database reload merged into Items. silent suppresses the dialog, progress updates and
        /// result snackbars.
        /// </summary>
        private async Task SyncActivities(TimeSpan duration, bool silent = false)
        {
            IsBusy = true;
            
            // A false result ends the sync early, with IsBusy cleared and no result snackbar.
            if (!NetworkStatusService.NotifyIfNoInternetConnectionAvailable())
            {
                IsBusy = false;
                return;
            }

            IProgressDialog progressDialog = null;

            var result = false;
            try
            {
                // Set before the server call, so a failed attempt also delays the next automatic
                // sync by 5 minutes.
                lastSync = DateTime.Now;
                var cts = new CancellationTokenSource();
                if (!silent)
                {
                    progressDialog = Dialogs.Progress(new ProgressDialogConfig
                    {
                        Title = AppResources.RecordingsSyncingActivities,
                        IsDeterministic = false,
                        CancelText = AppResources.CommonCancel,
                        OnCancel = () =>
                        {
                            IsBusy = false;
                            // Cancelling clears IsBusy at once and cancels the token passed to
                            // SyncAllActivities.
                            cts.Cancel();
                        }
                    });

                    progressDialog.PercentComplete = 10;
                }

                void OnProgress(SyncProgress progress)
                {
                    if (silent)
                        return;

                    Device.InvokeOnMainThreadAsync(() =>
                    {
                        if (progress.Direction == SyncDirection.Pull)
                        {
                            // Pull progress maps onto 10–60 percent: index 3 of 12 gives 10 + 0.25
                            // × 50 = 22.5, shown as 22. Multiplying Total by 1.0 avoids integer
                            // division. Any other direction jumps straight to 80.
                            var percent = 10 + (progress.Index / (progress.Total * 1.0)) * 50.0;
                            if (progressDialog != null)
                                progressDialog.PercentComplete = (int) percent;
                        }
                        else
                        {
                            if (progressDialog != null)
                                progressDialog.PercentComplete = 80;
                        }
                    });
                }

                // Passes tomorrow as the reference time and the duration plus one day, so 7 days
                // becomes 8.
                result = await ActivityService.SyncAllActivities(DateTimeOffset.Now.AddDays(1), duration.Add(TimeSpan.FromDays(1)), cts.Token, new Progress<SyncProgress>(OnProgress));

                //update the Items List with the received values
                var itemsFromDb = await LoadItemsFromDatabase(CancellationToken.None, MapperFactory());
                // Contains uses RecordingItem's equality. The query is lazy and runs inside the
                // insert loop below, so an item inserted there already counts as contained for
                // later rows.
                var newItems = itemsFromDb.Where(x => !Items.Contains(x));

                // Mark all item which already are in the sqlite db as IsSync.
                foreach (var recordingItem in Items.Where(x => itemsFromDb.Contains(x)))
                {
                    recordingItem.IsSync = true;
                }
                // Insert the new items to the list which don't exist already.
                foreach (var recordingItem in newItems)
                {
                    // Binary-search insert ordered by RecordingItem's comparison; it assumes Items
                    // is already sorted the same way.
                    Items.InsertIntoSortedList(recordingItem);
                }
                // In-place inserts and IsSync flags do not replace the collection, so both
                // notifications are raised explicitly.
                RaisePropertyChanged(nameof(Items));
                RaisePropertyChanged(nameof(HasItems));
            }
            catch (Exception e)
            {
                // The exception is only logged. result keeps the value it had when the exception
                // was thrown, which decides the snackbar below.
                Logger.LogError(e, "Error syncing activities");
            }
            finally
            {
                if (progressDialog != null)
                {
                    progressDialog.PercentComplete = 100;
                    progressDialog.Hide();
                }
            }


            // Cleared after the dialog is hidden, on both success and failure.
            IsBusy = false;

            if (!silent)
            {
                if (result)
                    Snackbar.ShowSuccess(AppResources.RecordingsSyncActivitesSuccess);
                else
                    Snackbar.ShowError(AppResources.RecordingsSyncActivitiesError);
            }
        }


        public bool HasItems => Items?.Count > 0;

        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            try
            {
                var mapper = MapperFactory();

                var list = await LoadItemsFromDatabase(arg, mapper);

                // The list is replaced only when Items is empty or the row count differs, so
                // changed rows with the same count keep the current list; a replacement sorts by
                // StartDate, newest first.
                if (Items.Count == 0 || list.Count != Items.Count)
                {
                    Items = new ObservableCollection<RecordingItem>(list.OrderByDescending(x => x.StartDate));
                }

                RaisePropertyChanged(nameof(Items));
                RaisePropertyChanged(nameof(HasItems));

                // An automatic sync needs internet, the UseAutomaticSync setting, Wi-Fi and at
                // least 5 minutes since the last sync; it then runs silently over the last 7 days.
                if (NetworkStatusService.IsInternetConnectionAvailable && AppSettings.UseAutomaticSync && NetworkStatusService.IsWifiInternetConnectionAvailable)
                {
                    if (!lastSync.HasValue || (DateTime.Now - lastSync.Value) >= TimeSpan.FromMinutes(5))
                        await SyncActivities(TimeSpan.FromDays(7), true);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Failed to load/refresh Records");
                Snackbar.ShowError(AppResources.RecordingsLoadRecordingsError);
            }
            finally
            {
                // IsBusy is cleared on every exit, including after a silent sync or a load
                // failure.
                IsBusy = false;
            }
        }

        private async Task<List<RecordingItem>> LoadItemsFromDatabase(CancellationToken arg, IMapper mapper)
        {
            // Runs the query and the mapping on a thread-pool thread. The token only stops the
            // task from starting when it is already cancelled; it is not passed to the query.
            return await Task.Run(async () =>
            {
                // DataAccess.Instance is awaited to get the access object, and then its query is
                // awaited.
                var activities = await (await DataAccess.Instance).GetActivitiesRecord();

                var list = new List<RecordingItem>();
                foreach (var activity in activities)
                {
                    list.Add(mapper.Map<RecordingItem>(activity));
                }

                return list;
            }, arg);
        }
    }
}
