// Toolbar images. The art is missing: each is a blank placeholder PNG in src/Resources, embedded
// in the assembly and read here by name.
using System;
using System.Drawing;

namespace ImgView.Properties
{
    /// <summary>
    /// Each property builds a new Bitmap from the assembly's manifest resources on every access, so
    /// each caller gets its own instance.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The resource name is "ImgView.Resources." plus the property name plus ".png";
        /// GetManifestResourceStream returns null for a name that is not embedded, and the Bitmap
        /// constructor then throws.
        /// </summary>
        private static Bitmap Load(String name) =>
            new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("ImgView.Resources." + name + ".png"));

        /// <summary>
        /// nameof keeps each resource name identical to its property name, including the non-ASCII
        /// ones.
        /// </summary>
        internal static Bitmap brush => Load(nameof(brush));
        internal static Bitmap auto_size => Load(nameof(auto_size));
        internal static Bitmap zoom_out => Load(nameof(zoom_out));
        internal static Bitmap zoom_in => Load(nameof(zoom_in));
        internal static Bitmap hand => Load(nameof(hand));
        internal static Bitmap reset => Load(nameof(reset));
        internal static Bitmap flip_y => Load(nameof(flip_y));
        internal static Bitmap flip_x => Load(nameof(flip_x));
        internal static Bitmap pointer => Load(nameof(pointer));
        internal static Bitmap rect => Load(nameof(rect));
        internal static Bitmap rotate_right => Load(nameof(rotate_right));
        internal static Bitmap Y轴 => Load(nameof(Y轴));
        internal static Bitmap X轴 => Load(nameof(X轴));
        internal static Bitmap 坐标2 => Load(nameof(坐标2));
        internal static Bitmap 魔法棒2 => Load(nameof(魔法棒2));
        internal static Bitmap 自动抠图2 => Load(nameof(自动抠图2));
        internal static Bitmap 自动抠图 => Load(nameof(自动抠图));
    }
}
