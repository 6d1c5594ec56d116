using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ImgView
{
    /// <summary>
    /// 绘制辅助方法
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Colour number index of a hue wheel stepped by the golden angle, so a shape's colour
        /// differs from the one before it. hueOffset turns the wheel in degrees; alpha, 0 to 1,
        /// sets the opacity.
        /// </summary>
        public static Color RandColor(Int32 index, Int32 hueOffset = 0, Single alpha = 1f)
        {
            var hue = (index * 137.508f + hueOffset) % 360f / 60f;
            // Full saturation and value: n picks the channel, 5 red, 3 green, 1 blue.
            Int32 Channel(Single n)
            {
                var k = (n + hue) % 6f;
                return (Int32)(255 * (1f - Math.Max(0f, Math.Min(Math.Min(k, 4f - k), 1f))));
            }
            return Color.FromArgb((Int32)(255 * alpha), Channel(5f), Channel(3f), Channel(1f));
        }

        /// <summary>
        /// Locks the whole bitmap as 32-bit ARGB, the layout Crop reads.
        /// </summary>
        public static BitmapData LockBits(Bitmap bitmap, ImageLockMode mode)
        {
            return bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), mode, PixelFormat.Format32bppArgb);
        }

        public static Rectangle ToInt(this RectangleF rectangle) => Rectangle.Round(rectangle);

        /// <summary>
        /// Samples the locked image into a bitmap of the given size, nearest neighbour: pixel
        /// (x, y) comes from image pixel ((x - offset.X) * scale, (y - offset.Y) * scale), kept
        /// inside the image.
        /// </summary>
        public static unsafe Bitmap Crop(this BitmapData data, Point offset, Size size, Single scale)
        {
            var result = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            var target = result.LockBits(new Rectangle(Point.Empty, size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            var columns = new Int32[size.Width];
            for (var x = 0; x < size.Width; x++)
            {
                columns[x] = Math.Min(Math.Max((Int32)((x - offset.X) * scale), 0), data.Width - 1);
            }
            for (var y = 0; y < size.Height; y++)
            {
                var row = Math.Min(Math.Max((Int32)((y - offset.Y) * scale), 0), data.Height - 1);
                var source = (Int32*)((Byte*)data.Scan0 + (Int64)row * data.Stride);
                var pixels = (Int32*)((Byte*)target.Scan0 + (Int64)y * target.Stride);
                for (var x = 0; x < size.Width; x++)
                {
                    pixels[x] = source[columns[x]];
                }
            }
            result.UnlockBits(target);
            return result;
        }
    }
}
