/*
 * Gallery contract: an availability flag and an asynchronous pick of one or more Media items,
 * optionally made square.
 */
using EvsaTra.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public interface IGalleryService
    {
        bool IsAvailable { get; }
        Task<Result<IReadOnlyList<Media>>> PickAsync(bool allowMultiple, bool makeSquare = false);
    }
}
