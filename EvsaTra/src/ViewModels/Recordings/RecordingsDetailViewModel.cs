/*
 * Backs the detail screen for one recorded activity. On appearing with an ActivityId set, it loads
 * the activity, its positions and its media from the local DataAccess store, then derives
 * running-distance positions, a header, key figures, image sources and an elevation chart from the
 * loaded Activity. The options menu and the refresh command lead to portal view, sync, adding
 * images or deletion; a successful sync or remote image push calls LoadActivity again. The Has*
 * flags are computed from Activity and the chart fields, so the setters of those fields raise the
 * matching flag as well.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using Microcharts;
using Microsoft.Extensions.Logging;
using EvsaTra.Common.Messaging;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using EvsaTra.Resources;
using EvsaTra.Services;
using EvsaTra.ViewModels.Base;
using EvsaTra.Views;
using EvsaTra.Views.Common;
using EvsaTra.Views.WebViews;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using SportPortal.Core.Equipment;
using Xamarin.Forms;

namespace EvsaTra.ViewModels.Recordings
{
    public class RecordingsDetailViewModel : EvsaTraViewModelBase
    {
        /// <summary>
        /// Sent with the deleted activity's Id once ActivityService reports a successful delete, so
        /// other listeners can drop that activity.
        /// </summary>
        public static readonly MessageDefinition<RecordingsDetailViewModel, string> ActivityDeletedMessageDefinition = new MessageDefinition<RecordingsDetailViewModel, string>();
        /// <summary>
        /// Cleared and refilled by UpdateMedia; the instance itself is never replaced, so bindings
        /// stay attached.
        /// </summary>
        public ObservableCollection<ImageSource> Media { get; } = new ObservableCollection<ImageSource>();
        private Activity activity;
        /// <summary>
        /// Each item pairs the cumulative distance up to a position with that position, built in
        /// timestamp order by LoadActivity.
        /// </summary>
        private List<Tuple<double, ActivityPosition>> positions;
        private string title;
        private bool isRefreshing;
        private string activityId;

        /// <summary>
        /// Cancelling the picker returns without any message, while a failed pick or an activity
        /// without Id shows an error. Otherwise the media is saved locally first and then pushed to
        /// the remote service. Every exception inside the try is caught and logged, so HideLoading
        /// at the end runs after both the success path and the failure path.
        /// </summary>
        private async Task AddMediaAsync()
        {
            var result = await MediaService.PickOrCaptureMultipleAsync();
            if (result == null || result.IsCanceled)
            {
                return;
            }

            if (!result.IsOk || Activity?.Id == null)
            {
                Snackbar.ShowError(AppResources.MediaAddError);
                return;
            }

            Dialogs.ShowLoading(AppResources.Image_Sync_InProgress);
            try
            {
                var updated = await ActivityMediaService.SaveActivityMedia(Activity.Id, result.Value);
                var remoteUpdated =
                    await ActivityService.PushActivityMedia(Activity.Id);
                // The local image list is refreshed whenever local rows were saved, even if the
                // remote push then fails; only a successful push triggers the full reload.
                if (updated > 0)
                {
                    UpdateMedia();
                }

                if (remoteUpdated)
                {
                    Snackbar.ShowSuccess(AppResources.Image_Sync_Success);
                    await LoadActivity(Activity.Id);
                }
                else
                {
                    Snackbar.ShowError(AppResources.Image_Sync_Failure);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Error Synching Media");
                Snackbar.ShowError(AppResources.Image_Sync_Failure);
            }

            Dialogs.HideLoading();
        }

        public Activity Activity
        {
            get => activity;
            // HasRoute is derived from Activity.Positions, so it is raised together with Activity.
            set
            {
                if (Equals(activity, value))
                {
                    return;
                }

                activity = value;
                RaisePropertyChanged(() => HasRoute);
                RaisePropertyChanged(() => Activity);
            }
        }

        public List<Tuple<double, ActivityPosition>> Positions
        {
            get => positions;
            set
            {
                if (Equals(Positions, value))
                {
                    return;
                }

                positions = value;
                RaisePropertyChanged(() => Positions);
            }
        }

        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                RaisePropertyChanged(() => Title);
            }
        }


        private Chart elevationData;

        public Chart ElevationData
        {
            get => elevationData;
            // HasElevation reads ElevationData.Entries, so it is raised whenever the chart
            // instance changes.
            set
            {
                if (Equals(elevationData, value))
                {
                    return;
                }

                elevationData = value;
                RaisePropertyChanged(() => HasElevation);
                RaisePropertyChanged(() => ElevationData);
            }
        }


        private Chart speedData;

        public Chart SpeedData
        {
            get => speedData;
            set
            {
                if (Equals(speedData, value))
                {
                    return;
                }

                speedData = value;
                RaisePropertyChanged(() => HasSpeed);
                RaisePropertyChanged(() => SpeedData);
            }
        }

        private Chart heartrateData;

        public Chart HeartrateData
        {
            get => heartrateData;
            set
            {
                if (Equals(heartrateData, value))
                {
                    return;
                }

                heartrateData = value;
                RaisePropertyChanged(() => HasHeartrate);
                RaisePropertyChanged(() => HeartrateData);
            }
        }

        private Chart cadenceData;

        public Chart CadenceData
        {
            get => cadenceData;
            set
            {
                if (Equals(cadenceData, value))
                {
                    return;
                }

                cadenceData = value;
                RaisePropertyChanged(() => HasCadence);
                RaisePropertyChanged(() => CadenceData);
            }
        }

        private ObservableCollection<KeyfigureWithValue> keyfigures;

        public ObservableCollection<KeyfigureWithValue> Keyfigures
        {
            get => keyfigures;
            set
            {
                if (Equals(Keyfigures, value))
                {
                    return;
                }

                keyfigures = value;
                RaisePropertyChanged(() => Keyfigures);
            }
        }

        private ActivityHeaderModel activityHeader;

        public ActivityHeaderModel ActivityHeader
        {
            get => activityHeader;
            set
            {
                if (Equals(activityHeader, value))
                {
                    return;
                }

                activityHeader = value;
                RaisePropertyChanged(() => ActivityHeader);
            }
        }

        /// <summary>
        /// Runs Sync; Sync sets IsRefreshing to true while it works and back to false when it ends,
        /// whatever the outcome.
        /// </summary>
        public Command RefreshCommand { get; }
        /// <summary>
        /// Expression-bodied, so each read of the property builds a new command through
        /// CreateAsyncCommand.
        /// </summary>
        public ICommand ShowOptions => CreateAsyncCommand(ShowMenuOptions);

        public ICommand ShowGallery => CreateAsyncCommand(async () =>
        {
            // Uses each media item's stored MediaFilePath as is, without the iOS documents-folder
            // remapping that UpdateMedia applies.
            var images = Activity.Media.Select(x => new GalleryImage { Path = x.MediaFilePath });
            await Shell.Current.Navigation.PushModalAsync(new Gallery(images.ToList()));
        });

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                if (isRefreshing == value)
                {
                    return;
                }

                isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        /// <summary>
        /// True only if some position has both a non-zero Lat and a non-zero Lon; for example a
        /// position at (0, 13.4) does not count. A null Activity or null Positions gives false.
        /// </summary>
        public bool HasRoute => Activity?.Positions?.Any(x => x.Lat != 0 && x.Lon != 0) == true;
        /// <summary>
        /// Each Has* flag is false when the chart is null, has null Entries or has no entries.
        /// </summary>
        public bool HasElevation => ElevationData?.Entries?.Any() == true;
        public bool HasSpeed => SpeedData?.Entries?.Any() == true;

        public bool HasHeartrate => HeartrateData?.Entries?.Any() == true;

        public bool HasCadence => CadenceData?.Entries?.Any() == true;

        public string ActivityId
        {
            get => activityId;
            set
            {
                if (string.Equals(activityId, value, StringComparison.Ordinal))
                {
                    return;
                }

                activityId = value;
                RaisePropertyChanged(() => ActivityId);
            }
        }

        [Preserve]
        public RecordingsDetailViewModel(ILoggerFactory loggerFactory) : base(loggerFactory)
        {
            // The async lambda is passed to a plain Command, so exceptions escaping Sync are not
            // observed here; Sync catches its own.
            RefreshCommand = new Command(async () => { await Sync(); });
        }

        /// <summary>
        /// Reloads on every appearance, so data changed on other pages shows up on return. Nothing
        /// is loaded while ActivityId is null.
        /// </summary>
        public override async Task OnAppearingAsync(CancellationToken arg)
        {
            await base.OnAppearingAsync(arg);
            if (ActivityId != null)
            {
                await LoadActivity(ActivityId);
            }
        }

        /// <summary>
        /// The portal entry is offered only when the activity has a RemoteId. The chosen text is
        /// compared with the same localized strings, so a cancel or any other result matches no
        /// branch and nothing happens.
        /// </summary>
        private async Task ShowMenuOptions()
        {
            var actionMenu = new List<string>();
            if (Activity?.RemoteId != null)
            {
                actionMenu.Add(AppResources.SharedShowInPortal);
            }

            actionMenu.Add(AppResources.CommonSync);
            actionMenu.Add(AppResources.SharedAddImages);
            actionMenu.Add(AppResources.CommonDelete);
            var result = await Dialogs.ActionSheetAsync("", AppResources.CommonCancel, null, null, actionMenu.ToArray());
            if (result == AppResources.SharedShowInPortal)
            {
                if (Activity != null)
                {
                    // The page's ActivityId joins RemoteId and Name with ";;"; for example
                    // RemoteId "42" and Name "Morning ride" give "42;;Morning ride".
                    await Shell.Current.Navigation.PushAsync(new ActivityWebViewPage
                        { ActivityId = Activity.RemoteId + ";;" + Activity.Name });
                }
            }
            else if (result == AppResources.CommonSync)
            {
                // Only sets the flag; this method does not call Sync.
                IsRefreshing = true;
            }
            else if (result == AppResources.SharedAddImages)
            {
                await AddMediaAsync();
            }
            else if (result == AppResources.CommonDelete)
            {
                if (await Dialogs.ConfirmAsync(AppResources.Recordings_Detail_DeleteActivity))
                {
                    // Taken into a local before the awaited delete, so the Id sent in the message
                    // is that of the activity that was deleted even if Activity changes during the
                    // awaits.
                    var activityForDeletion = Activity;
                    if (activityForDeletion != null)
                    {
                        if (await ActivityService.DeleteActivity(activityForDeletion.Id))
                        {
                            // The page is popped before the success snackbar and the deletion
                            // message are sent.
                            await Shell.Current.Navigation.PopAsync();
                            Snackbar.ShowSuccess(AppResources.Activity_Deleted);
                            MessagingCenter.Send(this, ActivityDeletedMessageDefinition, activityForDeletion.Id);
                        }
                        else
                        {
                            Snackbar.ShowError(AppResources.Activity_Deleted_Failed);
                        }
                    }
                }
            }
        }

        private async Task Sync()
        {
            IsRefreshing = true;
            try
            {
                Snackbar.ShowInfo(AppResources.RecordingsSyncingActivities);
                // A null Activity takes the error branch, and so does a sync that returns false.
                // On success the activity is reloaded from the local store.
                if (Activity != null && await ActivityService.SyncActivity(Activity.Id))
                {
                    Snackbar.ShowSuccess(AppResources.RecordingsSyncActivitesSuccess);
                    await LoadActivity(Activity.Id);
                }
                else
                {
                    Snackbar.ShowError(AppResources.RecordingsSyncActivitiesError);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "Error syncing activity");
                Snackbar.ShowError(AppResources.RecordingsSyncActivitiesError);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Positions and Media are fetched separately and attached only when the activity row
        /// exists. When no activity is found, Activity becomes null and the page is popped without
        /// animation, followed by an error snackbar.
        /// </summary>
        public async Task LoadActivity(string activityId)
        {
            var dataAccess = await DataAccess.Instance;
            var loadedActivity = await dataAccess.GetActivityByIdAsync(activityId);
            if (loadedActivity != null)
            {
                loadedActivity.Positions = await dataAccess.GetActivityPositions(activityId);
                loadedActivity.Media = await dataAccess.GetActivityMedia(activityId);
            }

            Activity = loadedActivity;
            if (Activity != null)
            {
                Positions = new List<Tuple<double, ActivityPosition>>();
                // Positions are sorted by Timestamp before each position's Distance is summed, so
                // each tuple holds a running total; for example, distances 0, 5 and 7 give totals
                // 0, 5 and 12.
                var positionList = Activity.Positions.OrderBy(x => x.Timestamp).ToList();
                double distance = 0;
                foreach (var position in positionList)
                {
                    distance += position.Distance;
                    Positions.Add(Tuple.Create(distance, position));
                }
            }

            if (Activity != null)
            {
                Title = Activity.Name;
                // The header, key figures, images and chart all read the Activity set above, so
                // they must run after it is assigned.
                await CreateActivityHeader();
                CreateKeyfigures();
                UpdateMedia();
                // Only elevation is charted here. The explicit raises that follow fire even when
                // the setter found an equal chart and returned early.
                ElevationData = await CreateChart(x => x.Elevation);
                RaisePropertyChanged(() => ElevationData);
                RaisePropertyChanged(() => HasElevation);
            }
            else
            {
                await Shell.Current.Navigation.PopAsync(false);
                Snackbar.ShowError(AppResources.RecordingDetailLoadActivityError);
            }
        }

        /// <summary>
        /// Needs Activity and Activity.Media to be non-null. On iOS only the file name of the
        /// stored path is kept, and the image is loaded from the MyDocuments folder; items whose
        /// file name is null are skipped. Other platforms use the stored path as is.
        /// </summary>
        private void UpdateMedia()
        {
            Media.Clear();
            foreach (var item in Activity.Media)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    string appPath =
                        Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    var fileName = Path.GetFileName(item.MediaFilePath);
                    if (fileName != null)
                    {
                        var localPath = Path.Combine(appPath, fileName);
                        Media.Add(ImageSource.FromFile(localPath));
                    }
                }
                else
                {
                    Media.Add(ImageSource.FromFile(item.MediaFilePath));
                }
            }
        }

        private async Task CreateActivityHeader()
        {
            // User fields are copied only when the app state has user info, so the header can
            // still be built without them.
            var appState = AppStateService.AppState;
            var user = appState.UserInfo;
            var header = new ActivityHeaderModel();
            if (user != null)
            {
                header.FirstName = user.FirstName;
                header.LastName = user.LastName;
                header.ProfilePictureRelUrl = user.ProfilePictureRelUrl;
            }

            if (Activity != null)
            {
                header.Name = Activity.Name;
                header.SportType = Activity.SportType;
                // StartTime is shown in the device's local time zone.
                header.StartTime = Activity.StartTime.ToLocalTime();
                var equipment = await EquipmentService.GetEquipment(Activity.EquipmentId);
                // The equipment name is shown only when the equipment exists and is not flagged
                // Invalid.
                if (equipment != null && !equipment.EquipmentFlags.HasFlag(EquipmentFlags.Invalid))
                {
                    header.EquipmentName = equipment.Name;
                }
            }

            ActivityHeader = header;
        }


        private void CreateKeyfigures()
        {
            // The first seven figures are always listed; total time is FinishTime minus StartTime.
            // Speeds are divided by 3.6, the km/h to m/s factor, so 36 becomes 10.
            var values = new List<KeyfigureWithValue>
            {
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.Distance, Activity.Distance),
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.TimeInMotion, Activity.TimeInMotion),
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.TimeTotal, Activity.FinishTime - Activity.StartTime),
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.TimeInPause, Activity.Pause),
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.Ascend, Activity.Ascend),
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.Descend, Activity.Descend),
                new KeyfigureWithValue(EvsaTra.Core.Keyfigures.AverageSpeed, Activity.AverageSpeed / 3.6),
            };
            // Unlike the other optional figures, MaxSpeed is listed whenever it has a value,
            // including zero.
            if (Activity.MaxSpeed != null)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.MaxSpeed, Activity.MaxSpeed.Value / 3.6));
            }

            // Each else-if pair prefers the measured value and shows the estimated one only when
            // the measured value is missing or not positive; for example Kcal 0 with KcalEstimated
            // 350 lists the estimated 350.
            if (Activity.Kcal != null && Activity.Kcal > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.KCal, Activity.Kcal.Value));
            }
            else if (Activity.KcalEstimated != null && Activity.KcalEstimated > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.KCalEstimated, Activity.KcalEstimated.Value));
            }

            if (Activity.TSS != null && Activity.TSS > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.TrainingStrain, Activity.TSS));
            }
            else if (Activity.TSS_estimated != null && Activity.TSS_estimated > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.TrainingStrainEstimated, Activity.TSS_estimated.Value));
            }

            if (Activity.AvgHeartRate != null && Activity.AvgHeartRate > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.AvgHeartRate, Activity.AvgHeartRate.Value));
            }

            if (Activity.AvgCadence != null && Activity.AvgCadence > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.AvgCadence, Activity.AvgCadence.Value));
            }

            if (Activity.AvgPower != null && Activity.AvgPower > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.Power, Activity.AvgPower.Value));
            }
            else if (Activity.Power_Estimated != null && Activity.Power_Estimated > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.PowerEstimated, Activity.Power_Estimated.Value));
            }

            if (Activity.NormalizedPower != null && Activity.NormalizedPower > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.NormalizedPower, Activity.NormalizedPower.Value));
            }
            else if (Activity.NormalizedPower_Estimated != null && Activity.NormalizedPower_Estimated > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.NormalizedPowerEstimated,
                    Activity.NormalizedPower_Estimated.Value));
            }

            if (Activity.WindSpeed != null && Activity.WindSpeed > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.WindSpeed, Activity.WindSpeed.Value));
            }

            if (Activity.Temperature != null && Activity.Temperature > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.Temperature, Activity.Temperature.Value));
            }

            if (Activity.WindDirection != null && Activity.WindDirection > 0)
            {
                values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.WindDirection, Activity.WindDirection.Value));
            }

            // The value is cast to uint only after the positive check, so the cast never receives
            // a negative number.
            if (Activity.TotalSteps != null)
            {
                if (Activity.TotalSteps.Value > 0)
                {
                    values.Add(new KeyfigureWithValue(EvsaTra.Core.Keyfigures.TotalSteps, (uint)Activity.TotalSteps.Value));
                }
            }

            // A new collection replaces the old one, so the view rebinds to it through the
            // property change.
            Keyfigures = new ObservableCollection<KeyfigureWithValue>(values);
        }

        /// <summary>
        /// Every point gets the same blue color. The minimum and maximum found while building the
        /// entries become the chart's value range, and the line is drawn straight between points.
        /// </summary>
        private async Task<LineChart> CreateChart(Func<ActivityPosition, double> valueSelector)
        {
            var color = Color.FromRgb(65, 129, 241).ToSKColor();
            var data = await CreateChartEntries(Activity, valueSelector, (x) => color);
            return new LineChart
            {
                Entries = data.Item1,
                LineMode = LineMode.Straight,
                MaxValue = (float)data.Item2,
                MinValue = (float)data.Item3,
                LineSize = 5
            };
        }


        /// <summary>
        /// The scan runs on a background task through Task.Run. minValue and maxvalue are captured
        /// locals updated inside the lambda and read only after the await, so they hold the final
        /// extremes. They start at int.MaxValue and int.MinValue; with no positions they keep these
        /// start values, so the returned max is below the min. For values 100, 120 and 90 the
        /// result is max 120 and min 90.
        /// </summary>
        private async Task<(List<ChartEntry> data, double maxvalue, double minValue)> CreateChartEntries(
            Activity activity,
            Func<ActivityPosition, double> valueSelector,
            Func<ActivityPosition, SKColor> colorSelector)
        {
            double minValue = int.MaxValue;
            var minIndex = 0;
            double maxvalue = int.MinValue;
            var maxIndex = 0;
            var data = await Task.Run(() =>
            {
                if (activity.Positions == null || !activity.Positions.Any())
                {
                    return new List<ChartEntry>();
                }

                // Entries follow the order of activity.Positions as loaded, not the timestamp
                // order used for Positions.
                var activityPositions = activity.Positions.ToList();
                var entries = new List<ChartEntry>();
                for (var index = 0; index < activityPositions.Count; index++)
                {
                    var x = activityPositions[index];

                    var value = valueSelector(x);

                    var color = colorSelector(x);
                    if (value < minValue)
                    {
                        minValue = value;
                        minIndex = index;
                    }

                    if (value > maxvalue)
                    {
                        maxvalue = value;
                        maxIndex = index;
                    }

                    // Empty labels keep the chart from drawing text at each point.
                    entries.Add(new ChartEntry((float)value)
                    {
                        ValueLabel = "",
                        Label = "",
                        Color = color
                    });
                }

                return entries;
            });

            return (data, maxvalue, minValue);
        }
    }
}
