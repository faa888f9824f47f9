/*
 * One contract for getting Media by picking, capturing, or either, as a single item or a list.
 * Only the single-item calls take a crop option, and one flag reports availability.
 */
using EvsaTra.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public interface IMediaService
    {
        bool IsAvailable { get; }
        Task<Result<Media>> PickOrCaptureAsync(bool crop = false);
        Task<Result<Media>> CaptureAsync(bool crop = false);
        Task<Result<Media>> PickAsync(bool crop = false);
        Task<Result<IReadOnlyList<Media>>> PickMultipleAsync();
        Task<Result<IReadOnlyList<Media>>> PickOrCaptureMultipleAsync();
    }
}
