/*
 * Draws a read-only route preview: a bound array of positions becomes one polyline plus numbered
 * distance pins, and the camera is fitted to the route. Setting Positions or StrokeColor both
 * rebuild everything through Changed, so the line, the pins and the visible region always come
 * from the current array. MapSpanExtensions.GetBounds turns a list of positions into a MapSpan. It
 * finds the bounding box, takes the great-circle midpoint of its two corners as the centre, and
 * uses half the corner-to-corner distance as the radius.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using EvsaTra.Common;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;


namespace EvsaTra.Map
{
    public class GenericPreviewMap : Xamarin.Forms.Maps.Map, IPreviewMapBase
    {
        /// <summary>
        /// Any new array, including null, triggers Changed with the old and new values. The old
        /// value is used only to decide whether existing map elements must be cleared.
        /// </summary>
        public static readonly BindableProperty PositionsProperty = BindableProperty.Create(
            "Positions",
            typeof(Position[]),
            typeof(GenericPreviewMap),
            default(Position[]),
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => (bindable as GenericPreviewMap)?.Changed(oldValue as Position[], newValue as Position[]));

        /// <summary>
        /// A colour change has no route data of its own, so it redraws the current Positions as
        /// both old and new value. If Positions is null, nothing is cleared or drawn.
        /// </summary>
        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(
            "StrokeColor",
            typeof(Color),
            typeof(GenericPreviewMap),
            AppColors.AccentBlue,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => { if (bindable is GenericPreviewMap map) map.Changed(map.Positions, map.Positions); });

        public Color StrokeColor
        {
            get => (Color)GetValue(StrokeColorProperty);
            set
            {
                if (StrokeColor == value)
                {
                    return;
                }

                SetValue(StrokeColorProperty, value);
                OnPropertyChanged(nameof(StrokeColor));
            }
        }
        public Position[] Positions
        {
            get => (Position[])GetValue(PositionsProperty);
            set
            {
                if (Equals(Positions, value))
                {
                    return;
                }

                SetValue(PositionsProperty, value);
                OnPropertyChanged(nameof(Positions));
            }
        }

        /// <summary>
        /// Rebuilds the preview from scratch. Pins are always cleared, and map elements are cleared
        /// only when a previous array existed. The route is added, and the camera moved, only when
        /// the new array has at least one point, so GetBounds never sees an empty list from here.
        /// </summary>
        private void Changed(Position[] oldValue, Position[] newValue)
        {
            DistanceMarkers.Clear();

            if (oldValue != null)
            {
                MapElements.Clear();
            }

            if (newValue != null)
            {
                // The stroke is 5 wide on iOS and 10 on every other platform.
                var route = new Xamarin.Forms.Maps.Polyline
                {
                    StrokeColor = StrokeColor,
                    StrokeWidth = DeviceInfo.Platform == DevicePlatform.iOS ? 5 : 10
                };

                Position? lastPosition = null;
                var routeLength = 0d;
                var marker = 0;
                foreach (var position in newValue)
                {
                    route.Geopath.Add(position);

                    // The first point has no predecessor, so distance starts accumulating only
                    // from the second point.
                    if (lastPosition != null)
                    {
                        routeLength += position.CalculateDistance(lastPosition.Value);
                        // The cast applies to routeLength before the integer division, so this
                        // compares whole thousands of accumulated distance against the number of
                        // pins placed. At most one pin is added per point. If one step jumps from
                        // 900 to 3100, this point gets pin "1", and the following point adds pin
                        // "2" because 3 > 1 still holds.
                        if ((int)routeLength / 1000 > marker)
                        {
                            var bearing = lastPosition.Value.Bearing(position);
                            // The pin is placed at the first point past each thousand, not at the
                            // exact crossing, and its label is the 1-based thousand count.
                            DistanceMarkers.Add(new Pin { Position = position, Type = PinType.Generic, Label = $"{marker + 1}" });

                            marker++;
                        }
                    }
                    lastPosition = position;
                }

                if (route.Geopath.Any())
                {
                    MapElements.Add(route);
                    var bounds = route.Geopath.GetBounds();

                    MoveToRegion(bounds);
                }
            }
        }

        /// <summary>
        /// LiteMode is a plain field with change notification. It is not a BindableProperty, and no
        /// drawing code here reads it.
        /// </summary>
        private bool liteMode;
        public bool LiteMode
        {
            get => liteMode;
            set
            {
                if (liteMode == value)
                {
                    return;
                }

                liteMode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Cleared and refilled on every Changed call, so bound pin views always match the current
        /// route.
        /// </summary>
        public ObservableCollection<Pin> DistanceMarkers { get; } = new ObservableCollection<Pin>();
    }


    public static class MapSpanExtensions
    {
        /// <summary>
        /// Callers here pass only non-empty lists. With an empty list, the ±1000 starting values
        /// below would be used as coordinates.
        /// </summary>
        public static MapSpan GetBounds(this System.Collections.Generic.IList<Position> geoPositions)
        {
            // The sentinels lie outside any valid latitude or longitude, so the first point
            // replaces all four.
            double minLat = 1000.0;
            double minLong = 1000.0;
            double maxLat = -1000.0;
            double maxLong = -1000.0;

            foreach (Position geoPoint in geoPositions)
            {
                minLat = Math.Min(geoPoint.Latitude, minLat);
                minLong = Math.Min(geoPoint.Longitude, minLong);
                maxLat = Math.Max(geoPoint.Latitude, maxLat);
                maxLong = Math.Max(geoPoint.Longitude, maxLong);
            }

            var position1 = new Position(minLat, minLong);
            var position2 = new Position(maxLat, maxLong);

            // The min/max corners are treated as two points, with lat1/lon2 at the south-west and
            // lat2 at the north-east. The formula below returns the great-circle midpoint between
            // them.
            var lat1 = ToRadian(position1.Latitude);
            var lat2 = ToRadian(position2.Latitude);
            var lon2 = ToRadian(position1.Longitude);

            var dLon = ToRadian(maxLong - minLong);

            var x = Math.Cos(lat2)* Math.Cos(dLon);
            var y = Math.Cos(lat2)* Math.Sin(dLon);

            var lat3 = Math.Atan2(Math.Sin(lat1) + Math.Sin(lat2), Math.Sqrt((Math.Cos(lat1) + x) * (Math.Cos(lat1) + x) + y * y));
            var lon3 = lon2 + Math.Atan2(y, Math.Cos(lat1) + x);

            // CoordinatesToKilometers gives the corner-to-corner distance, which is scaled by 1000
            // to get metres for Distance.
            var distanceInMetres = UnitConverters.CoordinatesToKilometers(position1.Latitude, position1.Longitude, position2.Latitude, position2.Longitude) * 1000;

            var center = new Position(ToDegree(lat3), ToDegree(lon3));
            // The radius is half the diagonal plus 5 m. For a 2000 m diagonal it is (2000+10)/2 =
            // 1005 m, which leaves a little margin around the route.
            var radius = new Distance((distanceInMetres+10) / 2);

            return MapSpan.FromCenterAndRadius(center, radius);
        }

        public static double ToRadian(this double value)
        {
            return UnitConverters.DegreesToRadians(value);
        }
        public static double ToDegree(this double value)
        {
            return UnitConverters.RadiansToDegrees(value);
        }
    }
 }
