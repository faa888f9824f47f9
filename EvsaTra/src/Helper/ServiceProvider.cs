/*
 * Holds the file service handed in, for classes that take this holder.
 */
using EvsaTra.Interfaces;

namespace EvsaTra.Helper
{
    public class ServiceProvider
    {
        public ServiceProvider(IFileService fileService)
        {
            FileService = fileService;
        }

        public IFileService FileService { get; }
    }
}
