using EvsaTra.Core;

namespace EvsaTra.Models
{
    public class KeyFigureUtil
    {
        public static Icon GetIconForKeyfigure(KeyfigureType keyfigure)
        {
            var icon = Icon.Default;
            var keyfigureVar = Keyfigures.GetKeyfigureByType(keyfigure);
            if (keyfigureVar != null)
            {
                icon = keyfigureVar.Icon ?? Icon.Default;
            }
            return icon;
        }
    }
}
