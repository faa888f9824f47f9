using System;
using System.Reactive.Disposables;

namespace EvsaTra.Tracking
{
    public static class TrackingServiceExtensions
    {
        /// <summary>Adds the subscription to the given bag, which disposes it with the rest.</summary>
        public static T DisposeWith<T>(this T item, CompositeDisposable compositeDisposable) where T : IDisposable
        {
            compositeDisposable.Add(item);
            return item;
        }

        /// <summary>Linear interpolation from the value towards the target by the given amount.</summary>
        public static double Lerp(this double from, double to, double amount) => from + (to - from) * amount;
    }
}
