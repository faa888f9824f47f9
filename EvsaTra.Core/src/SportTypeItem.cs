/*
 * Pairs a sport type with its integer Id and a display name from SportTypeResources, falling back
 * to the enum name when no resource matches.
 */
using System;

namespace EvsaTra.Core
{
    public class SportTypeItem
    {
        public SportTypeItem(SportTypesEnum type)
        {
            Id = (int)type;
            Type = type;
            
            Name = EvsaTra.Core.Resources.SportTypeResources.ResourceManager.GetString(type.ToString()) ?? type.ToString();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public SportTypesEnum Type { get; set; }
    }
}
