// Stand-in for the Xamarin.Forms.Maps package: the map keeps its pins, map elements and visible
// region (MoveToRegion sets VisibleRegion); it draws nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public IList<MapElement> MapElements { get; } = new ObservableCollection<MapElement>();
        public MapSpan VisibleRegion { get; private set; }
        public bool IsShowingUser { get; set; }
        public bool MoveToLastRegionOnLayoutChange { get; set; } = true;
        public bool HasZoomEnabled { get; set; } = true;
        public bool HasScrollEnabled { get; set; } = true;

        /// <summary>
        /// VisibleRegion is set at once here; in Xamarin.Forms.Maps the platform renderer sets it
        /// only after the map has moved.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan;
            OnPropertyChanged(nameof(VisibleRegion));
        }
    }

    public class MapElement
    {
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
    }

    public class Polyline : MapElement
    {
        public IList<Position> Geopath { get; } = new ObservableCollection<Position>();
    }

    public enum PinType { Generic }

    public class Pin
    {
        public Position Position { get; set; }
        public PinType Type { get; set; }
        public string Label { get; set; }
    }

    public readonly record struct Position(double Latitude, double Longitude);

    public readonly record struct Distance(double Meters)
    {
        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public sealed class MapSpan
    {
        MapSpan(Position center, Distance radius) { Center = center; Radius = radius; }
        public Position Center { get; }
        public Distance Radius { get; }
        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }
}
