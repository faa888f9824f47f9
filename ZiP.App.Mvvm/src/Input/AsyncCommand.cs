/*
 * Wraps an async delegate as a command that views can bind and that callers can also await.
 * ExecuteAsync counts running executions with Interlocked. When multiple executions are
 * disallowed, CanExecute returns false while that count is above zero, and CanExecuteChanged is
 * raised at start and end so bound controls re-query. Execute is the fire-and-forget entry point
 * for bindings. The non-generic subclass adapts parameterless delegates by discarding the
 * parameter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZiP.App.Mvvm.Input.Interfaces;

namespace ZiP.App.Mvvm.Input
{
    public class AsyncCommand<T> : IAsyncCommand
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly bool _allowsMultipleExecutions;
        private int _executions;

        /// <param name="allowsMultipleExecutions">When false, the command cannot execute while it runs.</param>
        public AsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null,
            bool allowsMultipleExecutions = true)
        {
            _execute = execute;
            _canExecute = canExecute;
            _allowsMultipleExecutions = allowsMultipleExecutions;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            if (!_allowsMultipleExecutions && _executions > 0) return false;

            // A parameter of another type, or null, reaches canExecute as default(T); with no
            // canExecute the command counts as enabled.
            return _canExecute?.Invoke(parameter is T t ? t : default) ?? true;
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter)
        {
            Interlocked.Increment(ref _executions);
            if (!_allowsMultipleExecutions) RaiseCanExecuteChanged();
            try
            {
                await _execute(parameter is T t ? t : default, CancellationToken.None);
            }
            finally
            {
                // Decrementing in finally means a delegate that throws still re-enables a
                // single-execution command.
                Interlocked.Decrement(ref _executions);
                if (!_allowsMultipleExecutions) RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null,
            bool allowsMultipleExecutions = true)
            : base((_, token) => execute(token), canExecute == null ? null : _ => canExecute(), allowsMultipleExecutions)
        {
        }
    }
}
