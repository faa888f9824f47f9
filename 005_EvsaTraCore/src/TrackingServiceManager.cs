using EvsaTra.Core.Utils;

 
namespace EvsaTra.Core
{
    public class TrackingServiceManager
    {
        public TrackingServiceManager()
        {
        }
    }
}
