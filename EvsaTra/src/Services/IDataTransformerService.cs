/*
 * Turns a picture at a file path, with an optional orientation, into Base64 text or raw bytes.
 */
using System.Threading.Tasks;

namespace EvsaTra.Services
{
    public interface IDataTransformerService
    {
        Task<string> PictureToBase64Async(string filePath, ushort? orientation);

        Task<byte[]> GetPictureBytes(string filePath, ushort? orientation);
    }
}
