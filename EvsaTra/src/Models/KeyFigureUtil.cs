/*
 * Looks up the icon for a key figure type and falls back to Icon.Default when no key figure
 * matches the type or the match has no icon.
 */
using EvsaTra.Core;

namespace EvsaTra.Models
{
    public class KeyFigureUtil
    {
        public static Icon GetIconForKeyfigure(KeyfigureType keyfigureType)
        {
            var icon = Icon.Default;
            var keyfigure = Keyfigures.GetKeyfigureByType(keyfigureType);
            if (keyfigure != null)
            {
                icon = keyfigure.Icon ?? Icon.Default;
            }
            return icon;
        }
    }
}
