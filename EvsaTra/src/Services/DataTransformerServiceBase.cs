/*
 * Reads a picture file from disk and hands its bytes to a platform-specific subclass, which turns
 * them into a compressed JPEG. PictureToBase64Async encodes that JPEG as Base64. Subclasses
 * implement the conversion and receive the scale height and compression setting through the
 * constructor; their meaning is defined by the subclass.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace EvsaTra.Services
{
    public abstract class DataTransformerServiceBase : IDataTransformerService
    {
        protected readonly int scaleHeight;
        protected readonly int JpegCompression;

        /// <summary>
        /// The orientation value is passed through unchanged, so the subclass alone decides how to
        /// apply it.
        /// </summary>
        protected abstract Task<byte[]> ConvertToCompressedJpegByteArrayAsync(byte[] pictureBytes, ushort? orientation);

        protected DataTransformerServiceBase(int scaleHeight, int jpegCompression)
        {
            this.scaleHeight = scaleHeight;
            JpegCompression = jpegCompression;
        }

        /// <inheritdoc />
        public async Task<string> PictureToBase64Async(string filePath, ushort? orientation)
        {
            var bytes = await GetPictureBytes(filePath, orientation).ConfigureAwait(false);
            return Convert.ToBase64String(bytes);
        }

        /// <inheritdoc />
        public async Task<byte[]> GetPictureBytes(string filePath, ushort? orientation)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("filePath must not be null or empty!");
            }

            // On iOS only the file name is kept and resolved against the Documents folder. For
            // example, a path ending in "tmp/a.jpg" becomes Documents/a.jpg, discarding the
            // original directory.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var pathBase = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                filePath = Path.Combine(pathBase, Path.GetFileName(filePath));
            }

            // The check runs after the iOS rewrite, so on iOS a file that exists elsewhere but not
            // in Documents still throws.
            if (!File.Exists(filePath))
            {
                throw new ArgumentException("filePath must be an existing file!");
            }

            var bytes = await File.ReadAllBytesAsync(filePath).ConfigureAwait(false);

            return await ConvertToCompressedJpegByteArrayAsync(bytes, orientation);
        }
    }
}
