/*
 * Two callback contracts for reporting how an activity ended: success, failure or cancellation;
 * the generic form also carries a result value and the exception.
 */
using System;

namespace EvsaTra.Services
{
    public interface IActivityResultCallback
    {
        void SetResult();
        void SetException();
        void SetCancel();
    }

    public interface IActivityResultCallback<T>
    {
        void SetResult(T result);

        void SetException(Exception exception);

        void SetCancel();
    }
}
