/*
 * Turns raw picture bytes into a smaller, reoriented JPEG byte array on Android. The conversion
 * method decodes the bytes into a bitmap, shrinks it so its height is at most the inherited
 * scaleHeight, applies an orientation transform, and then compresses the result as JPEG using the
 * base class's JpegCompression setting. Each intermediate bitmap is recycled and disposed after
 * the bytes are copied out.
 */
using Android.Graphics;
using EvsaTra.Services;
using System;
using System.IO;
using System.Threading.Tasks;

namespace EvsaTra.Droid.Services
{
    public class DroidDataTransformerService : DataTransformerServiceBase
    {
        public DroidDataTransformerService(int scaleHeight, int jpegCompression) : base(scaleHeight, jpegCompression)
        {
        }

        private Bitmap ScaleImage(Bitmap bitmap)
        {
            // The ratio stays 1 when the image is already no taller than scaleHeight, so images
            // are never enlarged. For example, a 4000x2000 bitmap with scaleHeight 500 gets a
            // ratio of 0.25 and becomes 1000x500. The float cast prevents integer division from
            // giving 0.
            var ratio = 1.0f;
            if (scaleHeight < bitmap.Height)
                ratio = (float)scaleHeight / bitmap.Height;

            using (Matrix matrix = new Matrix())
            {
                matrix.PostScale(ratio, ratio);
                return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
            }
        }

        private Bitmap OrientateImage(Bitmap bitmap, ushort orientation)
        {
            using (Matrix matrix = new Matrix())
            {
                // An orientation of 1, or any value outside 2–8, leaves the identity matrix in
                // place, so the copy keeps the original pixel layout.
                switch (orientation)
                {
                    case 2: // Flip X
                        matrix.SetScale(-1, 1);
                        break;
                    case 3: // PI rotation
                        matrix.SetRotate(180);
                        break;
                    case 4: // Flip Y
                        matrix.SetRotate(180);
                        matrix.PostScale(-1, 1);
                        break;
                    case 5: // PI/2 and Flip X
                        matrix.SetRotate(90);
                        matrix.PostScale(-1, 1);
                        break;
                    case 6: // 90 rotation
                        matrix.SetRotate(90);
                        break;
                    case 7: // - PI / 2 and Flip
                        matrix.SetRotate(-90);
                        matrix.PostScale(-1, 1);
                        break;
                    case 8: // -PI / 2
                        matrix.SetRotate(-90);
                        break;
                }
                return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
            }
        }

        protected override async Task<byte[]> ConvertToCompressedJpegByteArrayAsync(byte[] pictureBytes, ushort? orientation = null)
        {
            if (pictureBytes == null)
                throw new ArgumentNullException(nameof(pictureBytes));

            byte[] jpegBytes = null;

            using (var bitmap = await BitmapFactory.DecodeByteArrayAsync(pictureBytes, 0, pictureBytes.Length))
            using (var scaledBitmap = ScaleImage(bitmap))
            using (var scaledAndOrientatedBitmap = OrientateImage(scaledBitmap, orientation ?? 1))
            {
                await using (var memoryStream = new MemoryStream())
                {
                    await scaledAndOrientatedBitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, JpegCompression, memoryStream);
                    // The bytes are copied into a standalone array before the bitmaps are recycled
                    // below.
                    jpegBytes = memoryStream.ToArray();
                }

                bitmap?.Recycle();
                scaledBitmap.Recycle();
                scaledAndOrientatedBitmap.Recycle();
            }

            return jpegBytes;
        }
    }
}
