/*
 * Passes modal navigation through to the Shell given at construction; PopModalAsync returns the
 * page that was removed.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using ZiP.App.Xamarin.Services.Interfaces;

namespace ZiP.App.Xamarin.Navigation
{
    public class ShellService : IShellService
    {
        private readonly Shell _shell;

        public ShellService(Shell shell)
        {
            _shell = shell;
        }

        public Task<Page> PopModalAsync()
        {
            return _shell.Navigation.PopModalAsync();
        }
    }
}
