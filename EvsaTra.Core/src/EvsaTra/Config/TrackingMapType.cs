/*
 * Map styles a tracking view can choose; values are implicit, starting with Street at 0.
 */
namespace EvsaTra.Config
{
    public enum TrackingMapType
    {
        Street, Hybrid, Satellite, OpenStreet, OpenCycle
    }
}
