/*
 * Orientation values with explicit numbers from 1 to 8.
 */
namespace EvsaTra.Core.DataAccess.Model
{
    public enum MediaOrientation
    {
        Up = 1,
        UpMirrored = 2,
        Down = 3,
        DownMirrored = 4,
        /// <summary>
        /// Left is 6 and LeftMirrored is 5, so numeric order differs from declaration order here
        /// and for Right.
        /// </summary>
        Left = 6,
        LeftMirrored = 5,
        Right = 8,
        RightMirrored = 7
    }
}
