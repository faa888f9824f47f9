using Xamarin.Forms;

namespace EvsaTra.Common.Effects
{
    /// <summary>
    /// Asks the platform to draw an entry without its native border or underline.
    /// </summary>
    public class PlainEntry : RoutingEffect
    {
        public PlainEntry() : base("EvsaTra.PlainEntry")
        {
        }
    }
}
