/*
 * Live tracking map that forwards drawing and camera moves to an ITrackerMapManager and keeps
 * zoom, follow mode and map type in AppSettings. Recorded points arrive through a TrackingMapModel
 * whose ObservableCollection is watched: each Add is converted and sent to the manager, and Reset
 * clears it. Every camera move goes through UpdateMapPosition, which prefers CurrentPosition over
 * LastKnownLocation and pans only in the Follow or FollowRotate modes. Work that needs the manager
 * waits until it is assigned and OnMapReady has run. OnMapReady replays existing positions,
 * positions the camera and shows any TargetRoute that was set earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Acr.UserDialogs;

using GalaSoft.MvvmLight.Ioc;

using EvsaTra.Common;
using EvsaTra.Config;
using EvsaTra.Services;

using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

using Position = Xamarin.Forms.Maps.Position;

namespace EvsaTra.Map
{
    public class TrackerMap : Xamarin.Forms.Maps.Map, IDisposable
    {
        /// <summary>
        /// Changing TargetRoute only tries to show it. Before the map is ready, OnMapReady repeats
        /// the attempt.
        /// </summary>
        public static readonly BindableProperty TargetRouteProperty = BindableProperty.Create(
            "TargetRoute",
            typeof(Position[]),
            typeof(TrackerMap),
            default(Position[]),
            BindingMode.OneWay,
            propertyChanged: OnTargetTrackChanged);

        /// <summary>
        /// The default is read from AppSettings once, when the static field is initialised. Later
        /// changes are written back in OnDefaultMapDistanceChanged.
        /// </summary>
        public static readonly BindableProperty LastMapDistanceProperty = BindableProperty.Create(
            "LastMapDistance",
            typeof(float),
            typeof(TrackerMap),
            AppSettings.MapLastZoomLevel,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldVal, newVal) => (bindable as TrackerMap)?.OnDefaultMapDistanceChanged((float)oldVal, (float)newVal));

        public static readonly BindableProperty FollowTypeProperty = BindableProperty.Create(
            "FollowType",
            typeof(FollowType),
            typeof(TrackerMap),
            FollowType.Follow,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldVal, newVal) => (bindable as TrackerMap)?.OnFollowModeChanged((FollowType)oldVal, (FollowType)newVal));

        public static readonly BindableProperty MapModelProperty = BindableProperty.Create(
            "MapModel",
            typeof(TrackingMapModel),
            typeof(TrackerMap),
            null,
            BindingMode.Default,
            propertyChanged: (bindable, old, newValue) => (bindable as TrackerMap)?.OnTrackingModelChanged(old as TrackingMapModel, newValue as TrackingMapModel));

        public static readonly BindableProperty TrackingMapTypeProperty = BindableProperty.Create(
            "TrackingMapType",
            typeof(TrackingMapType),
            typeof(TrackerMap),
            TrackingMapType.Street,
            BindingMode.Default,
            propertyChanged: (bindable, oldVal, newVal) => (bindable as TrackerMap)?.TrackingMapTypePropertyChanged((TrackingMapType)newVal));

        private static void OnTargetTrackChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is TrackerMap trackerMap)
            {
                trackerMap.TryShowTargetRoute();
            }
        }

        /// <summary>
        /// Requires both a manager and a ready map. The old target route is always reset first, so
        /// setting TargetRoute to null clears it, and a non-null route is drawn and then framed
        /// together with the recorded track.
        /// </summary>
        private void TryShowTargetRoute()
        {
            if (TrackerMapManager != null && isMapReady)
            {
                TrackerMapManager.ResetTargetRoute();

                if(TargetRoute != null)
                {
                    TrackerMapManager.SetTargetRoute(TargetRoute);
                    ZoomWholeRoute();
                }
            }
        }

        public Position[] TargetRoute
        {
            get => (Position[])GetValue(TargetRouteProperty);
            set
            {
                if (Equals(TargetRoute, value))
                {
                    return;
                }

                SetValue(TargetRouteProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Passed as the bearing in FollowRotate mode.
        /// </summary>
        double currentBearing;

        /// <summary>
        /// Restores zoom and follow mode from settings. These setters run their change callbacks,
        /// but UpdateMapPosition returns early because no manager is assigned yet. CheckPermission
        /// runs without being awaited.
        /// </summary>
        public TrackerMap()
        {
            LastMapDistance = AppSettings.MapLastZoomLevel;
            FollowType = (FollowType)AppSettings.FollowMode;

            CheckPermission();

            PropertyChanged += TrackerMap_PropertyChanged;
        }

        /// <summary>
        /// Before any tracked point exists, a newly set LastKnownLocation pans the camera in plain
        /// Follow mode only. FollowRotate and Free leave the camera where it is.
        /// </summary>
        private void TrackerMap_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == nameof(LastKnownLocation))
            {
                if (!CurrentPosition.HasValue)
                {
                    var lastPosition = LastKnownLocation;
                    if (lastPosition != null && FollowType == FollowType.Follow)
                    {
                        TrackerMapManager.PanCamera(lastPosition.Value.Latitude, lastPosition.Value.Longitude, LastMapDistance);
                    }
                }
            }
        }



        public float LastMapDistance
        {
            get => (float)GetValue(LastMapDistanceProperty);
            set
            {
                if (LastMapDistance == value)
                {
                    return;
                }

                SetValue(LastMapDistanceProperty, value);
                OnPropertyChanged();
            }
        }

        public FollowType FollowType
        {
            get => (FollowType)GetValue(FollowTypeProperty);

            set
            {
                if (FollowType == value)
                {
                    return;
                }

                SetValue(FollowTypeProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// BindingMode.Default, and the callback moves the CollectionChanged subscription from the
        /// old model to the new one.
        /// </summary>
        public TrackingMapModel MapModel
        {
            get => (TrackingMapModel)GetValue(MapModelProperty);
            set
            {
                if (Equals(MapModel, value))
                {
                    return;
                }

                SetValue(MapModelProperty, value);
                OnPropertyChanged();
            }
        }

        private ITrackerMapManager trackerMapManager;
        public ITrackerMapManager TrackerMapManager
        {
            get => trackerMapManager;
            set
            {
                if (Equals(trackerMapManager, value))
                {
                    return;
                }

                trackerMapManager = value;
                OnPropertyChanged();
            }
        }

        public TrackingMapType TrackingMapType
        {
            get => (TrackingMapType)GetValue(TrackingMapTypeProperty);
            set
            {
                if (TrackingMapType == value)
                {
                    return;
                }

                SetValue(TrackingMapTypeProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by AddPositions to the last added point, and preferred over LastKnownLocation when
        /// the camera is positioned.
        /// </summary>
        private Position? currentPosition;
        public Position? CurrentPosition
        {
            get => currentPosition;
            set
            {
                if (Equals(CurrentPosition, value))
                {
                    return;
                }

                currentPosition = value;
                OnPropertyChanged();
            }
        }


        public void Dispose()
        {
        }

        /// <summary>
        /// Persists the choice before applying it through the manager.
        /// </summary>
        private void TrackingMapTypePropertyChanged(TrackingMapType newvalue)
        {
            AppSettings.LastMapType = newvalue;
            TrackerMapManager.SetMapType(newvalue);
        }

        /// <summary>
        /// If permission is granted, the user's location is shown. An Unknown status stays silent,
        /// and any other status shows an error dialog. Exceptions from the permission request are
        /// swallowed.
        /// </summary>
        private async Task CheckPermission()
        {
            try
            {
                var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                if (status == PermissionStatus.Granted)
                {
                    IsShowingUser = true;
                    return;
                }

                if (status != PermissionStatus.Unknown)
                {
                    UserDialogs.Instance.ShowError("EvsaTra benötigt GPS um richtig zu funktionieren");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The new zoom is saved only when it differs by more than 0.001 from the old one, but the
        /// camera is re-panned either way.
        /// </summary>
        private void OnDefaultMapDistanceChanged(float oldvalue, float newvalue)
        {
            if(Math.Abs(newvalue - oldvalue) > 0.001)
            {
                AppSettings.MapLastZoomLevel = newvalue;
            }

            UpdateMapPosition();
        }

        /// <summary>
        /// Panning happens before the mode is saved. Switching to Free pans nothing and stops later
        /// automatic panning.
        /// </summary>
        private void OnFollowModeChanged(FollowType oldType, FollowType newType)
        {
            UpdateMapPosition();

            AppSettings.FollowMode = (int)newType;
        }

        /// <summary>
        /// Unsubscribing from the old collection keeps a replaced model from still pushing points
        /// into this map.
        /// </summary>
        private void OnTrackingModelChanged(TrackingMapModel oldvalue, TrackingMapModel newvalue)
        {
            if (oldvalue?.Positions != null)
            {
                oldvalue.Positions.CollectionChanged -= Positions_CollectionChanged;
            }
            if (newvalue?.Positions != null)
            {
                newvalue.Positions.CollectionChanged += Positions_CollectionChanged;
            }
        }

        /// <summary>
        /// Only Add and Reset are handled. Remove, Replace and Move changes do not reach the
        /// manager.
        /// </summary>
        private void Positions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                AddPositions(e.NewItems);
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                TrackerMapManager?.ResetPositions();
            }
        }

        /// <summary>
        /// Converts Geolocator positions to map positions and sends them to the manager as one
        /// batch. The last converted point becomes CurrentPosition, so an empty list sets it back
        /// to null. The camera then follows the newest point.
        /// </summary>
        private void AddPositions(IList positions)
        {
            Position? position = null;
            Position[] geoPositions = new Position[positions.Count];
            for (int i = 0; i < positions.Count; i++)
            {
                Plugin.Geolocator.Abstractions.Position item = (Plugin.Geolocator.Abstractions.Position)positions[i];
                position = new Position(item.Latitude, item.Longitude);
                geoPositions[i] = position.Value;
            }

            TrackerMapManager?.AddPosition(geoPositions);

            CurrentPosition = position;
            UpdateMapPosition();
        }

        void UpdateMapPosition()
        {
            if (TrackerMapManager == null) return;

            // CurrentPosition wins once any point has been tracked, and LastKnownLocation is only
            // a fallback.
            var position = CurrentPosition ?? LastKnownLocation;
            if (position != null)
            {
                if (FollowType == FollowType.Follow)
                {
                    TrackerMapManager.PanCamera(position.Value.Latitude, position.Value.Longitude, LastMapDistance);
                }
                else if(FollowType == FollowType.FollowRotate)
                {
                    // FollowRotate also passes currentBearing and a fixed 45 to the manager. Free
                    // mode matches neither branch, so the camera stays put.
                    TrackerMapManager.PanCamera(position.Value.Latitude, position.Value.Longitude, LastMapDistance, (float)currentBearing, 45);
                }
            }
        }

        public Position? LastKnownLocation
        {
            get => lastKnownLocation;
            set
            {
                if (Equals(LastKnownLocation, value))
                {
                    return;
                }

                lastKnownLocation = value;
                OnPropertyChanged();
            }
        }

        bool isMapReady;
        /// <summary>
        /// async void, so exceptions after the first await are not returned to the caller. Region
        /// moves run in order, and each later one overrides the earlier: the last recorded point at
        /// 100 m, then the geolocator's last known fix, then the whole target route if one is set.
        /// </summary>
        public async void OnMapReady()
        {
            isMapReady = true;
            // Setting the saved map type fires its callback only if it differs from the current
            // value, which starts as Street.
            TrackingMapType = AppSettings.LastMapType;

            if (MapModel != null)
            {
                AddPositions(MapModel.Positions);

                var lastPosition = MapModel.Positions.LastOrDefault();
                if (lastPosition != null)
                {
                    MoveToRegion(MapSpan.FromCenterAndRadius(new Position(lastPosition.Latitude, lastPosition.Longitude), Xamarin.Forms.Maps.Distance.FromMeters(100)));
                }
            }

            try
            {
                var lastKnownPosition = await CrossGeolocator.Current.GetLastKnownLocationAsync();
                if (lastKnownPosition != null)
                {
                    MoveToRegion(MapSpan.FromCenterAndRadius(new Position(lastKnownPosition.Latitude, lastKnownPosition.Longitude), Xamarin.Forms.Maps.Distance.FromMeters(100)));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            // Stops the base map from jumping back to its last region on layout changes, which
            // would undo the positioning above.
            MoveToLastRegionOnLayoutChange = false;
            TryShowTargetRoute();

            if (Device.RuntimePlatform == Device.iOS)
            {
                // The setter ignores equal values, so on iOS the mode is toggled to Free and back
                // after a 250 ms delay to make OnFollowModeChanged run and pan again. If the saved
                // mode is already Free, both assignments do nothing.
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    await Task.Delay(250);
                    var type = (FollowType)AppSettings.FollowMode;
                    FollowType = FollowType.Free;
                    FollowType = type; 
                });
            }
        }

        private Position? lastKnownLocation = null;

        /// <summary>
        /// Any user swipe drops follow mode, so incoming points no longer move the camera, and Free
        /// is persisted.
        /// </summary>
        public void OnSwipe()
        {
            FollowType = FollowType.Free;
        }

        /// <summary>
        /// Frames the recorded track, the target route, the last known fix and the current point
        /// together. It returns early when there is neither a track nor a target route, so
        /// GetBounds always gets at least one point.
        /// </summary>
        public void ZoomWholeRoute()
        {
            var list = new List<Position>();
            var hasTargetRoute = TargetRoute?.Any() ?? false;
            var hasPositions = MapModel?.Positions?.Any() ?? false;

            if (!hasTargetRoute && !hasPositions) return;

            if (hasPositions)
            {
                list.AddRange(MapModel.Positions?.Select(x => new Position(x.Latitude, x.Longitude)));
            }
            if (hasTargetRoute)
            {
                list.AddRange(TargetRoute);
            }


            if (lastKnownLocation != null)
            {
                list.Add(lastKnownLocation.Value);
            }


            if (CurrentPosition != null)
            {
                list.Add(CurrentPosition.Value);
            }


            var bounds = list.GetBounds();

            // Switching to Free first keeps later AddPositions calls from panning away from the
            // overview. This change itself does not pan.
            FollowType = FollowType.Free;
            MoveToRegion(bounds);
        }
    }

    /// <summary>
    /// Holds the raw Geolocator points of a tracking session. TrackerMap listens to this
    /// collection, so points must be added to it, not to a copy, for the map to update.
    /// </summary>
    public class TrackingMapModel
    {
        public ObservableCollection<Plugin.Geolocator.Abstractions.Position> Positions { get; }

        public TrackingMapModel()
        {
            Positions = new ObservableCollection<Plugin.Geolocator.Abstractions.Position>();
        }
    }
}
