using System.Threading.Tasks;
using EvsaTra.Api;

namespace EvsaTra.ViewModels.FieldTesting
{
    /// <summary>
    /// Adds a component of the given type to the field test; true if it was added.
    /// </summary>
    public delegate Task<bool> AddComponentDelegate(ComponentTypeDto component, string model, string manufacturer, int modelYear);
}
