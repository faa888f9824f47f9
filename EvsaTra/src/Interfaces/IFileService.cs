using System.Collections.Generic;
using System.Threading.Tasks;
using EvsaTra.Models;

namespace EvsaTra.Interfaces
{
    /// <summary>
    /// The recordings kept as files on the device.
    /// </summary>
    public interface IFileService
    {
        IEnumerable<RecordingItem> Items { get; }

        Task Synchronization();

        Task DeleteAllItems();
    }
}
