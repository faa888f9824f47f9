using System;
using System.Windows.Input;

namespace ZiP.App.Mvvm.Input.Interfaces
{
    /// <summary>
    ///     Defines a command that can update whether it can be executed in response to the app calling the public
    ///     <see cref="RaiseCanExecuteChanged" />
    ///     method.
    /// </summary>
    public interface ICanExecuteChangedAwareCommand : ICommand
    {
        /// <summary>
        ///     Re-interrogates the underlying source state for a <see cref="ICommand.CanExecute(Object)" /> request.
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
