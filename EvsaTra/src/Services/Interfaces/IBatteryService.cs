/*
 * Two battery optimization calls: one starts a setting step, the other checks whether
 * optimizations are ignored.
 */
namespace EvsaTra.Services.Interfaces
{
    public interface IBatteryService
    {
        public void StartSetting();
        public bool CheckIsIgnoringBatteryOptimizations();
    }
}
