/*
 * A map panel view that exposes bindable properties for a target route, a route-selection command,
 * a tracking map model, a hide-controls flag and a collapsed flag, and binds its own content to
 * itself so the XAML children can reach them. A command cycles the map's follow mode, and any pan
 * or swipe drops it to free movement. The collapse button raises Expanding or Collapsing before
 * flipping IsMapCollapsed. Hiding controls locks zoom and scroll, and the layer button lets the
 * user pick a map type from an action sheet.
 */
using System;
using System.Linq;
using System.Windows.Input;
using EvsaTra.Map;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using ZiP.App.Mvvm.Input;

namespace EvsaTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapView : ContentView
    {
        /// <summary>
        /// Two-way so that a route set inside the view flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty TargetRouteProperty = BindableProperty.Create(nameof(TargetRoute), typeof(Position[]), typeof(MapView), null, BindingMode.TwoWay);

        public static readonly BindableProperty SelectRouteCommandProperty = BindableProperty.Create(nameof(SelectRouteCommand), typeof(ICommand), typeof(MapView), null, BindingMode.TwoWay);

        public static readonly BindableProperty HideControlsProperty = BindableProperty.Create(nameof(HideControls),
            typeof(bool), typeof(MapView), null, BindingMode.TwoWay, propertyChanged: (bindable, value, newValue) =>
            {
                // The cast yields null for any bindable that is not a MapView, so the callback
                // then does nothing.
                var mapView = bindable as MapView;
                mapView?.ControlsVisibilityChanged((bool)newValue);
            });

        public Position[] TargetRoute
        {
            get => (Position[])GetValue(TargetRouteProperty);
            set
            {
                // Arrays compare by reference here, so a new array holding the same positions
                // still counts as a change and is stored.
                if (Equals(TargetRoute, value))
                    return;
                SetValue(TargetRouteProperty, value);
                OnPropertyChanged();
            }
        }

        public MapView()
        {
            // Set in the constructor because the property is get-only. The cycle is Follow →
            // FollowRotate → Free → Follow, so three runs return to the starting mode; any other
            // FollowType value is left unchanged.
            this.ChangeFollowModeCommand = new ZiP.App.Mvvm.Input.Command(() =>
            {
                if (this.Map != null)
                {
                    switch (this.Map.FollowType)
                    {
                        case FollowType.Follow:
                            this.Map.FollowType = FollowType.FollowRotate;
                            break;

                        case FollowType.FollowRotate:
                            this.Map.FollowType = FollowType.Free;
                            break;

                        case FollowType.Free:
                            this.Map.FollowType = FollowType.Follow;
                            break;
                    }
                }
            });

            InitializeComponent();

            // Must come after InitializeComponent, which creates Content; it makes bindings inside
            // the XAML resolve against this view's properties rather than an inherited context.
            this.Content.BindingContext = this;
            // Starting in Follow means the first command run switches to FollowRotate.
            Map.FollowType = FollowType.Follow;
        }

        public event EventHandler<EventArgs> Collapsing;

        public event EventHandler<EventArgs> Expanding;

        public bool HideControls
        {
            get => (bool)GetValue(HideControlsProperty);
            set
            {
                if (HideControls == value)
                    return;
                SetValue(HideControlsProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsMapCollapsed
        {
            get => (bool)GetValue(IsMapCollapsedProperty);
            set
            {
                if (IsMapCollapsed == value)
                    return;
                SetValue(IsMapCollapsedProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to true, so the map starts collapsed and the first collapse-button click raises
        /// Expanding.
        /// </summary>
        public static readonly BindableProperty IsMapCollapsedProperty = BindableProperty.Create(nameof(IsMapCollapsed),
            typeof(bool), typeof(MapView), true, BindingMode.TwoWay, propertyChanged: (bindable, value, newValue) =>
            {
                var mapView = bindable as MapView;
                mapView?.MapCollapsedChanged();
            });

        private void MapCollapsedChanged()
        {
            // Runs for every value change, including changes that reach SetValue through a two-way
            // binding without passing through the setter.
            this.OnPropertyChanged(nameof(IsMapCollapsed));
        }

        public ICommand SelectRouteCommand
        {
            get => (ICommand)GetValue(SelectRouteCommandProperty);
            set
            {
                if (Equals(SelectRouteCommand, value))
                    return;
                SetValue(SelectRouteCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty MapModelProperty = BindableProperty.Create(nameof(MapModel),
            typeof(TrackingMapModel), typeof(MapView), null, BindingMode.TwoWay);

        public TrackingMapModel MapModel
        {
            get => (TrackingMapModel)GetValue(MapModelProperty);
            set
            {
                if (Equals(MapModel, value))
                    return;
                SetValue(MapModelProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand ChangeFollowModeCommand { get; }

        protected virtual void OnCollapsing()
        {
            Collapsing?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnExpanding()
        {
            Expanding?.Invoke(this, EventArgs.Empty);
        }

        private void CollapseImageButton_OnClicked(object sender, EventArgs e)
        {
            // The event fires before the flag flips, so handlers see the old state: with
            // IsMapCollapsed true, Expanding is raised while it is still true, and then it becomes
            // false.
            if (this.IsMapCollapsed)
            {
                OnExpanding();
            }
            else
            {
                OnCollapsing();
            }

            this.IsMapCollapsed = !this.IsMapCollapsed;
        }

        private void ControlsVisibilityChanged(bool newValue)
        {
            // Only zoom and scroll are touched; true turns both off and false turns both back on.
            if (newValue)
            {
                this.Map.HasZoomEnabled = false;
                this.Map.HasScrollEnabled = false;
            }
            else
            {
                this.Map.HasZoomEnabled = true;
                this.Map.HasScrollEnabled = true;
            }
        }

        /// <summary>
        /// async void because it is a UI event handler. The dictionary keys serve both as the
        /// labels shown and as the lookup keys for the chosen type.
        /// </summary>
        private async void LayerImageButton_OnClicked(object sender, EventArgs e)
        {
            var mappingDict = new System.Collections.Generic.Dictionary<string, Config.TrackingMapType>();
            mappingDict.Add("Standard", Config.TrackingMapType.Street);
            mappingDict.Add("Hybrid", Config.TrackingMapType.Hybrid);
            mappingDict.Add("Satellit", Config.TrackingMapType.Satellite);
            mappingDict.Add("Open Street Map", Config.TrackingMapType.OpenStreet);
            mappingDict.Add("Open Cycle Map", Config.TrackingMapType.OpenCycle);

            var action = await Application.Current.MainPage.DisplayActionSheet("Kartentyp ändern", "Abbrechen", null, mappingDict.Select(x => x.Key).ToArray());
            // A dismissed sheet gives null, and the cancel label is not a key, so in both cases
            // the map type stays as it was.
            if (action != null && mappingDict.ContainsKey(action))
            {
                this.Map.TrackingMapType = mappingDict[action];
            }
        }

        private void PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Each pan update switches to Free so the map stops tracking. Following resumes only
            // through the command, whose next step from Free is Follow.
            this.Map.FollowType = FollowType.Free;
        }

        private void SwipeGestureRecognizer_OnSwiped(object sender, SwipedEventArgs e)
        {
            this.Map.FollowType = FollowType.Free;
        }

        private void ZoomWholeTrackButtonClicked(object sender, EventArgs e)
        {
            // Fitting the view to the route is left entirely to the map's own ZoomWholeRoute.
            this.Map.ZoomWholeRoute();
        }
    }
}
