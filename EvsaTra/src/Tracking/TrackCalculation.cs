/*
 * Turns a stream of raw GPS positions into filtered, enriched track points and running key
 * figures: distance, pause and motion time, average speed, ascent and descent. NewPosition is the
 * entry point. It filters each position through FilterLocation, whose accuracy, speed and gradient
 * checks can route a point to AddBadLocation. DoCalculations then adds distance and smoothed
 * elevation, sensor values are attached, and CalculateKeyFigures builds the snapshot. Between
 * calls the instance keeps the previous accepted position, the running totals and a buffer of
 * rejected positions, and Reset clears all of them. A position is dropped unless its timestamp is
 * at least 10 ms after the previous accepted one, so input must come in time order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using EvsaTra.Core;
using EvsaTra.Core.Utils;
using EvsaTra.Sensors;
using Plugin.Geolocator.Abstractions;

namespace EvsaTra.Tracking
{
    [EvsaTra.Core.Annotations.Preserve(AllMembers = true)]
    public class TrackCalculation
    {
        /// <summary>
        /// Collects consecutive rejected positions so that a run of poor fixes can still yield a
        /// point. Any position that passes FilterLocation clears it.
        /// </summary>
        private readonly Queue<Position> badLocations = new Queue<Position>();
        private readonly MovingAverageElevation altitudeMovingAverage;
        private readonly TrackCalculationParameters calcParameters;
        private readonly ILogger logger;
        /// <summary>
        /// Index stamped on each accepted PositionAdvanced; it only increments when NewPosition
        /// accepts a position.
        /// </summary>
        private int counter;
        /// <summary>
        /// Set by FilterLocation for the latest candidate; gradient also seeds the Gradient of the
        /// next PositionAdvanced in DoCalculations.
        /// </summary>
        private double distanceToPrevious;
        private double elevationGain;
        private double elevationLoss;
        private double gradient;
        /// <summary>
        /// Reference altitude for the ascent/descent hysteresis; null until the first accepted
        /// position after Reset.
        /// </summary>
        private double? lastUsedAltitude;
        /// <summary>
        /// Last accepted position, the reference for filtering, distance and pause time.
        /// </summary>
        private PositionAdvanced previousLocation;
        private double sumDistance;
        private TimeSpan timeInPause;

        public TrackCalculation(TrackCalculationParameters calcParameters, ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.calcParameters = calcParameters ?? throw new ArgumentNullException(nameof(calcParameters));
            // Must exist before Reset runs, because Reset clears it.
            altitudeMovingAverage = new MovingAverageElevation(calcParameters.AltitudeMovingAverageLength);
            Reset();
        }

        /// <summary>
        /// Null until the first accepted position and again after each Reset.
        /// </summary>
        public KeyfigureData LastKeyfigureData { get; private set; }

        /// <summary>
        /// Reset overwrites this with the current time, so a custom start must be set after
        /// construction or Reset.
        /// </summary>
        public DateTimeOffset StartDate { get; set; } = DateTimeOffset.Now;

        /// <summary>
        ///     Add a new location, if the track shall be stared. returns null, if a lcoation gets rejected.
        /// </summary>
        private Position AddBadLocation(Position location)
        {
            // Returns null or one of the buffered positions, which may be older than location.
            // With accuracies 40, 25 and 30 arriving in turn, the third call picks 25, with ties
            // keeping the earlier entry, and empties the buffer. That pick is then dropped if its
            // accuracy exceeds MaxAcceptableAccuracy, if location is more than 5 s newer, or if it
            // lies over 50 m from location.
            Position result = null;
            if (!badLocations.Contains(location))
                badLocations.Enqueue(location);
            if (badLocations.Count >= 3)
            {
                var bestBadLocation = badLocations.Peek();
                foreach (var badLocation in badLocations)
                    if (badLocation.Accuracy < bestBadLocation.Accuracy)
                        bestBadLocation = badLocation;

                badLocations.Clear();
                result = bestBadLocation;
            }

            // Each lifted comparison is false when result is null, so a null result falls through
            // unchanged.
            if (result?.Accuracy > calcParameters.MaxAcceptableAccuracy)
                result = null;
            else if (location?.Timestamp - result?.Timestamp > TimeSpan.FromSeconds(5))
                result = null;
            else if (result != null && location != null && result.CalculateDistanceMeter(location) > 50)
                result = null;

            if (result != null)
                badLocations.Clear();
            return result;
        }

        private void CalculateElevationGainAndLoss(PositionAdvanced currentPos)
        {
            var alt = currentPos.Altitude;

            // Hysteresis: with threshold 3 and reference 100, an altitude of 102 is ignored, while
            // 104 adds 4 to the gain and moves the reference to 104. Small jitter therefore never
            // accumulates.
            if (lastUsedAltitude.HasValue)
            {
                var diffAltitude = alt - (double)lastUsedAltitude;
                if (Math.Abs(diffAltitude) >= calcParameters.AltitudeChangeThreshold)
                {
                    if (diffAltitude > 0) elevationGain += diffAltitude;
                    else elevationLoss += Math.Abs(diffAltitude);
                    lastUsedAltitude = alt;
                }
            }

            // The first altitude after Reset only sets the reference.
            if (lastUsedAltitude == null)
                lastUsedAltitude = alt;
        }

        public KeyfigureData CalculateKeyFigures(PositionAdvanced currentPosition, PositionAdvanced previousPosition)
        {
            // Falls back to the clock only when no position is given; otherwise the position's own
            // timestamp drives all durations.
            var currentTime = DateTimeOffset.Now;
            double speed = 0;
            double currentAltitude = 0;
            if (currentPosition != null)
            {
                currentTime = currentPosition.Timestamp;
                // A step under 0.5 m counts its whole interval since the previous position as
                // pause.
                if (currentPosition.DistanceToPrevious < 0.5)

                {
                    if (previousPosition != null)
                        timeInPause += currentPosition.Timestamp - previousPosition.Timestamp;
                }

                speed = currentPosition.Speed;
                currentAltitude = currentPosition.Altitude;
            }

            // Example: 1200 m after 600 s gives 2 m/s. A zero or negative elapsed time yields NaN,
            // infinity or a negative value, which is replaced by 0.
            var averageSpeed = sumDistance / (currentTime - StartDate).TotalSeconds;
            if (double.IsNaN(averageSpeed) || double.IsInfinity(averageSpeed) || averageSpeed < 0)
                averageSpeed = 0;

            speed = Math.Max(0, speed);
            averageSpeed = Math.Max(0, averageSpeed);


            var keyfigureData = new KeyfigureData();

            // Current
            keyfigureData.Set(Keyfigures.CurrentSpeed, speed);
            keyfigureData.Set(Keyfigures.CurrentElevation, currentAltitude);

            keyfigureData.Set(Keyfigures.StartTime, StartDate);
            // Left at the default because the track is still running.
            keyfigureData.Set(Keyfigures.StopTime, default(DateTimeOffset));

            keyfigureData.Set(Keyfigures.TimeInPause, timeInPause);
            // Motion time is total time minus accumulated pause.
            keyfigureData.Set(Keyfigures.TimeInMotion, currentTime - StartDate - timeInPause);

            keyfigureData.Set(Keyfigures.TimeTotal, currentTime - StartDate);
            keyfigureData.Set<double?>(Keyfigures.Distance, sumDistance);
            keyfigureData.Set(Keyfigures.AverageSpeed, averageSpeed);

            // Wall-clock time, unlike the position-based times above.
            keyfigureData.Set<DateTimeOffset>(Keyfigures.CurrentTime, DateTime.Now);
            keyfigureData.Set(Keyfigures.Ascend, elevationGain);
            keyfigureData.Set(Keyfigures.Descend, elevationLoss);

            return keyfigureData;
        }

        private Position FilterLocation(Position proposedPosition, Position previousPosition)
        {
            logger.LogTrace("Filtering new Position: " + FormatPosition(proposedPosition));

            // Rejects the identical reference and any timestamp less than 10 ms after the previous
            // one, which includes older timestamps. With no previous position the lifted
            // comparison is false.
            if (proposedPosition == previousPosition || proposedPosition?.Timestamp - previousPosition?.Timestamp < TimeSpan.FromSeconds(0.01))
            {
                logger.LogDebug("proposedPosition and previousPosition are the same ");
                //ignore Same Location
                return null;
            }

            // Exactly zero latitude or longitude is treated as no fix yet.
            if (proposedPosition != null && (Math.Abs(proposedPosition.Latitude) <= 0.0 || Math.Abs(proposedPosition.Longitude) <= 0.0))
            {
                logger.LogWarning("Location: (0,0)");
                //Gps not available or not accurate yet
                return null;
            }


            // From here proposedPosition may be replaced by a buffered position or become null.
            if (proposedPosition?.Accuracy > calcParameters.MaxAcceptableGoodAccuracy)
            {
                logger.LogWarning($"Accuracy: ({proposedPosition.Accuracy} >= {calcParameters.MaxAcceptableGoodAccuracy})");
                proposedPosition = AddBadLocation(proposedPosition);
            }

            // if second position
            if (previousPosition != null && proposedPosition != null)
            {
                // Distance in meters.
                distanceToPrevious = GeolocatorUtils.CalculateDistance(proposedPosition, previousPosition,
                        GeolocatorUtils.DistanceUnits.Kilometers) * 1000;
                var elevationDiff = Math.Abs(proposedPosition.Altitude - previousPosition.Altitude);
                // Rounded to whole degrees of absolute slope.
                gradient = Math.Round(Math.Atan(elevationDiff / distanceToPrevious) * 180 / Math.PI);


                // The allowed accuracy scales with the step length. Example: MinimumDistance 10, a
                // 4 m step and factor 2 allow 20, so accuracy 25 is rejected.
                var maxAcceptableAccuracy = Math.Max(calcParameters.MinimumDistance, distanceToPrevious) * calcParameters.DistanceToPreviousFactor;

                if (proposedPosition.Accuracy > maxAcceptableAccuracy)
                {
                    logger.LogWarning($"Location: ({proposedPosition.Accuracy} >= {maxAcceptableAccuracy})");
                    proposedPosition = AddBadLocation(proposedPosition);
                }


                // Speed calculations
                if (calcParameters.SpeedSanityCheck && proposedPosition != null)
                {
                    var totalTime = proposedPosition.Timestamp - previousPosition.Timestamp;
                    // Implied speed in m/s from distance and timestamp gap.
                    var speed = distanceToPrevious / totalTime.TotalSeconds;
                    if (speed > calcParameters.MaxReasonableSpeed)
                    {
                        logger.LogWarning($"Speed : ({speed} >=  {calcParameters.MaxReasonableSpeed}) m/s");

                        proposedPosition = AddBadLocation(proposedPosition);

                        // A substituted position gets speed 0.
                        if (proposedPosition != null)
                            proposedPosition.Speed = 0;
                    }
                }


                // Checks the gradient computed for the original candidate.
                if (calcParameters.GradientSanityCheck && proposedPosition != null)
                    if (gradient > calcParameters.MaxReasonableGradient)
                    {
                        logger.LogWarning($"Gradient: ({gradient} > {calcParameters.MaxReasonableGradient})°");
                        proposedPosition = AddBadLocation(proposedPosition);
                    }
            }

            if (proposedPosition != null)
            {
                // An accepted position ends any run of bad ones.
                badLocations.Clear();
                logger.LogTrace("Position after Filter:" + FormatPosition(proposedPosition));
                return proposedPosition;
            }

            logger.LogTrace("Bad Position; Removing... ");
            return null;
        }

        private void SmoothElevation(PositionAdvanced proposedPosition)
        {
            altitudeMovingAverage.Add(proposedPosition);

            // One sample is left unsmoothed; from two on, the altitude is overwritten with the
            // configured average. An unknown algorithm value throws.
            if (altitudeMovingAverage.Count >= 2)
            {
                proposedPosition.Altitude = calcParameters.ElevationAveragingAlgo switch
                {
                    ElevationAveragingAlgo.Average => altitudeMovingAverage.Average(),
                    ElevationAveragingAlgo.AverageWeight => altitudeMovingAverage.AverageWeighted(),
                    ElevationAveragingAlgo.AverageTolerance => altitudeMovingAverage.AverageWeightedByTolerance(),
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
        }

        private void TryFillElevationGaps(PositionAdvanced proposedPosition)
        {
        }

        private static string FormatPosition(Position pos)
        {
            // Used only for log text.
            if (pos == null)
                return "null";
            return
                $"{pos.Timestamp:HH:mm:ss} ({pos.Latitude:F6}, {pos.Longitude:F6}) {pos.Altitude:F1}, Acc: {pos.Accuracy:F1}[{pos.AltitudeAccuracy:F1}], {pos.Speed:F2} m/s, Heading: {pos.Heading:F1}";
        }

        public void Reset()
        {
            // Restores the fresh state used by the constructor; StartDate restarts at now.
            badLocations.Clear();
            altitudeMovingAverage.Clear();
            elevationGain = 0;
            elevationLoss = 0;
            StartDate = DateTimeOffset.Now;
            counter = 0;
            sumDistance = 0;
            timeInPause = TimeSpan.Zero;
            this.LastKeyfigureData = null;
            previousLocation = null;
            distanceToPrevious = 0;
            gradient = 0;
            lastUsedAltitude = null;
            timeInPause = TimeSpan.FromSeconds(0);
        }

        public (PositionAdvanced newLocation, KeyfigureData keyfigures) NewPosition(
            Position position,
            bool restoring = false,
            EvsaTraSensorData sensorData = null)
        {
            PositionAdvanced filteredLocation = null;

            // Restoring replays already processed PositionAdvanced points without filtering and
            // takes their AbsoluteDistance as the running total; any other type yields (null,
            // null).
            if (restoring)
            {
                if (position is PositionAdvanced positionAdvanced)
                {
                    filteredLocation = positionAdvanced;
                    filteredLocation.Counter = counter;
                    sumDistance = positionAdvanced.AbsoluteDistance;
                }
            }
            else
            {
                // Filtering runs on a new Position built from the input rather than on the input
                // object.
                var clonedPosition = new Position(position);
                var positionNow = FilterLocation(clonedPosition, previousLocation);
                if (positionNow != null) filteredLocation = DoCalculations(positionNow, previousLocation);
            }

            if (sensorData != null && filteredLocation != null) AddSensorDataToPosition(filteredLocation, sensorData);

            if (filteredLocation != null)
            {
                // Runs after smoothing, so ascent and descent use averaged altitudes.
                CalculateElevationGainAndLoss(filteredLocation);
                // Must run before previousLocation is replaced, because pause time needs the
                // previous timestamp.
                var keyFigures = CalculateKeyFigures(filteredLocation, previousLocation);
                previousLocation = filteredLocation;
                counter++;
                LastKeyfigureData = keyFigures;
                return (filteredLocation, keyFigures);
            }

            // Rejected positions leave previousLocation and counter unchanged.
            return (null, null);
        }

        private PositionAdvanced DoCalculations(Position proposedPosition, PositionAdvanced prev)
        {
            double singleDistance = 0;
            if (prev != null)
            {
                // Adds the step in meters to the running total; the first position adds nothing.
                singleDistance = Math.Abs(GeolocatorUtils.CalculateDistance(prev, proposedPosition,
                    GeolocatorUtils.DistanceUnits.Kilometers) * 1000);
                sumDistance += singleDistance;
            }

            var filteredLocation = new PositionAdvanced(proposedPosition, counter)
            {
                Gradient = gradient,
                DistanceToPrevious = singleDistance,
                AbsoluteDistance = sumDistance
            };

            // Smoothing comes before the gradient so both altitudes in the gradient are smoothed.
            SmoothElevation(filteredLocation);

            if (prev != null)
                filteredLocation.Gradient = proposedPosition.CalculateGradient(prev, filteredLocation.DistanceToPrevious);


            return filteredLocation;
        }


        private void AddSensorDataToPosition(PositionAdvanced filteredLocation, EvsaTraSensorData sensorData)
        {
            // Only values that are present are copied; missing readings leave the position's
            // fields as they are.
            if (sensorData.BleHeartRate?.BeatsPerMinute.HasValue == true)
                filteredLocation.HeartRate = sensorData.BleHeartRate.BeatsPerMinute;

            if (sensorData.BleCyclingSpeedAndCadence?.CrankRpm.HasValue == true)
                filteredLocation.Cadence = sensorData.BleCyclingSpeedAndCadence?.CrankRpm;



            if (sensorData.NativePedometer?.Cadence.HasValue == true)
                filteredLocation.Steps = sensorData.NativePedometer.Cadence;


            // When both step sources report, this running cadence overwrites the pedometer value.
            if(sensorData.BleRunningSpeedAndCadence?.Cadence.HasValue == true)
                filteredLocation.Steps = sensorData.BleRunningSpeedAndCadence.Cadence;
        }
    }
}
