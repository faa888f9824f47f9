/*
 * Two-state geolocation availability; Unavailable is 0, so it is the default value.
 */
using EvsaTra.Core.Annotations;

namespace EvsaTra.Core
{
    public enum GeolocationStatus
    {
        Unavailable,
        Available
    }
}
