/*
 * Takes the activity id from the Shell navigation query parameter "activityId", stores it, and
 * passes it to the page's view model when one is set.
 */
using System;
using EvsaTra.ViewModels.Recordings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Recordings.Detail
{
    [XamlCompilation(XamlCompilationOptions.Compile), QueryProperty(nameof(ActivityId), "activityId")]
    public partial class RecordingDetailPage
    {
        public RecordingDetailPage()
        {
            InitializeComponent();
        }

        private string _activityId;
        public string ActivityId
        {
            get => _activityId;
            set
            {
                // Ordinal comparison ignores a repeat of the same id, so the view model is not
                // updated and no change is reported.
                if (string.Equals(_activityId, value, StringComparison.Ordinal)) return;

                _activityId = value;
                OnActivityIdChanged();

                OnPropertyChanged();
            }
        }

        public void OnActivityIdChanged()
        {
            // With no view model yet, the id is only stored here.
            if (ViewModel != null)
                ViewModel.ActivityId = ActivityId;
        }
    }
}
