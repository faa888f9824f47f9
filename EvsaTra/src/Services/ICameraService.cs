/*
 * Camera contract: an availability flag and an asynchronous capture returning a Result-wrapped
 * Media, optionally cropped.
 */
using EvsaTra.Core;
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public interface ICameraService
    {
        bool IsAvailable { get; }
        Task<Result<Media>> CaptureImageAsync(bool crop = false);
    }
}
