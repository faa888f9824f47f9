/*
 * Holds thresholds and on/off switches for track calculations. Default creates a new instance on
 * every read, so changing it affects only that caller. It sets AltitudeMovingAverageLength to 7
 * rather than the initializer's 6 and leaves MaxReasonableGradient at 45.
 */
using EvsaTra.Core.Annotations;

namespace EvsaTra.Core.Utils
{
    [Preserve(AllMembers = true)]
    public class TrackCalculationParameters
    {
        public static TrackCalculationParameters Default => new TrackCalculationParameters
        {
            AltitudeChangeThreshold = 5,
            AltitudeMovingAverageLength = 7,
            MaxAcceptableGoodAccuracy = 36,
            MaxAcceptableAccuracy = 50,
            MaxAltitudeAccuracy = 50,
            MaxReasonableSpeed = 90,
            MinimumDistance = 7.5D,
            SpeedSanityCheck = true,
            GradientSanityCheck = true,
            MinAccuracyGradientCheck = 30,
            MaxReasonableAltitudeDeltaGradientRestore = 10,
            ElevationAveragingAlgo = ElevationAveragingAlgo.Average
        };

        public TrackCalculationParameters()
        {
        }
        
        /// <summary>
        /// This is the ratio of the accuracy limit to the minimum distance, computed in double:
        /// with the defaults, 50 / 7.5 ≈ 6.67, and a MinimumDistance of 0 yields positive infinity.
        /// </summary>
        public double DistanceToPreviousFactor => MaxAcceptableAccuracy / MinimumDistance;


        public ElevationAveragingAlgo ElevationAveragingAlgo { get; set; }

        /// <summary>
        /// How big is the threshold till an altitude is with the next point reached
        /// </summary>
        public double AltitudeChangeThreshold { get; set; } = 5;

        /// <summary>
        /// This value applies to instances made with the constructor; Default replaces it with 7.
        /// </summary>
        public int AltitudeMovingAverageLength { get; set; } = 6;


        /// <summary>
        /// Accuracy till the provided location must be packed in a new issue
        /// </summary>
        
        public float MaxAcceptableGoodAccuracy { get; set; } = 36;


        /// <summary>
        /// This is also the numerator of DistanceToPreviousFactor, so changing it scales that
        /// factor.
        /// </summary>
        public float MaxAcceptableAccuracy { get; set; } = 50;
        public float MaxAltitudeAccuracy { get; set; } = 50;
        public int MaxReasonableSpeed { get; set; } = 90;

        /// <summary>
        /// 7.5 meters: 50% of Phone accuracy. 
        /// </summary>
        public double MinimumDistance { get; set; } = 7.5;

        public bool SpeedSanityCheck { get; set; } = true;
        public bool GradientSanityCheck { get; set; } = true;
        public double MaxReasonableGradient { get; set; } = 45;
        public double MinAccuracyGradientCheck { get; set; } = 30;
        public double MaxReasonableAltitudeDeltaGradientRestore { get; set; } = 10;

    }
}
