// Stand-in for Android.Graphics.Bitmap and BitmapFactory: the pixels live in a SkiaSharp bitmap, which
// decodes, transforms and compresses them.
using System;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap : IDisposable
    {
        private SKBitmap pixels;

        internal Bitmap(SKBitmap pixels) => this.pixels = pixels;

        public int Width => pixels.Width;

        public int Height => pixels.Height;

        // The subset is drawn through the matrix into a bitmap that just holds the transformed bounds.
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var bounds = m.Value.MapRect(SKRect.Create(width, height));
            var result = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height), source.pixels.ColorType, source.pixels.AlphaType);
            using (var canvas = new SKCanvas(result))
            {
                canvas.Clear(SKColors.Transparent);
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(m.Value);
                canvas.ClipRect(SKRect.Create(width, height));
                canvas.DrawBitmap(source.pixels, -x, -y, new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest));
            }
            return new Bitmap(result);
        }

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream)
            => Task.FromResult(pixels.Encode(stream, format.Format, quality));

        public void Recycle()
        {
            pixels?.Dispose();
            pixels = null;
        }

        public void Dispose() => Recycle();

        public sealed class CompressFormat
        {
            private CompressFormat(SKEncodedImageFormat format) => Format = format;

            internal SKEncodedImageFormat Format { get; }

            public static CompressFormat Jpeg { get; } = new CompressFormat(SKEncodedImageFormat.Jpeg);
        }
    }

    public static class BitmapFactory
    {
        // Like the phone's decoder: null when the bytes are no picture.
        public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length)
        {
            var decoded = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return Task.FromResult(decoded == null ? null : new Bitmap(decoded));
        }
    }
}
