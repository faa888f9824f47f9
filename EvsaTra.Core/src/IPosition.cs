/*
 * Read-only position sample: latitude, longitude, altitude with its accuracy, heading, speed and
 * the time it was updated.
 */
using System;

namespace EvsaTra.Core
{
    public interface IPosition
    {
        DateTime Updated { get; }
        double Altitude { get; }
        double AltitudeAccuracy { get; }
        double Heading { get; }
        double Latitude { get; }
        double Longitude { get; }
        double Speed { get; }
    }
}
