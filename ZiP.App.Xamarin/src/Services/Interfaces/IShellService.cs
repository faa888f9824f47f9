using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZiP.App.Xamarin.Services.Interfaces
{
    /// <summary>
    ///     Navigation of the app's shell.
    /// </summary>
    public interface IShellService
    {
        Task<Page> PopModalAsync();
    }
}
