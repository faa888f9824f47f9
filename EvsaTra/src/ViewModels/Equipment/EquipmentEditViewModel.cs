/*
 * Declares an equipment editing view model on the shared base, constructed with a logger factory.
 */
using Microsoft.Extensions.Logging;

using EvsaTra.ViewModels.Base;

namespace EvsaTra.ViewModels.Equipment
{
    public class EquipmentEditViewModel : EvsaTraViewModelBase
    {
        public EquipmentEditViewModel(ILoggerFactory loggerFactory)
            : base(loggerFactory)
        {
        }

        public void LoadEquipment(string equipmentId)
        {
        }
    }
}
