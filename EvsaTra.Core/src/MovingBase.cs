using System.Collections.Generic;

namespace EvsaTra.Core
{
    /// <summary>
    /// Base class for moving average calculations
    /// </summary>
    /// <typeparam name="T">Type of data</typeparam>
    public abstract class MovingBase<T>
    {
        /// <summary>
        /// Calculates the average
        /// </summary>
        /// <returns></returns>
        public abstract T CalcMovingValue();

        protected readonly Queue<T> values = new Queue<T>();

        protected MovingBase(int length)
        {
            Length = length;
        }

        /// <summary>
        /// Fill count of averaged value
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Length of elements to average
        /// </summary>
        public int Length { get; }

        /// <summary>
        /// Clears all buffer and resets.
        /// </summary>
        public void Clear()
        {
            values.Clear();
            Count = 0;
        }

        public virtual void Add(T value)
        {
            Count++;
            values.Enqueue(value);

            if (values.Count > Length)
            {
                var dequeued = values.Dequeue();
                ValueDequeued(dequeued);
                Count--;
            }
        }

        protected virtual void ValueDequeued(T value)
        {
        }
    }
    
}
