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

namespace EvsaTra.ViewModels.Recordings
{
    public class RecordingsViewModel : ZiP.App.MvvmViewModel
    {
        #region private Variable

        readonly IFileService fileService;
        readonly ServiceProvider provider;
        readonly MergeCSVService mergeCSVService;

        #endregion private Variable

        #region constructor

        public RecordingsViewModel(ServiceProvider provider)
        {
            fileService = provider.FileService;
            this.provider = provider;
            this.mergeCSVService = new(provider);
            initCommand();
            SyncOnLoad();
        }

        #endregion constructor

        #region public Commands

        public ICommand SynchronizationCommand { get; set; }

        public ICommand SyncActivitiesCommand { get; set; }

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
        public ICommand SyncLastWeek { get; set; }
        public ICommand SyncOlderThanWeek { get; set; }
        public ICommand SyncCustom { get; set; }


        #endregion public Commands

        #region public Properties

        private ObservableCollection<RecordingItem> _items { get; set; }

        public ObservableCollection<RecordingItem> Items { get => _items; set { _items = value; OnPropertyChanged(); } }

        private RecordingItem _selectedItem { get; set; }

        public RecordingItem SelectedItem { get => _selectedItem; set { _selectedItem = value; OnPropertyChanged(); } }

        private bool _hasItems;

        public bool HasItems { get => _hasItems; set { _hasItems = value; OnPropertyChanged(); } }

        #endregion public Properties

        #region public Methods

        private async void SyncOnLoad()
        {
            if (App.Current.Properties.ContainsKey(Constants.AutoSyncRecordings))
            {
                bool autoSync = (bool)App.Current.Properties[Constants.AutoSyncRecordings];
                if (autoSync)
                    await Synchronization();
            }
        }

        private async Task Synchronization(bool isSwipe = false)
        {
            IsBusy = true;
            await fileService.Synchronization();
            RefreshWithView();
            IsBusy = false;

        }

        private void RefreshWithView()
        {
            Items = new(fileService.Items);
            HasItems = Items.Any();
        }

        private void initCommand()
        {

            SynchronizationCommand = new AsyncCommand(() => Synchronization(false));
            SyncSettingsCommand = new AsyncCommand(SyncSettings);
            SyncActivitiesCommand = new AsyncCommand(() => Synchronization(true));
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
            SyncYesterday = new AsyncCommand(() => mergeCSVService.mergeCSV(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(-1)));
            SyncLastWeek = new AsyncCommand(() => mergeCSVService.mergeCSV(DateTime.Now.AddDays(-7), DateTime.Now));
            SyncOlderThanWeek = new AsyncCommand(() => mergeCSVService.mergeCSV(DateTime.Now.AddDays(-49), DateTime.Now.AddDays(-8)));
            SyncCustom = new AsyncCommand(syncMergeCustom);
        }

        private async Task syncMergeCustom()
        {
            string startDateData = await App.Current.MainPage.DisplayActionSheet("Startdatum", null, null, "01.01.2021", "02.01.2021");
            string endDateData = await App.Current.MainPage.DisplayActionSheet("Enddatum", null, null, "01.01.2021", "02.01.2021");
            if (string.IsNullOrEmpty(startDateData) || string.IsNullOrEmpty(endDateData))
                return;

            DateTime startDateTime = new DateTime(Convert.ToInt32(startDateData.Split('.')[2]), Convert.ToInt32(startDateData.Split('.')[1]), Convert.ToInt32(startDateData.Split('.')[0]));
            DateTime endDateTime = new DateTime(Convert.ToInt32(endDateData.Split('.')[2]), Convert.ToInt32(endDateData.Split('.')[1]), Convert.ToInt32(endDateData.Split('.')[0]));
            await mergeCSVService.mergeCSV(startDateTime, endDateTime);
        }

        private async Task FilterActivityCustom()
        {
        }

        private void FilterActivity(RecordingFilter filter)
        {
            List<RecordingItem> result;
            var source = fileService.Items;

            switch (filter)
            {
                case RecordingFilter.TODAY:
                    result = new List<RecordingItem>(source.Where(x => x.Start.Date == DateTime.Now.Date));
                    break;
                case RecordingFilter.YESTERDAY:
                    result = new List<RecordingItem>(source.Where(x => x.Start.Date == DateTime.Now.AddDays(-1).Date));
                    break;
                case RecordingFilter.LASTWEEK:
                    result = new List<RecordingItem>(source.Where(x => x.Start >= DateTime.Now.AddDays(-7) && x.Start <= DateTime.Now));
                    break;
                case RecordingFilter.OLDERTHANWEEK:
                    result = new List<RecordingItem>(source.Where(x => x.Start >= DateTime.Now.AddDays(-49) && x.Start <= DateTime.Now.AddDays(-8)));
                    break;
                default:
                    result = new List<RecordingItem>(source);
                    break;
            }
            Items = new ObservableCollection<RecordingItem>(result);

        }

        private async Task DeleteItems()
        {
            var confirmation = await MessagingCenter.Instance.Ask<bool>(App.Current.MainPage, Constants.MsgConfirmAllDelete);
            if (confirmation)
            {
                await fileService.DeleteAllItems();
                RefreshWithView();
            }
        }



        private async Task SyncSettings()
        {
            if (SelectedItem is null)
                return;

            await App.Current.MainPage.Navigation.PushAsync(new SettingsViewmodel(SelectedItem, provider));
        }
        #endregion public Methods
    }
}
