/*
 * Extends Command<T> so that CanExecute returns false until DebounceTime has passed since the last
 * Execute, and otherwise returns the base check.
 */
using System;

namespace ZiP.App.Mvvm.Input
{
    public class DebouncedCommand<T> : Command<T>
    {
        private DateTime _lastExecution = DateTime.MinValue;

        public DebouncedCommand(Action<T> action, Func<T, bool> canExecute, TimeSpan? debounceTime = null)
            : base(action, canExecute)
        {
            if (debounceTime.HasValue) DebounceTime = debounceTime.Value;
        }

        public TimeSpan DebounceTime { get; set; }

        public override bool CanExecute(object parameter)
        {
            // With no debounce time given, DebounceTime stays zero and this never blocks; the
            // MinValue start lets the first call through.
            if (DateTime.Now - _lastExecution < DebounceTime) return false;

            return base.CanExecute(parameter);
        }

        public override void Execute(object parameter = null)
        {
            _lastExecution = DateTime.Now;
            base.Execute(parameter);
        }
    }
}
