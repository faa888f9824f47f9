// Stand-in for Plugin.Media (not served here): the app only readies the media plugin before it asks
// the camera and gallery services; there is no camera to ready, so initializing just succeeds.
using System.Threading.Tasks;

namespace Plugin.Media
{
    public class CrossMedia
    {
        public static CrossMedia Current { get; } = new CrossMedia();

        public Task<bool> Initialize() => Task.FromResult(true);
    }
}
