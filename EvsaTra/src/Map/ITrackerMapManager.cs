/*
 * Map operations for a tracker view: adding positions, setting a target route, switching map type
 * and panning the camera, with resets for the route, the positions, or everything.
 */
using EvsaTra.Config;
using Xamarin.Forms.Maps;

namespace EvsaTra.Map
{
    public interface ITrackerMapManager
    {
        void AddPosition(params Position[] positions);

        void ResetAll();

        void ResetTargetRoute();

        void ResetPositions();

        void SetTargetRoute(Position[] track);

        void SetMapType(TrackingMapType mapType);

        /// <summary>
        /// Bearing and tilt default to null, so callers may pass only position and zoom.
        /// </summary>
        void PanCamera(double lat, double lon, float zoom, float? bearing = null,
                       float? tilt = null);
    }
}
