/*
 * Merges bursts of Invoke calls into one run of an async task, started once calls stop for a set
 * time span. Each Invoke pushes a signal into a subject. The throttled signal moves to a worker
 * scheduler and starts the task with a cancellation token. Switch drops and cancels a task still
 * running when a newer one starts. The result or exception is wrapped and passed to the completed
 * action on the completed scheduler.
 */
using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using ZiP.App.Mvvm.Models.Wrappers;

namespace ZiP.App.Mvvm.Input
{
    public class Throttler<T>
    {
        private readonly Action<ResultWrapper<T>> _completedAction;
        private readonly Action _startedAction;
        private readonly ISubject<Unit> _subject = new Subject<Unit>(); // ReSharper disable once NotAccessedField.Local
        private readonly IDisposable _subscription;
        private readonly Func<CancellationToken, Task<T>> _throttleTask;

        private Throttler(Func<CancellationToken, Task<T>> throttleTask, Action<ResultWrapper<T>> completedAction,
            Action startedAction = null)
        {
            _throttleTask = throttleTask ?? throw new ArgumentNullException(nameof(throttleTask));
            _completedAction = completedAction ?? throw new ArgumentNullException(nameof(completedAction));
            _startedAction = startedAction;
        }

        public Throttler(Func<CancellationToken, Task<T>> throttleTask, Action<ResultWrapper<T>> completedAction,
            TimeSpan timeSpan, IScheduler completedScheduler, IScheduler throttleScheduler = null)
            : this(throttleTask, completedAction, null)
        {
            if (completedScheduler == null) throw new ArgumentNullException(nameof(completedScheduler));
            _throttleTask = throttleTask ?? throw new ArgumentNullException(nameof(throttleTask));
            _completedAction = completedAction ?? throw new ArgumentNullException(nameof(completedAction));

            // Throttle emits only after timeSpan passes with no new Invoke; with 300 ms, Invokes
            // at 0, 100 and 200 ms give one run near 500 ms.
            var throttled = _subject.Throttle(timeSpan);

            var throttleSchedulerLocal = throttleScheduler ?? ThreadPoolScheduler.Instance;

            var taskWithHandling = throttled.ObserveOn(throttleSchedulerLocal).Select(x =>
                Observable.FromAsync(async (CancellationToken cancellationToken) =>
                {
                    try
                    {
                        var ret = await _throttleTask(cancellationToken).ConfigureAwait(false);
                        return new ResultWrapper<T>(true, ret);
                    }
                    catch (Exception ex)
                    {
                        return new ResultWrapper<T>(ex);
                    }
                }));

            // Storing the subscription keeps the pipeline attached for as long as the throttler
            // exists.
            _subscription = taskWithHandling
                .Switch()
                .ObserveOn(completedScheduler)
                .Publish()
                .RefCount()
                .Subscribe(_completedAction);
        }

        /// <summary>
        ///     Invokes the Throttled task
        /// </summary>
        public void Invoke()
        {
            _subject.OnNext(Unit.Default);
        }
    }
}
