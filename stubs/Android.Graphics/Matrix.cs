// Stand-in for Android.Graphics.Matrix: a 2D transform kept as a SkiaSharp matrix; Set* replaces it,
// Post* applies the new transform after it.
using System;
using SkiaSharp;

namespace Android.Graphics
{
    public class Matrix : IDisposable
    {
        internal SKMatrix Value { get; private set; } = SKMatrix.Identity;

        public void SetScale(float sx, float sy) => Value = SKMatrix.CreateScale(sx, sy);

        public void SetRotate(float degrees) => Value = SKMatrix.CreateRotationDegrees(degrees);

        public bool PostScale(float sx, float sy)
        {
            Value = Value.PostConcat(SKMatrix.CreateScale(sx, sy));
            return true;
        }

        public void Dispose()
        {
        }
    }
}
