// Stand-in for Plugin.Geolocator's CrossGeolocator: the phone's GPS last knew the first track point (lat, lon,
// ele) of the GPX file named by the setting EVSATRA_GPX; with none set it knows no place. The fixes while
// tracking come from the position service stand-in (stubs/EvsaTra.Devices), which replays the same file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GpxGeolocator();
    }

    internal class GpxGeolocator : IGeolocator
    {
        public Task<Position> GetLastKnownLocationAsync()
        {
            var path = Environment.GetEnvironmentVariable("EVSATRA_GPX");
            var point = File.Exists(path ?? string.Empty)
                ? XDocument.Load(path).Descendants().FirstOrDefault(e => e.Name.LocalName == "trkpt")
                : null;
            if (point == null) return Task.FromResult<Position>(null);

            double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);
            var ele = point.Elements().FirstOrDefault(e => e.Name.LocalName == "ele");
            return Task.FromResult(new Position(Number((string)point.Attribute("lat")), Number((string)point.Attribute("lon")))
            {
                Altitude = ele == null ? 0 : Number(ele.Value)
            });
        }
    }
}
