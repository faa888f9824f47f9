/*
 * Choice of elevation averaging method; Average is 0 and the default.
 */
namespace EvsaTra.Core.Utils
{
    public enum ElevationAveragingAlgo
    {
        Average,
        AverageWeight,
        AverageTolerance
    }
}
