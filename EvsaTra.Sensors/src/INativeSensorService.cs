using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using EvsaTra.Core;

namespace EvsaTra.Sensors
{
    public interface INativeSensorService : ISensorService<NativeSensor>, IDisposable
    {
        /// <summary>
        /// Discover sensors available on hardware
        /// </summary>
        Task<IReadOnlyList<NativeSensor>> GetAvailableSensorsAsync();

        bool IsAvailable(
#if !OS_IOS
            [SuppressMessage("Sonar.CodeSmell", "S1172:Unused method parameters should be removed", Justification = "ios implementation does not use parameter")]
#endif
            NativeSensor nativeSensor);
    }
}
