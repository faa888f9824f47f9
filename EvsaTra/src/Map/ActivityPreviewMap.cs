/*
 * Draws an Activity's recorded positions on a map as a simplified blue line and zooms the map to
 * fit it. Assigning Activity, directly or through binding, runs ActivityChanged via the bindable
 * property's change callback. ActivityChanged builds the route polyline and stores it in a field.
 * CenterMap reads that field both right after the route is built and again on every size
 * allocation, because a region can only be applied once the view has a height.
 */
using Autofac;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using EvsaTra.Common;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Common.Simplify;

namespace EvsaTra.Map
{
    /// <summary>
    /// Defines the <see cref="ActivityPreviewMap" />
    /// </summary>
    public class ActivityPreviewMap : Xamarin.Forms.Maps.Map, IPreviewMapBase
    {
        #region Fields

        /// <summary>
        /// Defines the ActivityProperty
        /// </summary>
        public static readonly BindableProperty ActivityProperty =
            BindableProperty.Create(nameof(Activity), typeof(Activity), typeof(ActivityPreviewMap), null,
                BindingMode.OneWay, null,
                (bindable, oldValue, newValue) =>
                    (bindable as ActivityPreviewMap)?.ActivityChanged(oldValue as Activity, newValue as Activity));

        /// <summary>
        /// Defines the route
        /// </summary>
        private Polyline route;
        /// <summary>
        /// Stored and reported through LiteMode; nothing else in this class reads it.
        /// </summary>
        private bool _liteMode;

        #endregion

        #region Methods

        /// <summary>
        /// The ActivityChanged.
        /// </summary>
        /// <param name="oldValue">The oldValue<see cref="Activity"/>.</param>
        /// <param name="newValue">The newValue<see cref="Activity"/>.</param>
        private void ActivityChanged(Activity oldValue, Activity newValue)
        {
            // The map is cleared only when there was a previous activity, so elements added before
            // the first assignment stay.
            if (oldValue != null)
            {
                MapElements.Clear();
            }

            if (newValue != null)
            {
                route = new Polyline
                {
                    StrokeColor = AppColors.AccentBlue,
                    StrokeWidth = DeviceInfo.Platform == DevicePlatform.iOS ? 5f : 10f
                };

                // Sorting by Counter puts the line in recording order, e.g. counters 3, 1, 2
                // become 1, 2, 3. A null Positions gives a null list, which the next check treats
                // as too few.
                var elements = newValue.Positions?.OrderBy(x => x.Counter).ToList();

                // With two or fewer positions the new route stays empty and is not added, and the
                // map is not moved.
                if (elements?.Count > 2)
                {
                    // The tolerance is in degrees: 0.00003 is about 3 m, so corners stay.
                    foreach (var item in elements.Simplify((position, activityPosition) => position.Counter == activityPosition.Counter, x => x.Lat, x => x.Lon, 0.00003))
                    {
                        var position = new Position(item.Lat, item.Lon);
                        route.Geopath.Add(position);
                    }

                    // Added only after its whole Geopath is filled.
                    MapElements.Add(route);

                    // This may do nothing if the view has no height yet; OnSizeAllocated repeats
                    // the centering later.
                    CenterMap();
                }
            }
        }

        /// <summary>
        /// The OnSizeAllocated.
        /// </summary>
        /// <param name="width">The width<see cref="double"/>.</param>
        /// <param name="height">The height<see cref="double"/>.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Re-centers whenever the size changes, so a route set before layout is fitted once
            // the view has a height.
            CenterMap();
        }

        /// <summary>
        /// The CenterMap.
        /// </summary>
        private void CenterMap()
        {
            // Skips the move when no activity has produced a route yet, or the route has no
            // points.
            if (route?.Geopath.Count > 0)
            {
                var bounds = route.Geopath.GetBounds();

                try
                {
                    // MoveToRegion is only tried once the view has a height, and any exception it
                    // throws is ignored.
                    if (Height > 0)
                    {
                        MoveToRegion(bounds);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the Activity.
        /// </summary>
        public Activity Activity
        {
            get => (Activity)GetValue(ActivityProperty);
            set
            {
                // An equal value returns early, so it neither sets the property nor raises a
                // change notification.
                if (Equals(Activity, value))
                {
                    return;
                }

                SetValue(ActivityProperty, value);
                OnPropertyChanged();
            }
        }

        public bool LiteMode
        {
            get => _liteMode;
            set
            {
                if (_liteMode == value)
                {
                    return;
                }

                _liteMode = value;
                OnPropertyChanged();
            }
        }
    }
}
