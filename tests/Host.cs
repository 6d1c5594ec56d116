/*
 * Test harness that puts an ImageView, or the view inside an ImageViewWithTools, in a shown 400 by
 * 400 form. It feeds the control synthetic mouse events by calling the picture box's protected On
 * handlers through reflection, and it paints the box into a bitmap for pixel checks. Tests run one
 * at a time, as the assembly attribute below requires, because Dispose also resets ImageView's
 * static origin state, which one test could otherwise leak into the next. Real key presses go
 * through the external xdotool program.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImgView.Tests
{
    /// <summary>
    /// A shown form holding a docked control, as a host program joins it; the inner picture box
    /// is driven through its own mouse handlers and painted into a bitmap.
    /// </summary>
    public sealed class Host : IDisposable
    {
        /// <summary>
        /// The tests' expected rectangles and box pixels assume this 400 by 400 client area.
        /// </summary>
        public readonly Form Form = new Form { ClientSize = new Size(400, 400) };
        public readonly Control Control;
        public ImageView View => Control as ImageView ?? ((ImageViewWithTools)Control).imageView;
        /// <summary>
        /// Assumes the picture box is the view's first child control.
        /// </summary>
        public PictureBox Box => (PictureBox)View.Controls[0];

        public Host(Control control = null)
        {
            Control = control ?? new ImageView();
            Control.Dock = DockStyle.Fill;
            Form.Controls.Add(Control);
            Form.Show();
            // Pumping messages once after Show lets layout and handle creation finish, so the box
            // has its docked size before a test reads it.
            Application.DoEvents();
        }

        public Host(Bitmap image) : this()
        {
            View.SetImage(image);
        }

        public void Dispose()
        {
            Form.Dispose();
            // These are static, so without resetting them one test's origin would shift the
            // corrected coordinates in the next test.
            ImageView.OffsetCorrectionEnabled = false;
            ImageView.OriginPoint = PointF.Empty;
        }

        public static void Raise(Control control, String what, EventArgs e)
        {
            // Looks up the protected On method whose single parameter is exactly e's runtime type,
            // such as OnMouseWheel(MouseEventArgs), and invokes it so the control's own handlers
            // run without real input; a misspelt name makes GetMethod return null and the Invoke
            // call fail.
            typeof(Control).GetMethod("On" + what, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new Object[] { e });
        }

        public void Mouse(String what, MouseButtons button, Int32 x, Int32 y, Int32 clicks = 1, Int32 delta = 0)
        {
            Raise(Box, what, new MouseEventArgs(button, clicks, x, y, delta));
        }

        /// <summary>Moves to the first point, presses, moves through the rest and releases.</summary>
        public void Drag(MouseButtons button, params Int32[] xy)
        {
            // The first move carries no button, so the pointer is over the start before the press.
            // xy holds x, y pairs and needs at least one pair; two values give a press and release
            // at one place, which is how Click works.
            Mouse("MouseMove", MouseButtons.None, xy[0], xy[1]);
            Mouse("MouseDown", button, xy[0], xy[1]);
            for (var i = 2; i < xy.Length; i += 2) Mouse("MouseMove", button, xy[i], xy[i + 1]);
            Mouse("MouseUp", button, xy[xy.Length - 2], xy[xy.Length - 1]);
        }

        public void Click(Int32 x, Int32 y) => Drag(MouseButtons.Left, x, y);

        /// <summary>Presses or releases a real key on the display, through xdotool.</summary>
        public void Key(String action, Keys expected)
        {
            // With no window manager, keys go to the window under the pointer.
            Cursor.Position = Form.PointToScreen(new Point(200, 200));
            Process.Start("xdotool", action + " ctrl").WaitForExit();
            // Polls up to 50 times, 10 ms apart, or about half a second, pumping messages until
            // the modifier state matches.
            for (var i = 0; i < 50 && Control.ModifierKeys != expected; i++)
            {
                Thread.Sleep(10);
                Application.DoEvents();
            }
            Assert.Equal(expected, Control.ModifierKeys);
        }

        public Bitmap Shot() => Shot(View);

        public static Bitmap Shot(ImageView view)
        {
            var box = (PictureBox)view.Controls[0];
            var shot = new Bitmap(box.Width, box.Height);
            // Calling OnPaint with a Graphics over the bitmap captures exactly what the box draws,
            // without reading the screen.
            using (var g = Graphics.FromImage(shot)) Raise(box, "Paint", new PaintEventArgs(g, box.ClientRectangle));
            return shot;
        }

        public static Int32 Count(Bitmap shot, Color color)
        {
            var count = 0;
            for (var x = 0; x < shot.Width; x++)
                for (var y = 0; y < shot.Height; y++)
                    if (shot.GetPixel(x, y).ToArgb() == color.ToArgb()) count++;
            return count;
        }

        public static void AssertColor(Color expected, Bitmap shot, Int32 x, Int32 y)
        {
            // Compares ARGB integers because a named Color and the same colour read back from a
            // bitmap are not equal as Color values.
            Assert.Equal(expected.ToArgb(), shot.GetPixel(x, y).ToArgb());
        }

        public static Bitmap Plain(Int32 width, Int32 height, Color color)
        {
            var image = new Bitmap(width, height);
            using (var g = Graphics.FromImage(image)) g.Clear(color);
            return image;
        }

        /// <summary>Red, lime, blue and yellow quarters: top left, top right, bottom left, bottom right.</summary>
        public static Bitmap Quadrants(Int32 width = 800, Int32 height = 400)
        {
            var image = Plain(width, height, Color.Red);
            using (var g = Graphics.FromImage(image))
            {
                g.FillRectangle(Brushes.Lime, width / 2, 0, width / 2, height / 2);
                g.FillRectangle(Brushes.Blue, 0, height / 2, width / 2, height / 2);
                g.FillRectangle(Brushes.Yellow, width / 2, height / 2, width / 2, height / 2);
            }
            return image;
        }
    }
}
