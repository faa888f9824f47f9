using EvsaTra.Helper;
using EvsaTra.ViewModels.Recordings;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace EvsaTra.Views.Recordings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordingsListPage : ZiP.App.MvvmContentPage<RecordingsViewModel>
    {
        public RecordingsListPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var recordingsView = new CollectionView();
            recordingsView.SetBinding(ItemsView.ItemsSourceProperty, nameof(RecordingsViewModel.Items), BindingMode.TwoWay);

            var refreshView = new RefreshView { Content = recordingsView };
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(RecordingsViewModel.SyncActivitiesCommand));
            refreshView.SetBinding(IsVisibleProperty, nameof(RecordingsViewModel.HasItems));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(RecordingsViewModel.IsBusy), BindingMode.TwoWay);

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(RecordingsViewModel.IsBusy), BindingMode.TwoWay);
            busyIndicator.SetBinding(IsVisibleProperty, nameof(RecordingsViewModel.IsBusy));

            var syncLastWeekButton = new Button();
            syncLastWeekButton.SetBinding(Button.CommandProperty, nameof(RecordingsViewModel.SyncLastWeek));
            syncLastWeekButton.SetBinding(IsVisibleProperty, nameof(RecordingsViewModel.HasItems));

            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            grid.Children.Add(refreshView, 0, 0);
            grid.Children.Add(busyIndicator, 0, 0);
            grid.Children.Add(syncLastWeekButton, 0, 1);

            Content = grid;
        }
    }
}
