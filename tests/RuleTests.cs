/*
 * xUnit tests of the invariants the other tests lean on. They cover box and image mappings that
 * invert each other under every turn, flip, zoom and pan, whole-pixel rounding of selections, the
 * shared guide-line id counter, mutually exclusive tool modes, cancellation through the add
 * callbacks, and distinct colours for consecutive shapes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ImgView.Tests.Host;

namespace ImgView.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Two decimal places absorb float error from zoom factors such as 1.1 to the fifth power.
        /// </summary>
        static void AssertNear(PointF expected, PointF actual)
        {
            Assert.Equal(expected.X, actual.X, 2);
            Assert.Equal(expected.Y, actual.Y, 2);
        }

        [Fact]
        public void MappingsAgreeWithTheShownImageUnderEveryTurnFlipZoomAndPan()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var quarters = new Dictionary<PointF, Color>
                {
                    { new PointF(200, 100), Color.Red },
                    { new PointF(600, 100), Color.Lime },
                    { new PointF(200, 300), Color.Blue },
                    { new PointF(600, 300), Color.Yellow },
                };
                // Fractional coordinates check that mappings keep fractions instead of snapping
                // them to pixels.
                var inside = new PointF(430.5f, 190.25f);
                // 4 angles by 2 X flips by 2 Y flips make 16 settings, each applied as defaults
                // and then restored with Reset.
                foreach (RotationAngle angle in Enum.GetValues(typeof(RotationAngle)))
                    foreach (var flipX in new[] { false, true })
                        foreach (var flipY in new[] { false, true })
                        {
                            view.SetDefaultParms(flipX, flipY, angle);
                            view.Reset();
                            var shot = host.Shot();
                            foreach (var quarter in quarters)
                            {
                                // Each quarter's centre, mapped to the box, must show that
                                // quarter's colour and map back to itself; the Int32 cast
                                // truncates to the pixel that contains the point.
                                var box = view.GetRelPt(quarter.Key);
                                AssertColor(quarter.Value, shot, (Int32)box.X, (Int32)box.Y);
                                AssertNear(quarter.Key, view.GetAbsPt(box));
                            }
                            // Zoom of 1.1 to the fifth power and a right-button pan of (30, -10)
                            // leave the view off-centre, so the round trips also cover offset
                            // mappings.
                            for (var i = 0; i < 5; i++) view.ZoomIn();
                            host.Drag(MouseButtons.Right, 200, 200, 230, 190);
                            AssertNear(inside, view.GetAbsPt(view.GetRelPt(inside)));
                            // The 40 by 20 rectangle must come back at the same place and size
                            // after the box and image conversions.
                            var rectangle = view.GetAbsRect(view.GetRelRect(new RectangleF(inside, new SizeF(40, 20))));
                            AssertNear(inside, rectangle.Location);
                            AssertNear(new PointF(40, 20), new PointF(rectangle.Width, rectangle.Height));
                        }
            }
        }

        [Fact]
        public void SelectionsDeriveWholePixelShapes()
        {
            // Round counts the pixels a span covers. 2.5 to 5.7 covers pixels 2 through 5, which
            // is four; 1.5 to 3 ends on a boundary and covers 1 and 2; 0 to 3.00001 still counts
            // three, so a tiny overshoot adds no pixel.
            Assert.Equal(4, RectangularSelection.Round(2.5f, 3.2f));
            Assert.Equal(2, RectangularSelection.Round(1.5f, 1.5f));
            Assert.Equal(3, RectangularSelection.Round(0f, 3.00001f));
            var rectangle = new RectangularSelection { AbsoluteRectangleF = new RectangleF(2.5f, 1.2f, 3.2f, 4f) };
            // x floors to 2 with width 4 as above; y floors to 1, and the span 1.2 to 5.2 covers
            // pixels 1 through 5, a height of 5.
            Assert.Equal(new Rectangle(2, 1, 4, 5), rectangle.AbsoluteRectangle);
            // With the origin empty, as Host.Dispose leaves it, the corrected shape equals the
            // plain one.
            Assert.Equal(rectangle.AbsoluteRectangle, rectangle.AbsoluteReviseRectangle);
            var point = new PointSelection { AbsolutePointF = new PointF(3.9f, 2.1f) };
            // Points floor: 3.9 becomes 3 and 2.1 becomes 2.
            Assert.Equal(new Point(3, 2), point.AbsolutePoint);
            var stroke = new BrushSelection { AbsolutePointFs = new List<PointF> { new PointF(2.5f, 3.5f) } };
            // Brush points round to the nearest pixel instead: 2.5 goes to 2 and 3.5 to 4, as
            // rounding half to even gives.
            Assert.Equal(new[] { new Point(2, 4) }, stroke.AbsolutePoints);
            // Assigning a new list also replaces the derived whole points.
            stroke.AbsolutePointFs = new List<PointF> { new PointF(1f, 1f) };
            Assert.Equal(new[] { new Point(1, 1) }, stroke.AbsolutePoints);
            Assert.Equal(new[] { new Point(1, 1) }, stroke.AbsoluteRevisePoints);
        }

        [Fact]
        public void GuideLinesShareOneIdSpaceAndTheHighestIdIsReused()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                // X and Y lines draw ids from one counter: X gets 1, Y gets 2, X gets 3.
                view.AddXYLine(LineDirectionEnum.X);
                view.AddXYLine(LineDirectionEnum.Y);
                view.AddXYLine(LineDirectionEnum.X);
                view.RemoveXLine(3);
                view.AddXYLine(LineDirectionEnum.Y);
                Assert.Equal(new[] { 1 }, view.GetPointXLines().Keys);
                Assert.Equal(new[] { 2, 3 }, view.GetPointYLines().Keys);
                view.ClearYLine();
                // With the Y lines cleared the highest id is 1, so this X line gets 2. At image y
                // 200 it is drawn at box y 100 + 200 / 2 = 200 in the 3-pixel magenta pen.
                view.AddXYLine(LineDirectionEnum.X, new Pen(Color.Magenta, 3f), 200f);
                Assert.Equal(new[] { 1, 2 }, view.GetPointXLines().Keys);
                AssertColor(Color.Magenta, host.Shot(), 300, 200);
            }
        }

        [Fact]
        public void EachModeSetterTurnsTheOtherModesOff()
        {
            var view = new ImageView();
            // The eight mutually exclusive modes, fetched by name through reflection.
            var modes = new[] { "CoordEnabled", "PointXEnabled", "PointYEnabled", "RectangleEnabled", "LineEnabled", "PointEnabled", "DragEnabled", "FreeDragXY" }
                .Select(name => typeof(ImageView).GetProperty(name)).ToList();
            foreach (var mode in modes)
            {
                // Every ordered pair is tried: the other mode is turned on first, then this one,
                // which must clear it.
                foreach (var other in modes.Where(m => m != mode))
                {
                    other.SetValue(view, true);
                    mode.SetValue(view, true);
                    Assert.False((Boolean)other.GetValue(view), mode.Name + " leaves " + other.Name + " on");
                }
                // Setting PonitToLineEnabled also clears whichever mode was on.
                view.PonitToLineEnabled = true;
                Assert.False((Boolean)mode.GetValue(view));
            }
            Assert.True(view.PonitToLineEnabled);
            view.RectangleEnabled = true;
            // Setting PointEnabled, even to false, still clears RectangleEnabled.
            view.PointEnabled = false;
            Assert.False(view.RectangleEnabled);
        }

        [Fact]
        public void TheHostCancelsNewShapesAndLinesThroughTheAddEvents()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var ended = 0;
                view.AddSelectionEndEvent = (type, value) => ended++;
                view.OnAddLineXEnd = (id, y) => ended++;
                view.OnAddLineYEnd = (id, x) => ended++;
                // Setting Cancel on point, rectangle or line arguments refuses each new shape.
                view.AddSelectionEvent = (type, e) =>
                {
                    switch (e)
                    {
                        case PointEventArgs point: point.Cancel = true; break;
                        case RectangleEventArgs rectangle: rectangle.Cancel = true; break;
                        case LineEventArgs line: line.Cancel = true; break;
                    }
                };
                // The guide-line callbacks cancel new lines the same way.
                view.OnAddLineX = e => e.Cancel = true;
                view.OnAddLineY = e => e.Cancel = true;
                view.PointEnabled = true;
                host.Click(100, 150);
                view.RectangleEnabled = true;
                host.Drag(MouseButtons.Left, 100, 150, 200, 250);
                view.LineEnabled = true;
                host.Drag(MouseButtons.Left, 100, 150, 200, 250);
                view.PointXEnabled = true;
                host.Click(100, 150);
                view.PointYEnabled = true;
                host.Click(100, 150);
                // AddAllRect is refused the same way, so Rectangles stays empty.
                view.AddAllRect();
                Assert.Empty(view.Points);
                Assert.Empty(view.Rectangles);
                Assert.Empty(view.LinePoints);
                Assert.Empty(view.GetPointXLines());
                Assert.Empty(view.GetPointYLines());
                // Cancelled additions raise none of the end callbacks.
                Assert.Equal(0, ended);
            }
        }

        [Fact]
        public void NewShapesTakeAColourUnlikeThePreviousOneAndRectanglesAreTranslucent()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                // Alternating points and rectangles gives six shapes in creation order.
                for (var i = 0; i < 3; i++)
                {
                    view.AddRelPoint(new PointF(100, 150));
                    view.AddAbsRect(new RectangleF(0, 0, 10, 10));
                }
                var colours = view.Points.Select(p => p.SelectionColor).Concat(view.Rectangles.Select(r => r.SelectionColor)).ToList();
                Assert.All(view.Points, p => Assert.Equal(255, p.SelectionColor.A));
                // Points are opaque; rectangles carry partial alpha, strictly between 0 and 255.
                Assert.All(view.Rectangles, r => Assert.InRange(r.SelectionColor.A, 1, 254));
                // Masking off alpha compares only RGB, and all six colours must differ.
                Assert.Equal(6, colours.Select(c => c.ToArgb() & 0xFFFFFF).Distinct().Count());
            }
        }
    }
}
