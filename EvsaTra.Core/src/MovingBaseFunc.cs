using System.Collections.Generic;

namespace EvsaTra.Core
{
	/// <summary>
	/// Base class for moving average calculations
	/// </summary>
	/// <typeparam name="T">Type of data</typeparam>
	/// <typeparam name="TReturn">Type of return data</typeparam>
	public abstract class MovingBaseFunc<T,TReturn>
	{
		/// <summary>
		/// Calculates the average
		/// </summary>
		/// <returns></returns>
		public abstract TReturn CalcMovingValue();
		/// <summary>
		/// Checks if the item still must be in the list according the inner logic of the class to calculate the result
		/// </summary>
		/// <returns></returns>
		public abstract bool IsValid(T oldestItem, T current);
		
		protected readonly List<T> values = new List<T>();

		protected MovingBaseFunc()
		{
            
		}

		/// <summary>
		/// Fill count of averaged value
		/// </summary>
		public int Count => values.Count;
		
		/// <summary>
		/// Clears all buffer and resets.
		/// </summary>
		public void Clear()
		{
			values.Clear();
		}

		/// <summary>
		/// Adds a value
		/// </summary>
		/// <param name="value"></param>
		public virtual void Add(T value)
		{
			values.Add(value);
			while (values.Count > 0)
			{
				if (IsValid(values[0], value))
				{
					break;
				}
				var dequeued = values[0];
				values.RemoveAt(0);
				ValueDequeued(dequeued);
			}
		}

		protected virtual void ValueDequeued(T value)
		{}
	}
}
