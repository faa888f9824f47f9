using System;

namespace ZiP.App.Mvvm.Models.Wrappers
{
    /// <summary>
    ///     The outcome of a task: its result when it ran through, else the exception it threw.
    /// </summary>
    public class ResultWrapper<T>
    {
        public ResultWrapper(bool isOk, T result)
        {
            IsOk = isOk;
            Result = result;
        }

        public ResultWrapper(Exception exception)
        {
            Exception = exception;
        }

        public bool IsOk { get; }

        public T Result { get; }

        public Exception Exception { get; }
    }
}
