/*
 * Synchronous command that passes its parameter to the delegate cast to T, or as default(T) when
 * it is null or of another type. CanExecute is true when no predicate is given. The non-generic
 * Command adapts parameterless delegates by discarding the parameter.
 */
using System;
using ZiP.App.Mvvm.Input.Interfaces;

namespace ZiP.App.Mvvm.Input
{
    public class Command<T> : ICanExecuteChangedAwareCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public Command(Action<T> execute, Func<T, bool> canExecute = null)
        {
            // A null delegate fails at construction rather than at the first execution.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public virtual bool CanExecute(object parameter)
        {
            return _canExecute?.Invoke(parameter is T t ? t : default) ?? true;
        }

        public virtual void Execute(object parameter = null)
        {
            _execute(parameter is T t ? t : default);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Command : Command<object>
    {
        public Command(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? null : _ => canExecute())
        {
        }
    }
}
