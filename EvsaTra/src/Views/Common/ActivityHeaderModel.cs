using System;
using EvsaTra.Core;

namespace EvsaTra.Views.Common
{
    /// <summary>
    /// Binding context of the <see cref="ActivityHeaderView" />: who did which activity, when and with what.
    /// </summary>
    public class ActivityHeaderModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ProfilePictureRelUrl { get; set; }
        public string Name { get; set; }
        public SportTypesEnum SportType { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public string EquipmentName { get; set; }
    }
}
