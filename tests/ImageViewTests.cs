/*
 * xUnit tests that each build a Host, usually around the 800 by 400 quadrant image, act through
 * the public ImageView API or synthetic mouse events, and check Rect, Zoom, mapped coordinates or
 * painted pixels. At rest that image fits at half scale as a 400 by 200 band starting at y 100, so
 * box pixel (x, y) shows image pixel (2x, 2y - 200); most worked numbers below start from that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ImgView.Tests.Host;

namespace ImgView.Tests
{
    /// <summary>Jobs 1 to 5 and 13 to 16: showing, zooming, panning, turning, mapping, saving.</summary>
    public class ImageViewTests
    {
        [Fact]
        public void SetImageFitsTheImageCentredOverTheCheckerboard()
        {
            using (var host = new Host(Quadrants()))
            {
                Assert.Equal(new Rectangle(0, 100, 400, 200), host.View.Rect);
                var shot = host.Shot();
                // Box (100, 150) reads image (200, 100) in the red quarter, and box (300, 250)
                // reads image (600, 300) in the yellow one. Box (5, 5) and (15, 5) lie above the
                // image, in checkerboard cells of different shades.
                AssertColor(Color.Red, shot, 100, 150);
                AssertColor(Color.Yellow, shot, 300, 250);
                AssertColor(Color.LightGray, shot, 5, 5);
                AssertColor(Color.White, shot, 15, 5);
                // GetImage returns the bitmap at its own 800 by 400 size, not at the fitted size.
                Assert.Equal(new Size(800, 400), host.View.GetImage().Size);
            }
        }

        [Fact]
        public void SetImagePathLoadsTheFileAndSetImageKeepsOriginAndPath()
        {
            // A fresh GUID name keeps the temporary file from colliding with other files.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            Quadrants(40, 80).Save(file);
            using (var host = new Host())
            {
                host.View.PointEnabled = true;
                host.View.SetImagePath(file);
                Assert.Equal(file, host.View.ImageFilePath);
                // Loading an image from a path turns point mode off.
                Assert.False(host.View.PointEnabled);
                // The 40 by 80 image fits by height at scale 5, giving 200 by 400, centred at x
                // (400 - 200) / 2 = 100.
                Assert.Equal(new Rectangle(100, 0, 200, 400), host.View.Rect);
                // Box (250, 300) reads image (30, 60), which lies right of the 20 midline and
                // below the 40 midline, so the pixel is yellow.
                AssertColor(Color.Yellow, host.Shot(), 250, 300);

                // The origin and path passed here are stored as given, and the new 800 by 400
                // image refits to the usual band.
                host.View.SetImage(Quadrants(), new Point(100, 50), "a.png");
                Assert.Equal("a.png", host.View.ImageFilePath);
                Assert.Equal(new Point(100, 50), host.View.GetOriginPoint);
                Assert.Equal(new Rectangle(0, 100, 400, 200), host.View.Rect);
            }
            File.Delete(file);
        }

        [Fact]
        public void ZoomKeepsThePixelUnderThePointerAndNeverGoesBelowTheFittedView()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                // One 120 wheel notch up at (100, 200) multiplies zoom by 1.1 about the pointer. x
                // becomes 100 - (100 - 0) * 1.1 = -10, y becomes 200 - (200 - 100) * 1.1 = 90, and
                // the size becomes 440 by 220, so image (200, 200) stays under the pointer.
                host.Mouse("MouseWheel", MouseButtons.None, 100, 200, 0, 120);
                Assert.Equal(1.1f, view.Zoom);
                Assert.Equal(new Rectangle(-10, 90, 440, 220), view.Rect);
                Assert.Equal(new PointF(200, 200), view.GetAbsPt(new PointF(100, 200)));
                view.ZoomIn();
                Assert.Equal(1.21f, view.Zoom);
                // One notch down plus two ZoomOut calls make three steps from 1.21: to 1.1, to 1,
                // then held at 1, the fitted floor.
                host.Mouse("MouseWheel", MouseButtons.None, 100, 200, 0, -120);
                view.ZoomOut();
                view.ZoomOut();
                Assert.Equal(1f, view.Zoom);
                Assert.Equal(new Rectangle(0, 100, 400, 200), view.Rect);

                view.ZoomIn();
                // AutoResize brings zoom from 1.1 back to 1.
                view.AutoResize();
                Assert.Equal(1f, view.Zoom);
                view.ZoomIn();
                // A right-button double click, with clicks set to 2, also resets the zoom.
                host.Mouse("MouseDown", MouseButtons.Right, 10, 10, 2);
                Assert.Equal(1f, view.Zoom);
            }
        }

        [Fact]
        public void PixelGridAppearsFromFiftyScreenPixelsPerImagePixel()
        {
            using (var host = new Host(Plain(10, 10, Color.Lime)))
            {
                // The 10 by 10 image fits at 40 box pixels per image pixel. Two steps give 48.4,
                // still under 50; a third gives 53.24, where red grid lines start to be drawn.
                host.View.ZoomIn();
                host.View.ZoomIn();
                Assert.Equal(0, Count(host.Shot(), Color.Red));
                host.View.ZoomIn();
                Assert.NotEqual(0, Count(host.Shot(), Color.Red));
            }
        }

        [Fact]
        public void DraggingPansAndTheImageNeverLeavesAGapAtItsEdges()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                // 1.1 to the eighth power is about 2.1436, so the 400 by 200 band grows to about
                // 857 by 428.
                for (var i = 0; i < 8; i++) view.ZoomIn();
                var start = view.Rect;
                Assert.Equal(new Size(857, 428), start.Size);
                view.DragEnabled = true;
                // In drag mode a left drag of (30, 10) moves Rect by the same amount.
                host.Drag(MouseButtons.Left, 200, 200, 230, 210);
                Assert.Equal(new Point(start.X + 30, start.Y + 10), view.Rect.Location);
                // Image centre (400, 200) is where the four quarters meet; the pixels 3 away on
                // each diagonal must each show their own quarter.
                var middle = Point.Round(view.GetRelPt(new PointF(400, 200)));
                var shot = host.Shot();
                AssertColor(Color.Red, shot, middle.X - 3, middle.Y - 3);
                AssertColor(Color.Lime, shot, middle.X + 3, middle.Y - 3);
                AssertColor(Color.Blue, shot, middle.X - 3, middle.Y + 3);
                AssertColor(Color.Yellow, shot, middle.X + 3, middle.Y + 3);
                // Dragging 800 down and right stops with the image's top-left corner on the box's
                // top-left corner.
                host.Drag(MouseButtons.Left, 200, 200, 1000, 1000);
                Assert.Equal(Point.Empty, view.Rect.Location);

                view.PointEnabled = true;
                // The right button pans even in point mode. A drag of -600 on each axis stops
                // where the far edges meet the box: x is 400 - 857 = -457 and y is 400 - 428 =
                // -28.
                host.Drag(MouseButtons.Right, 1000, 1000, 400, 400);
                Assert.Equal(new Point(-457, -28), view.Rect.Location);
            }
        }

        [Fact]
        public void RotateAndFlipTurnTheShownImage()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                // One clockwise turn makes the image 400 wide by 800 high, fitted at half scale as
                // 200 by 400 from x 100. The blue bottom-left quarter comes to the top left, red
                // to the top right, and lime to the bottom right.
                view.Rotate();
                Assert.Equal(new Rectangle(100, 0, 200, 400), view.Rect);
                var shot = host.Shot();
                AssertColor(Color.Blue, shot, 150, 100);
                AssertColor(Color.Red, shot, 250, 100);
                AssertColor(Color.Lime, shot, 250, 300);
                // Three more turns complete the circle and return to the unturned fit.
                view.Rotate();
                view.Rotate();
                view.Rotate();
                Assert.Equal(new Rectangle(0, 100, 400, 200), view.Rect);
                AssertColor(Color.Red, host.Shot(), 100, 150);

                // Flip toggles each axis whose argument is true, so lime now shows where red was.
                view.Flip(true, false);
                AssertColor(Color.Lime, host.Shot(), 100, 150);
                // Toggling both axes clears FlipX and sets FlipY, so the top left shows the
                // bottom-left quarter, blue.
                view.Flip(true, true);
                Assert.False(view.FlipX);
                Assert.True(view.FlipY);
                AssertColor(Color.Blue, host.Shot(), 100, 150);
            }
        }

        [Fact]
        public void ResetReturnsToTheDefaultTurnAndFlip()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                // Reset restores these defaults and zoom 1, rather than an unturned, unflipped
                // view.
                view.SetDefaultParms(true, false, RotationAngle.Deg90);
                view.Rotate();
                view.Flip(false, true);
                view.ZoomIn();
                view.Reset();
                Assert.True(view.FlipX);
                Assert.False(view.FlipY);
                Assert.Equal(1f, view.Zoom);
                Assert.Equal(new Rectangle(100, 0, 200, 400), view.Rect);
                var shot = host.Shot();
                // With the default quarter turn plus the X mirror, the top row shows red then
                // blue, the reverse of the plain turned order.
                AssertColor(Color.Red, shot, 150, 100);
                AssertColor(Color.Blue, shot, 250, 100);
            }
        }

        [Fact]
        public void BoxAndImageCoordinatesMapUnderATurn()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                view.Rotate();
                // Box (150, 40) reads turned-image (100, 80); undoing the clockwise turn gives
                // image x = 80 and y = 400 - 100 = 300.
                Assert.Equal(new PointF(80, 300), view.GetAbsPt(new PointF(150, 40)));
                Assert.Equal(new PointF(150, 40), view.GetRelPt(new PointF(80, 300)));
                // The 50-pixel box square doubles to 100, and its turned span x 100 to 200 becomes
                // image y 200 to 300.
                Assert.Equal(new RectangleF(80, 200, 100, 100), view.GetAbsRect(new RectangleF(150, 40, 50, 50)));
                Assert.Equal(new RectangleF(150, 40, 50, 50), view.GetRelRect(new RectangleF(80, 200, 100, 100)));
                // Off the image, a box position snaps to the nearest edge pixel.
                Assert.Equal(new PointF(0, 399), view.GetAbsPt(new PointF(0, 0)));
            }
        }

        [Fact]
        public void OriginGivenToSetImageOffsetsTheCorrectedCoordinates()
        {
            using (var host = new Host())
            {
                // SetImage with an origin sets the static origin, here (100, 50), which
                // OffsetCorrection adds and RemoveOffsetCorrection subtracts; sizes are left
                // unchanged.
                host.View.SetImage(Quadrants(), new PointF(100, 50));
                Assert.Equal(new PointF(110, 70), ImageView.OffsetCorrection(new PointF(10, 20)));
                Assert.Equal(new PointF(10, 20), ImageView.RemoveOffsetCorrection(new PointF(110, 70)));
                Assert.Equal(new RectangleF(110, 70, 5, 5), ImageView.OffsetCorrection(new RectangleF(10, 20, 5, 5)));
                Assert.Equal(new RectangleF(10, 20, 5, 5), ImageView.RemoveOffsetCorrection(new RectangleF(110, 70, 5, 5)));
                var points = new List<PointF> { new PointF(10, 20) };
                // The list overloads also round-trip.
                Assert.Equal(points, ImageView.RemoveOffsetCorrection(ImageView.OffsetCorrection(points)));

                // The corrected rectangle keeps its fractions; its whole-pixel form spans 110 to
                // ceil(115.5) = 116, a width of 6.
                host.View.AddAbsRect(new RectangleF(10.5f, 20, 5, 5));
                Assert.Equal(new RectangleF(110.5f, 70, 5, 5), host.View.Rectangles[0].AbsoluteReviseRectangleF);
                Assert.Equal(new Rectangle(110, 70, 6, 5), host.View.Rectangles[0].AbsoluteReviseRectangle);
            }
        }

        [Fact]
        public void AdjustBrightnessChangesTheShownPixelsNotTheBitmap()
        {
            using (var host = new Host(Plain(10, 10, Color.FromArgb(100, 100, 100))))
            {
                // An offset of 51 lifts each channel from 100 to 151; 0 restores 100, so offsets
                // do not add up.
                host.View.AdjustBrightness(51);
                AssertColor(Color.FromArgb(151, 151, 151), host.Shot(), 200, 200);
                host.View.AdjustBrightness(0);
                AssertColor(Color.FromArgb(100, 100, 100), host.Shot(), 200, 200);
            }
        }

        [Fact]
        public void SaveImageWritesTheOriginalOrTheTurnedImage()
        {
            // GetTempFileName creates an empty file; the .png suffix gives a separate new name.
            var original = Path.GetTempFileName() + ".png";
            var turned = Path.GetTempFileName() + ".png";
            using (var host = new Host(Quadrants()))
            {
                host.View.Rotate();
                // true saves the bitmap as loaded; false saves it as currently turned, 400 by 800
                // with the blue quarter at the top left.
                host.View.SaveImage(original, true);
                host.View.SaveImage(turned, false);
            }
            using (var saved = new Bitmap(original))
            {
                Assert.Equal(new Size(800, 400), saved.Size);
                Assert.Equal(Color.Red.ToArgb(), saved.GetPixel(0, 0).ToArgb());
            }
            using (var saved = new Bitmap(turned))
            {
                Assert.Equal(new Size(400, 800), saved.Size);
                Assert.Equal(Color.Blue.ToArgb(), saved.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void SyncedViewMirrorsZoomPanTurnAndFlipUntilCancelled()
        {
            using (var host = new Host(Quadrants()))
            {
                var source = host.View;
                // The form is widened so the left-docked follower and the host's filled view each
                // get 400 by 400; the equal Rect checks below rely on both boxes having the same
                // size.
                var follower = new ImageView { Dock = DockStyle.Left, Width = 400 };
                host.Form.Controls.Add(follower);
                host.Form.ClientSize = new Size(800, 400);
                Application.DoEvents();
                follower.SetImage(Quadrants());
                // From here the follower copies the source's zoom, pan, turn and flip, and maps
                // coordinates the same way.
                follower.SetSyncFrom(source);
                source.ZoomIn();
                source.Rotate();
                source.Flip(true, false);
                Assert.Equal(source.Rect, follower.Rect);
                Assert.Equal(source.Zoom, follower.Zoom);
                Assert.True(follower.FlipX);
                Assert.Equal(source.GetAbsPt(new PointF(150, 40)), follower.GetAbsPt(new PointF(150, 40)));
                Assert.Equal(Shot(source).GetPixel(150, 100), Shot(follower).GetPixel(150, 100));

                // After cancelling, zoom changes on the source no longer reach the follower.
                follower.CancelSyncFrom(source);
                source.ZoomIn();
                Assert.NotEqual(source.Zoom, follower.Zoom);
            }
        }

        [Fact]
        public void ClickRaisesSelectEventAndCloseAllFunctionTurnsEveryModeOff()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                String clicked = null;
                // SelectEvent receives the view's FormGuid, whether the box is clicked or
                // ImagePerformClick is called.
                view.SelectEvent = guid => clicked = guid;
                Raise(host.Box, "Click", EventArgs.Empty);
                Assert.Equal(view.FormGuid, clicked);
                clicked = null;
                view.ImagePerformClick();
                Assert.Equal(view.FormGuid, clicked);

                view.PonitToLineEnabled = true;
                view.PointEnabled = true;
                // CloseAllFunction switches off both point mode and PonitToLineEnabled.
                view.CloseAllFunction();
                Assert.False(view.PointEnabled || view.PonitToLineEnabled);

                view.BorderColor = Color.Magenta;
                // A 5-pixel border on each side insets the box to (5, 5) with sides of 400 - 10 =
                // 390; DoEvents lets the layout apply.
                view.BorderWidth = new Padding(5);
                Application.DoEvents();
                Assert.Equal(new Rectangle(5, 5, 390, 390), host.Box.Bounds);
            }
        }
    }
}
