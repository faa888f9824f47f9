using EvsaTra.ViewModels.Newsfeed;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EvsaTra.Views.Newsfeed
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsFeedPage : MvvmContentPage<NewsfeedViewModel>
    {
        private CollectionView ListView;

        private void InitializeComponent()
        {
            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(NewsfeedViewModel.RefreshCommand));
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, nameof(NewsfeedViewModel.IsBusy), BindingMode.OneWay);

            ListView = new CollectionView { SelectionMode = SelectionMode.Single };
            ListView.SetBinding(ItemsView.ItemsSourceProperty, nameof(NewsfeedViewModel.NewsfeedCollection), BindingMode.TwoWay);
            ListView.SetBinding(SelectableItemsView.SelectedItemProperty, nameof(NewsfeedViewModel.Feed));
            ListView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, nameof(NewsfeedViewModel.LoadMoreCommand));
            refreshView.Content = ListView;

            var startRecordingButton = new Button();
            startRecordingButton.SetBinding(Button.CommandProperty, nameof(NewsfeedViewModel.StartRecording));

            var emptyMessage = new StackLayout { Children = { startRecordingButton } };
            emptyMessage.SetBinding(VisualElement.IsVisibleProperty, nameof(NewsfeedViewModel.ShowEmptyMessage));

            Content = new Grid { Children = { refreshView, emptyMessage } };
        }
    }
}
