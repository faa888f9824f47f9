/*
 * Lets the user finish a recorded activity: it loads the activity with its positions and media,
 * edits a condition and a comment, and can attach more images. Init must run first, because
 * LoadActivity is what sets Activity and fills Media, and both commands depend on them. Saving
 * writes the edits to local storage, then syncs the activity while a progress dialog is shown.
 * Success leaves the page and may open the recording details. Failure shows an error and closes
 * the modal.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;

using Acr.UserDialogs;

using GalaSoft.MvvmLight.Command;

using Microsoft.Extensions.Logging;

using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Resources;
using EvsaTra.ViewModels.Base;

using Xamarin.Forms;

namespace EvsaTra.ViewModels.Cockpit
{
    public class ActivityFinishedViewModel : EvsaTraViewModelBase
    {
        private Activity activity;
        /// <summary>
        /// Starts at 4 until the user picks another value. It is copied onto the activity only when
        /// saving.
        /// </summary>
        private int condition = 4;
        private string comment;
        /// <summary>
        /// LoadActivity clears and refills this same instance instead of replacing it, so any view
        /// bound to the collection keeps its reference.
        /// </summary>
        private ObservableCollection<ImageSource> media = new();

        [Core.Annotations.Preserve]
        public ActivityFinishedViewModel(ILoggerFactory loggerFactory)
            : base(loggerFactory)
        {
        }
        
        public Activity Activity
        {
            get => activity;
            // Only LoadActivity assigns this. The equality check skips the change notification
            // when the same instance is set again.
            private set
            {
                if (Equals(activity, value))
                {
                    return;
                }

                activity = value;

                RaisePropertyChanged(nameof(Activity));
            }
        }

        /// <summary>
        /// Both commands are built through the base helper each time the property is read.
        /// </summary>
        public ICommand SaveCommand => CreateAsyncCommand(SaveAndSyncActivity);

        public ICommand AddMediaCommand => CreateAsyncCommand(OnAddMediaAsync);

        public int Condition
        {
            get => condition;
            set
            {
                if (condition == value)
                {
                    return;
                }

                condition = value;
                RaisePropertyChanged(nameof(Condition));
            }
        }

        public string Comment
        {
            get => comment;
            set
            {
                if (string.Equals(comment, value, StringComparison.Ordinal))
                {
                    return;
                }

                comment = value;
                RaisePropertyChanged(nameof(Comment));
            }
        }

        public ObservableCollection<ImageSource> Media
        {
            get => media;

            set
            {
                if (Equals(Media, value))
                {
                    return;
                }

                media = value;

                RaisePropertyChanged(nameof(Media));
            }
        }

        /// <summary>
        /// Lets the user pick or capture several images and stores them against the current
        /// activity. The screen is then refreshed from storage rather than by changing Media
        /// directly.
        /// </summary>
        private async Task OnAddMediaAsync()
        {
            var result = await MediaService.PickOrCaptureMultipleAsync();
            // A null result or a cancelled picker ends the method quietly, with no message.
            if (result == null || result.IsCanceled)
            {
              return;
            }

            // A failed pick, or no loaded activity id to attach files to, shows an error instead
            // of saving anything.
            if (!result.IsOk || Activity?.Id == null)
            {
                Snackbar.ShowError(AppResources.MediaAddError);
                return;
            }

            var savedCount = await ActivityMediaService.SaveActivityMedia(Activity.Id, result.Value);
            // A count of 0 leaves the screen as it is. Any saved file triggers a full reload of
            // Activity and Media.
            if (savedCount > 0)
            {
                await LoadActivity(Activity.Id);
            }
        }

        /// <summary>
        /// Saves the edits and syncs the activity. One progress dialog serves every path, and the
        /// finally block always hides it.
        /// </summary>
        private async Task SaveAndSyncActivity()
        {
            var progressDialog = Dialogs.Progress(AppResources.ActivityFinishedSyncing);

            try
            {
                var da = await DataAccess.Instance;

                (Activity.Comment, Activity.Condition) = (Comment, Condition);
                // The tuple assignment just above copies Comment and Condition onto the activity.
                // If Activity is null, that copy throws, and the catch below shows the sync error.
                // This call stores the edits locally before the sync starts.
                await da.UpdateActivity(Activity);
                // Progress reports can arrive off the UI thread, so the dialog is updated through
                // the main thread.
                var progressHandler = new Progress<int>(async x =>
                {
                    await Device.InvokeOnMainThreadAsync(() =>
                    {
                        progressDialog.PercentComplete = x;
                        // Values of 50 and above switch the title to the image-sync text. For
                        // example, 40 keeps the first title and 50 changes it.
                        if (x >= 50)
                        {
                            progressDialog.Title = AppResources.Image_Sync_InProgress;
                        }
                    });
                });

                var syncResult = await ActivityService.SyncActivity(Activity.Id, progress: progressHandler);
                // A false result counts as a failure, the same as a thrown exception.
                if (syncResult)
                {
                    progressDialog.Hide();
                    Snackbar.ShowSuccess(AppResources.ActivityFinishedSyncSuccess);

                    // With a non-empty id, the page is popped without animation and the recordings
                    // details route opens for that id. Otherwise the page is only popped.
                    if(!string.IsNullOrEmpty(Activity?.Id))
                    {
                        await Xamarin.Forms.Shell.Current.Navigation.PopAsync(false);
                        await Xamarin.Forms.Shell.Current.GoToAsync($"//recordings/details?activityId={Activity.Id}");
                    }
                    else
                    {
                        await Xamarin.Forms.Shell.Current.Navigation.PopAsync(false);
                    }
                }
                else
                {
                    await ShowSyncError();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the update, the sync or the navigation ends up here and goes
                // through the same error path.
                Logger.LogError(ex, "Fehler beim synchronisieren einer Aktivität");
                await ShowSyncError();
            }
            finally
            {
                // Runs on every path, even after Hide has already been called on success or in
                // ShowSyncError.
                progressDialog.Hide();
            }

            // Shared failure handler. It hides the dialog, shows the error snackbar and closes the
            // modal page. Its own exceptions are logged and swallowed, so they never escape the
            // catch block that calls it.
            async Task ShowSyncError()
            {
                try
                {
                    progressDialog.Hide();
                    this.Snackbar.ShowError(AppResources.ActivityFinishedSyncError);

                    await ShellService.PopModalAsync();
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Error ShowSyncError");
                }
            }
        }

        /// <summary>
        /// Entry point the page calls with the activity id before either command is used.
        /// </summary>
        public async Task Init(string activityId)
        {
            await LoadActivity(activityId);
        }

        /// <summary>
        /// Reads the activity, attaches its positions and media, then rebuilds the Media collection
        /// from the media file paths.
        /// </summary>
        private async Task LoadActivity(string activityId)
        {
            var da = await DataAccess.Instance;
            var activity = await da.GetActivityByIdAsync(activityId);
            if (activity != null)
            {
                (activity.Positions, activity.Media) = (await da.GetActivityPositions(activityId), await da.GetActivityMedia(activityId));
            }
            
            // If no activity is found, Activity becomes null and Media keeps whatever images it
            // held before.
            Activity = activity;

            if (Activity != null)
            {
                this.Media.Clear();
                foreach (var activityMedia in this.Activity.Media)
                {
                    // On iOS only the file name of the stored path is kept and joined to the
                    // current MyDocuments folder. For example, a stored path of some/dir/photo.jpg
                    // becomes MyDocuments/photo.jpg. Other platforms use the stored path as it is.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        string path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                        var fileName = Path.GetFileName(activityMedia.MediaFilePath);
                        if (fileName != null)
                        {
                            string filePath = Path.Combine(path, fileName);
                            this.Media.Add(ImageSource.FromFile(filePath));
                        }
                    }
                    else
                    {
                        this.Media.Add(ImageSource.FromFile(activityMedia.MediaFilePath));
                    }
                }
            }
        }
    }
}
