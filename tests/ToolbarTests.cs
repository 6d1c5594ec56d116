/*
 * Tests ImageViewWithTools by raising Click on its toolbar buttons through Host.Raise and then
 * reading the inner view's state, the buttons' back colours, the row heights, the tooltips and the
 * width of the toolbar column. Buttons are found by their row in the button TableLayoutPanel
 * inside the control's first child, so every test depends on that layout and on the row order
 * SetToolButtons uses. The width tests change the form's client size and pump messages with
 * Application.DoEvents, so the layout runs before the width is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ImgView.Tests.Host;

namespace ImgView.Tests
{
    /// <summary>Jobs 17 and 18: the toolbar of ImageViewWithTools.</summary>
    public class ToolbarTests
    {
        /// <summary>The toolbar's button in the given row, as SetToolButtons numbers them.</summary>
        static Control Button(Host host, Int32 row) => Buttons(host).GetControlFromPosition(0, row);

        /// <summary>
        /// Single() fails the test if the first child holds no button panel or more than one.
        /// </summary>
        static TableLayoutPanel Buttons(Host host) => host.Control.Controls[0].Controls.OfType<TableLayoutPanel>().Single();

        /// <summary>The toolbar column's width in pixels, as the control sets it.</summary>
        static Single ToolbarWidth(Host host)
        {
            // In percent mode the column width is worked out from the panel width, so 20 percent
            // of a 100-pixel panel gives 20; otherwise the laid-out width is read directly.
            var panel = (TableLayoutPanel)host.Control.Controls[0];
            var style = panel.ColumnStyles[0];
            return style.SizeType == SizeType.Percent ? style.Width * panel.Width / 100f : panel.GetColumnWidths()[0];
        }

        /// <summary>
        /// Rows 0, 4 to 6 and 11 to 16 switch modes; rows 4, 5, 14 and 15 also set TemporaryType,
        /// which separates 点 from 魔法棒 and 矩形 from 抠图.
        /// </summary>
        [Fact]
        public void EachModeButtonTurnsItsModeOnAndHighlightsOnlyItself()
        {
            using (var host = new Host(new ImageViewWithTools()))
            {
                var tools = (ImageViewWithTools)host.Control;
                var view = host.View;
                var modes = new Dictionary<Int32, Func<Boolean>>
                {
                    { 0, () => view.DragEnabled },
                    { 4, () => view.PointEnabled && view.TemporaryType == SelectionType.点 },
                    { 5, () => view.RectangleEnabled && view.TemporaryType == SelectionType.矩形 },
                    { 6, () => view.LineEnabled },
                    { 11, () => view.PointYEnabled },
                    { 12, () => view.PointXEnabled },
                    { 13, () => view.CoordEnabled },
                    { 14, () => view.RectangleEnabled && view.TemporaryType == SelectionType.抠图 },
                    { 15, () => view.PointEnabled && view.TemporaryType == SelectionType.魔法棒 },
                    { 16, () => view.PonitToLineEnabled },
                };
                foreach (var mode in modes)
                {
                    Raise(Button(host, mode.Key), "Click", EventArgs.Empty);
                    Assert.True(mode.Value(), "row " + mode.Key);
                    // After every click only the clicked mode's button has the highlight colour,
                    // and every other mode button has the plain one.
                    foreach (var row in modes.Keys)
                    {
                        var expected = row == mode.Key ? tools.HighlightButtonBackColor : tools.ButtonBackColor;
                        Assert.Equal(expected, Button(host, row).BackColor);
                    }
                }
            }
        }

        /// <summary>
        /// Rows 1 to 3 and 7 to 10 act at once instead of switching modes, and events set on the
        /// wrapper fire for input on the inner view.
        /// </summary>
        [Fact]
        public void ActionButtonsActAtOnceAndEventsReachTheHost()
        {
            using (var host = new Host(new ImageViewWithTools()))
            {
                var tools = (ImageViewWithTools)host.Control;
                var view = host.View;
                tools.SetImage(Quadrants());
                // The view sits to the right of the toolbar column, so its Left is above zero.
                Assert.True(view.Left > 0);
                Raise(Button(host, 1), "Click", EventArgs.Empty);
                // Row 1 raises the zoom to 1.1, and rows 2 and 3 each bring it back to 1.
                Assert.Equal(1.1f, view.Zoom);
                Raise(Button(host, 2), "Click", EventArgs.Empty);
                Assert.Equal(1f, view.Zoom);
                Raise(Button(host, 1), "Click", EventArgs.Empty);
                Raise(Button(host, 3), "Click", EventArgs.Empty);
                Assert.Equal(1f, view.Zoom);
                Raise(Button(host, 7), "Click", EventArgs.Empty);
                Raise(Button(host, 8), "Click", EventArgs.Empty);
                Raise(Button(host, 9), "Click", EventArgs.Empty);
                // Rows 7 and 8 flip both axes, and row 9 turns the 800 by 400 image so that Rect
                // becomes taller than it is wide; row 10 undoes both flips and the turn.
                Assert.True(view.FlipX && view.FlipY);
                Assert.True(view.Rect.Height > view.Rect.Width);
                Raise(Button(host, 10), "Click", EventArgs.Empty);
                Assert.False(view.FlipX || view.FlipY);
                Assert.True(view.Rect.Height < view.Rect.Width);

                var log = new List<String>();
                tools.AddSelectionEvent = (type, e) => log.Add("add " + type);
                tools.SelectionChangedEvent = (type, list) => log.Add("changed " + type);
                tools.AddSelectionEndEvent = (type, rectangle) => log.Add("end " + type);
                tools.OnAddLineX = e => log.Add("line");
                tools.OnAddLineXEnd = (id, y) => log.Add("line end " + id);
                tools.OnLineXChanged = lines => log.Add("lines " + lines.Count);
                tools.AddCoordPointEndEvent = point => log.Add("coord");
                Raise(Button(host, 14), "Click", EventArgs.Empty);
                host.Drag(MouseButtons.Left, 100, 150, 150, 200);
                Raise(Button(host, 12), "Click", EventArgs.Empty);
                host.Click(100, 150);
                Raise(Button(host, 13), "Click", EventArgs.Empty);
                host.Click(100, 150);
                // The 抠图 rectangle mode reports add and changed as 矩形 but reports its end as 抠图,
                // and the single click in coordinate mode gives only the end event.
                Assert.Equal(new[] { "add 矩形", "changed 矩形", "end 抠图", "line", "line end 1", "lines 1", "coord" }, log);
            }
        }

        /// <summary>
        /// Only the listed buttons keep a height, Move in row 0 and Point in row 4, while the other
        /// 15 rows are set to zero.
        /// </summary>
        [Fact]
        public void SetToolButtonsHidesTheOthersAndToolTipsAreSet()
        {
            using (var host = new Host(new ImageViewWithTools()))
            {
                var tools = (ImageViewWithTools)host.Control;
                tools.SetToolButtons(new[] { ToolButton.Move, ToolButton.Point });
                var rows = Buttons(host).RowStyles.Cast<RowStyle>().Select(r => r.Height).ToList();
                Assert.Equal(15, rows.Count(h => h == 0f));
                Assert.NotEqual(0f, rows[0]);
                Assert.NotEqual(0f, rows[4]);

                tools.SetButtonToolTip(ToolButton.Rectangle, "box");
                tools.SetButtonToolTips(new Dictionary<ToolButton, String> { { ToolButton.PointYLine, "vertical" } });
                // The tooltip component is read by reflection from the private toolTip1 field.
                var tips = (ToolTip)typeof(ImageViewWithTools).GetField("toolTip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tools);
                Assert.Equal("box", tips.GetToolTip(Button(host, 5)));
                Assert.Equal("vertical", tips.GetToolTip(Button(host, 11)));
            }
        }

        /// <summary>
        /// A percent width is held within the limits after each resize: 40 at the default size, 60
        /// at 1600 wide and 40 again at 800. An absolute width of 50 does not grow with a wider
        /// form.
        /// </summary>
        [Fact]
        public void ToolbarWidthStaysWithinItsLimitsWhenResized()
        {
            using (var host = new Host(new ImageViewWithTools()))
            {
                var tools = (ImageViewWithTools)host.Control;
                tools.SetToolSizeType(ToolSizeType.Percent, 32f);
                tools.SetToolMaxWidth(60f);
                tools.SetToolMinWidth(40f);
                // DoEvents lets the pending layout run before the width is read.
                Application.DoEvents();
                Assert.Equal(40f, ToolbarWidth(host), 3);
                host.Form.ClientSize = new Size(1600, 400);
                Application.DoEvents();
                Assert.Equal(60f, ToolbarWidth(host), 3);
                host.Form.ClientSize = new Size(800, 400);
                Application.DoEvents();
                Assert.Equal(40f, ToolbarWidth(host), 3);

                tools.SetToolSizeType(ToolSizeType.Absolute, 50f);
                host.Form.ClientSize = new Size(1600, 400);
                Application.DoEvents();
                Assert.Equal(50f, ToolbarWidth(host));
            }
        }

        /// <summary>
        /// Raising the minimum to 80 lifts the width only to 32, so the minimum is cut down to the
        /// maximum already in place; a minimum of 5 followed by a maximum of 10 then leaves the
        /// width at 32.
        /// </summary>
        [Fact]
        public void ToolbarLimitsIgnoreBadValuesAndKeepTheMinimumUnderTheMaximum()
        {
            using (var host = new Host(new ImageViewWithTools()))
            {
                var tools = (ImageViewWithTools)host.Control;
                tools.SetToolSizeType(ToolSizeType.Percent, 20f);
                Assert.Equal(20f, ToolbarWidth(host), 3);
                tools.SetToolMinWidth(80f);
                Assert.Equal(32f, ToolbarWidth(host), 3);
                tools.SetToolMinWidth(5f);
                tools.SetToolMaxWidth(10f);
                Assert.Equal(32f, ToolbarWidth(host), 3);

                // With an absolute width of 100, a maximum of 60 leaves the width at 100 even
                // after the layout runs.
                tools.SetToolSizeType(ToolSizeType.Absolute, 100f);
                tools.SetToolMaxWidth(60f);
                Application.DoEvents();
                Assert.Equal(100f, ToolbarWidth(host));
            }
        }
    }
}
