using System.Threading.Tasks;

namespace ZiP.App.Mvvm.Input.Interfaces
{
    /// <summary>
    ///     A command whose work is a task that can be awaited.
    /// </summary>
    public interface IAsyncCommand : ICanExecuteChangedAwareCommand
    {
        Task ExecuteAsync(object parameter);
    }
}
