using System;
using System.Linq;

namespace EvsaTra.Core
{
    // https://en.wikipedia.org/wiki/Circular_mean

    ///<inheritdoc />
    public class MovingAverageCircular : MovingBase<double>
    {
        private readonly bool mapValues;

        private readonly double max;
        private readonly double min;

        /// <summary>
        /// Mathematic representation of average in Cos -> x-Axis 
        /// </summary>
        private double xSum;

        /// <summary>
        /// Mathematic representation of average in Sin -> y-Axis 
        /// </summary>
        private double ySum;

        /// <inheritdoc />
        /// <remarks>
        /// Use this constructor only for value which no need mapping eg. window wind angle 
        /// </remarks>
        public MovingAverageCircular(int length) : base(length)
        {
        }

        /// <inheritdoc />
        /// <remarks>
        /// Use this constructor to map to the correct circular unit eg. grad, rad, compass, hours..
        /// </remarks>
        public MovingAverageCircular(int length, double min, double max) : base(length)
        {
            this.min = min;
            this.max = max;
            mapValues = true;
        }

        /// <summary>To map from Unit->Rad </summary>
        private static double Map(double value, double fromSource, double toSource, double fromTarget, double toTarget)
        {
            return (value - fromSource) / (toSource - fromSource) * (toTarget - fromTarget) + fromTarget;
        }

        /// <summary>
        /// Average value, pay attention that it works just for specific circular values
        /// </summary>
        /// <returns></returns>
        private double AverageCircular()
        {
            // Mathematic representation of average in x,y axis 
            // https://en.wikipedia.org/wiki/Circular_mean
            int count = values.Count;
            if (!values.Any())
            {
                return 0;
            }
            return Math.Atan2(ySum / count, xSum / count) * 180.0 / Math.PI;
        }

        /// <summary>
        /// Adds a new value and updates internal data..
        /// </summary>
        /// <param name="value">Circular value to add </param>
        /// <remarks>Be aware that all sin/cos pre calculatings must be done if you have mapped value!</remarks>
        public override void Add(double value)
        {
            var deg = value;
            if (mapValues)
            {
                deg = Map(value, min, max, 0, 360);
            }
            ySum += Math.Sin(deg * Math.PI / 180.0);
            xSum += Math.Cos(deg * Math.PI / 180.0);

            base.Add(deg);
        }
        
        protected override void ValueDequeued(double value)
        {
            ySum -= Math.Sin(value * Math.PI / 180.0);
            xSum -= Math.Cos(value * Math.PI / 180.0);

            base.ValueDequeued(value);
        }


        /// <summary>
        /// Calculates a circular average value
        /// </summary>
        /// <remarks> Be aware that all sin/cos pre calculatings must be done if you have mapped value!</remarks>
        public override double CalcMovingValue()
        {
            if (mapValues)
            {
                return Map((AverageCircular() + 360) % 360, 0, 360, min, max);
            }

            return AverageCircular();
        }
    }
}
