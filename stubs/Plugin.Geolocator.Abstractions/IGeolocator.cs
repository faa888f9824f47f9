// Stand-in for Plugin.Geolocator.Abstractions' IGeolocator: the phone's GPS, as the map asks it for a place.
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
        Task<Position> GetLastKnownLocationAsync();
    }
}
