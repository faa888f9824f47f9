/*
 * Shows a grid of KeyfigureView tiles, each showing one keyfigure type, plus a side list for
 * changing the type of a tapped tile. A tap stores the tile in lastTapped, preselects its current
 * type in the list and slides the list in. Picking an entry swaps types with any tile already
 * showing that type, saves the layout to AppSettings.GridPositions and slides the list out. New
 * Source data feeds values to the typed tiles, while the Sensors list and each sensor's
 * IsConnected changes keep the tiles' IsUnderlyingSourceActive flags current.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using EvsaTra.Config;
using EvsaTra.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KeyfigureGridView : ContentView
    {
        /// <summary>
        /// Changes are routed to KeyfigureDataChanged, which gets only the new value.
        /// </summary>
        public static readonly BindableProperty SourceProperty = 
            BindableProperty.Create(nameof(Source), typeof(KeyfigureData), typeof(KeyfigureGridView),
                null, BindingMode.OneWay, null,
                (bindable, value, newValue) => (bindable as KeyfigureGridView)?.KeyfigureDataChanged(newValue as KeyfigureData));

        /// <summary>
        /// Both old and new values are passed on so the handler can be detached from the previous
        /// collection before it is attached to the new one.
        /// </summary>
        public static readonly BindableProperty SensorsProperty = 
            BindableProperty.Create(nameof(Sensors), typeof(IEnumerable<SensorBase>), typeof(KeyfigureGridView),
                null, BindingMode.OneWay, null,
                (bindable, oldValue, newValue) => (bindable as KeyfigureGridView)?.SensorsPropertyChanged(oldValue as IEnumerable<SensorBase>, newValue as IEnumerable<SensorBase>));

        /// <summary>
        /// Tiles in XAML child order. An index here matches the same index in
        /// AppSettings.GridPositions.
        /// </summary>
        private readonly KeyfigureView[] keyfigureViews;
        /// <summary>
        /// Can-execute gate for KeyfigureSelected. It is false while ToggleSelectionSideBar sets
        /// SelectedKeyfigure from code.
        /// </summary>
        private bool canToggle;
        /// <summary>
        /// The tile the side list edits. Its grid column also decides the slide direction.
        /// </summary>
        private KeyfigureView lastTapped;
        private Keyfigure selectedKeyfigure;
        /// <summary>
        /// Sensors whose PropertyChanged is subscribed, kept so a reset can unsubscribe them.
        /// </summary>
        private readonly List<INotifyPropertyChanged> watchedSensors = new List<INotifyPropertyChanged>();

        public KeyfigureGridView()
        {
            TapCommand = new Xamarin.Forms.Command<KeyfigureView>(ToggleSelectionSideBar);
            // Built with a 100 ms interval. Its can-execute predicate reads canToggle.
            KeyfigureSelected = new DebouncedCommand<Keyfigure>(item => ChangeKeyfigureType(item), item => canToggle, TimeSpan.FromMilliseconds(100));
            // Only keyfigures flagged ShowInCockpit are listed, so Find on a tap gives null for a
            // tile whose type is not among them.
            KeyfigureTypes = Keyfigures.AllKeyfigures.Where(x => x.ShowInCockpit).ToList();

            InitializeComponent();
            // Lets the XAML bind to TapCommand, KeyfigureTypes and the other properties of this
            // view.
            ContentGrid.BindingContext = this;
            // The tiles exist only after InitializeComponent, so they must be collected here and
            // before LoadGridConfig.
            keyfigureViews = KeyfigureGrid.Children.OfType<KeyfigureView>().ToArray();
            LoadGridConfig();
        }

        public List<Keyfigure> KeyfigureTypes { get; }

        /// <summary>
        /// Column 0 gives Left and any other column gives Right. Before any tap, Left is used.
        /// </summary>
        private Side SideOfLastTapped => lastTapped != null ? Grid.GetColumn(lastTapped) == 0 ? Side.Left : Side.Right : Side.Left;

        public ICommand TapCommand { get; }

        public KeyfigureData Source
        {
            get { return (KeyfigureData)GetValue(SourceProperty); }
            set
            {
                // Skips SetValue and the extra notification when the value is unchanged.
                if (Equals(Source, value))
                    return;
                SetValue(SourceProperty, value);
                //Und aufrufen das sich die Property auch wirklich geändert hat
                OnPropertyChanged();
            }
        }

        public IEnumerable<SensorBase> Sensors
        {
            get { return (IEnumerable<SensorBase>)GetValue(SensorsProperty); }
            set
            {
                if (Equals(Sensors, value))
                    return;
                SetValue(SensorsProperty, value);
                //Und aufrufen das sich die Property auch wirklich geändert hat
                OnPropertyChanged();
            }
        }

        public ICommand KeyfigureSelected { get; }

        public Keyfigure SelectedKeyfigure
        {
            get => selectedKeyfigure;
            set
            {
                if (selectedKeyfigure == value)
                    return;
                selectedKeyfigure = value;
                OnPropertyChanged();
            }
        }

        enum Side
        {
            Left,
            Right
        }

        private void SensorsPropertyChanged(IEnumerable<SensorBase> oldValue, IEnumerable<SensorBase> newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= SensorsOnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += SensorsOnCollectionChanged;
            // The sensors already in the new list are watched as well.
            SensorsOnCollectionChanged(newValue, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void SensorsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A reset names no items: every sensor watched so far is let go and the current list watched.
            var reset = e.Action == NotifyCollectionChangedAction.Reset;
            // On a reset, the old items are a copy of watchedSensors, so removing from the list
            // while looping is allowed. The new items come from the Sensors property, not from the
            // sender. For example, replacing two sensors with three unsubscribes the two and
            // subscribes the three.
            var oldItems = reset ? watchedSensors.ToList() : e.OldItems;
            var newItems = reset ? Sensors?.ToList() : e.NewItems;
            if (oldItems != null)
                foreach (var item in oldItems)
                    if (item is INotifyPropertyChanged oldItem && watchedSensors.Remove(oldItem))
                        oldItem.PropertyChanged -= Sensor_PropertyChanged;
            if (newItems != null)
                foreach (var item in newItems)
                    if (item is INotifyPropertyChanged newItem)
                    {
                        newItem.PropertyChanged += Sensor_PropertyChanged;
                        watchedSensors.Add(newItem);
                    }
            UpdateKeyfigureSensorStatus();
        }
        
        private void Sensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsConnected changes refresh the tile flags.
            if (e.PropertyName == nameof(SensorBase.IsConnected))
                UpdateKeyfigureSensorStatus();
        }

        private void UpdateKeyfigureSensorStatus()
        {
            // With no sensor list, the tiles keep their current flags.
            if (Sensors == null)
                return;
            if (keyfigureViews == null)
                return;
            foreach (var view in keyfigureViews)
            {
                // Only these figures depend on a sensor, and the first sensor of the
                // matching type decides. Every other figure is always shown as active.
                switch (view.KeyfigureType)
                {
                    case KeyfigureType.Power:
                        var powerSensor = this.Sensors.FirstOrDefault(x => x.Type == SensorDataType.BleCyclingPower);
                        view.IsUnderlyingSourceActive = powerSensor != null && powerSensor.IsConnected && powerSensor.IsActivated;
                        break;
                    case KeyfigureType.CurrentHeartrate:
                        var hrSensor = this.Sensors.FirstOrDefault(x => x.Type == SensorDataType.BleHeartrate);
                        view.IsUnderlyingSourceActive = hrSensor != null && hrSensor.IsConnected && hrSensor.IsActivated;
                        break;
                    default:
                        view.IsUnderlyingSourceActive = true;
                        break;
                }
            }
        }

        private async void ToggleSelectionSideBar(KeyfigureView tappedView)
        {
            if (tappedView == null) return;
            lastTapped = tappedView;
            // A tile with no type preselects nothing, but the list still opens.
            if (lastTapped.KeyfigureType.HasValue)
            {
                canToggle = false;
                SelectedKeyfigure = KeyfigureTypes.Find(x => x.Type == lastTapped.KeyfigureType.Value);
                // Centres the preselected entry in the list without animation.
                KeyfigureCollectionView.ScrollTo(SelectedKeyfigure, null, ScrollToPosition.Center, false);
                canToggle = true;
            }

            // The same call opens or closes the list, depending on its current visibility.
            await AnimateSideBarToggle(SideOfLastTapped);
        }

        private void LoadGridConfig()
        {
            if (AppSettings.GridPositions != null)
            {
                var i = 0;
                foreach (var type in AppSettings.GridPositions)
                {
                    // Saved entries beyond the tile count are ignored. If there are fewer entries,
                    // the remaining tiles keep the type set in XAML.
                    if (keyfigureViews.Length > i)
                        keyfigureViews[i].KeyfigureType = type;
                    ++i;
                }
            }
        }

        private async void ChangeKeyfigureType(Keyfigure item)
        {
            // Finds the tile that already shows the chosen type. For example, if the tapped tile
            // shows Power and tile 3 shows CurrentHeartrate, choosing CurrentHeartrate gives tile
            // 3 Power and the tapped tile CurrentHeartrate, so no type appears twice. If the
            // tapped tile already shows the choice, nothing changes, but the list still closes.
            var target = keyfigureViews.FirstOrDefault(x => x.KeyfigureType.HasValue && x.KeyfigureType == item?.Type);
            if (item != null && lastTapped != null && lastTapped != target)
            {
                // If no tile shows the chosen type, the tapped tile simply takes it and its old
                // type leaves the grid.
                if (target != null)
                    target.KeyfigureType = lastTapped.KeyfigureType;

                lastTapped.KeyfigureType = item.Type;
                SaveGridConfig();
            }
            // Tile types may have changed, so the sensor-dependent flags are re-evaluated.
            UpdateKeyfigureSensorStatus();
            await AnimateSideBarToggle(SideOfLastTapped);
        }
        private void SaveGridConfig()
        {
            // Saved in tile order, including entries with no type.
            AppSettings.GridPositions = keyfigureViews.Select(x => x.KeyfigureType).ToList();
        }

        private async System.Threading.Tasks.Task AnimateSideBarToggle(Side side)
        {
            // Stops running slides so that a quick second tap starts from the current positions.
            KeyfigureSelectionGrid.CancelAnimations();
            KeyfigureGrid.CancelAnimations();
            if (!KeyfigureSelectionGrid.IsVisible)
            {
                // The list takes half the width. With a width of 800, the list is 400 wide. On the
                // Right it starts at 800 and slides to 400 while the grid moves to -400. On the
                // Left it starts at -400 and slides to 0 while the grid moves to 400.
                KeyfigureSelectionGrid.WidthRequest = ContentGrid.Width / 2;
                KeyfigureSelectionGrid.IsVisible = true;
                if (side == Side.Right)
                {
                    KeyfigureSelectionGrid.TranslationX = ContentGrid.Width;
                    await System.Threading.Tasks.Task.WhenAll(KeyfigureSelectionGrid.TranslateTo(ContentGrid.Width / 2, 0, 250), KeyfigureGrid.TranslateTo(-ContentGrid.Width / 2, 0, 250));
                }
                else
                {
                    KeyfigureSelectionGrid.TranslationX = -ContentGrid.Width / 2;
                    await System.Threading.Tasks.Task.WhenAll(KeyfigureSelectionGrid.TranslateTo(0, 0, 250), KeyfigureGrid.TranslateTo(ContentGrid.Width / 2, 0, 250));
                }
            }
            else
            {
                // The list leaves toward the side of the last tapped tile while the grid returns
                // to 0. It is hidden only after both slides finish.
                var slideOut = side == Side.Right ? KeyfigureSelectionGrid.TranslateTo(ContentGrid.Width, 0, 250) : KeyfigureSelectionGrid.TranslateTo(-ContentGrid.Width / 2, 0, 250);
                await System.Threading.Tasks.Task.WhenAll(slideOut,
                    KeyfigureGrid.TranslateTo(0, 0, 250));
                KeyfigureSelectionGrid.IsVisible = false;
            }
        }

        private void KeyfigureDataChanged(KeyfigureData newValue)
        {
            // Null data leaves the tiles' current values in place.
            if (newValue == null)
                return;
            foreach (var keyfigureView in keyfigureViews)
            {
                // Tiles with no type receive no value.
                if (keyfigureView.KeyfigureType.HasValue)
                    keyfigureView.KeyfigureValue = newValue[keyfigureView.KeyfigureType.Value];
            }
        }
    }
}
