/*
 * Platform hook that sets the status bar colour from a System.Drawing.Color plus a force flag.
 */
using System.Drawing;

namespace EvsaTra.Core
{
    public interface IEnvironment
    {
        void SetStatusBarColor(Color color, bool force);
    }
}
