/*
 * Bundles a function's outcome as a value plus success, cancellation and exception details.
 * Result<T> keeps these read-only except for the internally settable flags, and Result is the same
 * with T fixed to object.
 */
using System;
using EvsaTra.Core.Annotations;

namespace EvsaTra.Core
{
    /// <summary>
    /// Generic object result for a function
    /// </summary>
    public class Result:Result<object>
    {
        public Result(object value) : base(value)
        {
        }

        public Result(object value, bool isOk, bool isCanceled) : base(value, isOk, isCanceled, null)
        {
        }

        public Result([NotNull]Exception exception) : base(exception)
        {
        }
    }

    /// <summary>
    /// Generic typed result for a function
    /// </summary>
    public class Result<T>
    {
        /// <summary>
        /// A result built from a value alone counts as success.
        /// </summary>
        public Result(T value)
        {
            Value = value;
            IsOk = true;
        }

        /// <summary>
        /// IsCanceled stays false and Exception stays null.
        /// </summary>
        public Result(T value, bool isOk)
        {
            Value = value;
            IsOk = isOk;
        }

        public Result(T value, bool isOk, bool isCanceled, Exception exception)
        {
            Value = value;
            IsOk = isOk;
            IsCanceled = isCanceled;
            Exception = exception;
        }

        /// <summary>
        /// This builds a failure with no value: Value keeps default(T), and a null exception throws
        /// ArgumentNullException.
        /// </summary>
        public Result([NotNull]Exception exception)
        {
            IsOk = false;
            Exception = exception ?? throw new ArgumentNullException(nameof(exception));
        }

        /// <summary>
        /// Each read builds a new instance, so callers never share one.
        /// </summary>
        public static Result<T> CancelledResult => new Result<T>(default(T), false, true, null);
        public static Result<T> FailedResult => new Result<T>(default(T), false, false, null);

        public T Value { get; }
        public bool IsOk { get; internal set; }
        public bool IsCanceled { get; internal set; }
        public Exception Exception { get; }
    }
}
