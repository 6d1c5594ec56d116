/*
 * Drives an ImageView hosted in a form through each selection mode (points, rectangles, strokes,
 * polygons, guide lines and the crosshair). It sends mouse and key input through Host and calls
 * the view's add, update, remove and clear methods, then checks the stored selections, the
 * callbacks that fired and the colours in screenshots. Most tests load the Quadrants image, where
 * the assertions show that a control point (x, y) maps to image point (2x, 2(y - 100)), so a click
 * at (100, 150) lands at (200, 100). Each test sets the callbacks and mode flags it checks before
 * the input that should trigger them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ImgView.Tests.Host;

namespace ImgView.Tests
{
    /// <summary>Jobs 6 to 12: points, rectangles, strokes, polygons, guide lines, crosshair, selections.</summary>
    public class SelectionTests
    {
        /// <summary>
        /// Clicking in point mode fires the add, changed and end callbacks in that order, and the
        /// colour the add handler sets on the PointEventArgs stays on the stored point and shows in
        /// the screenshot.
        /// </summary>
        [Fact]
        public void ClickInPointModeAddsAPointThatTheHostMayRecolour()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var log = new List<String>();
                view.AddSelectionEvent = (type, e) =>
                {
                    log.Add("add " + type);
                    ((PointEventArgs)e).SelectionColor = Color.Magenta;
                };
                view.SelectionChangedEvent = (type, list) => log.Add("changed " + type);
                view.AddSelectionEndEvent = (type, point) => log.Add("end");
                view.PointEnabled = true;
                host.Click(100, 150);
                Assert.Equal(new[] { "add 点", "changed 点", "end" }, log);
                var added = view.Points.Single();
                Assert.Equal(new PointF(200, 100), added.AbsolutePointF);
                Assert.Equal(Color.Magenta, added.SelectionColor);
                Assert.NotEqual(0, Count(host.Shot(), Color.Magenta));

                // Relative input is in control coordinates, so (300, 250) becomes (600, 300) in
                // the image.
                view.AddRelPoint(new PointF(300, 250));
                Assert.Equal(new PointF(600, 300), view.Points[1].AbsolutePointF);
                // The false flag makes the new position relative, so it moves the clicked point
                // onto the same (600, 300); the call returns true because the guid is found.
                Assert.True(view.UpdatePoint(added.Guid, new PointF(300, 250), false));
                Assert.Equal(new PointF(600, 300), added.AbsolutePointF);
                Assert.True(view.RemovePoint(added.Guid));
                // A second removal of the same guid finds nothing and returns false.
                Assert.False(view.RemovePoint(added.Guid));
                view.ClearPoints();
                Assert.Empty(view.Points);
            }
        }

        /// <summary>
        /// Holding the left button in point mode, with interval 20, reports the image position to
        /// OnPointMove; the cursor circle shows red at width 40 and is gone at width 0.
        /// </summary>
        [Fact]
        public void HoldingThePointButtonReportsThePositionAndShowsTheCursorCircle()
        {
            using (var host = new Host(Plain(800, 400, Color.Lime)))
            {
                var view = host.View;
                var moved = new ManualResetEventSlim();
                var position = PointF.Empty;
                view.OnPointMove = pt => { position = pt; moved.Set(); };
                view.SetIntervalPoint(20);
                view.SetCircleWidth(40);
                view.PointEnabled = true;
                // The system cursor is put over the same control point that the mouse messages
                // carry, (100, 150), which maps to image (200, 100).
                Cursor.Position = view.PointToScreen(new Point(100, 150));
                host.Mouse("MouseMove", MouseButtons.None, 100, 150);
                host.Mouse("MouseDown", MouseButtons.Left, 100, 150);
                // The timer's handler runs on the UI thread, so the wait pumps its messages.
                for (var i = 0; i < 200 && !moved.IsSet; i++) { Thread.Sleep(10); Application.DoEvents(); }
                // The wait gives up after 200 rounds of 10 ms, about two seconds, so a report that
                // never comes fails here instead of hanging.
                Assert.True(moved.IsSet);
                Assert.Equal(new PointF(200, 100), position);
                Assert.NotEqual(0, Count(host.Shot(), Color.Red));
                view.SetCircleWidth(0);
                Assert.Equal(0, Count(host.Shot(), Color.Red));
                // Releasing the button ends the hold before the host is disposed.
                host.Mouse("MouseUp", MouseButtons.Left, 100, 150);
            }
        }

        /// <summary>
        /// Dragging from control (100, 150) to (200, 250) stores the image rectangle (200, 100,
        /// 200, 200), because both corners go through the 2x scale and the 100-pixel vertical
        /// offset.
        /// </summary>
        [Fact]
        public void DragInRectangleModeAddsARectangle()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                view.RectangleEnabled = true;
                host.Drag(MouseButtons.Left, 100, 150, 200, 250);
                Assert.Equal(new RectangleF(200, 100, 200, 200), view.Rectangles.Single().AbsoluteRectangleF);

                // AddAbsRect keeps image coordinates as given, while AddRelRect maps (0, 100, 100,
                // 100) to (0, 0, 200, 200).
                view.AddAbsRect(new RectangleF(10, 20, 30, 40));
                Assert.Equal(new RectangleF(10, 20, 30, 40), view.Rectangles[1].AbsoluteRectangleF);
                view.AddRelRect(new RectangleF(0, 100, 100, 100));
                Assert.Equal(new RectangleF(0, 0, 200, 200), view.Rectangles[2].AbsoluteRectangleF);
                // AddAllRect covers the whole 800 by 400 image.
                view.AddAllRect();
                Assert.Equal(new RectangleF(0, 0, 800, 400), view.Rectangles[3].AbsoluteRectangleF);
                var guid = view.Rectangles[3].Guid;
                // With the flag false the update rectangle is relative, so the result matches the
                // AddRelRect case.
                Assert.True(view.UpdateRectangle(guid, new RectangleF(0, 100, 100, 100), false));
                Assert.Equal(new RectangleF(0, 0, 200, 200), view.Rectangles[3].AbsoluteRectangleF);
                Assert.True(view.RemoveRectangle(guid));
                Assert.Equal(3, view.Rectangles.Count);
                view.ClearRectangles();
                Assert.Empty(view.Rectangles);

                // In one-selection mode the second rectangle replaces the first, leaving only (2,
                // 2, 5, 5).
                view.OneSelectionEnabled = true;
                view.AddAbsRect(new RectangleF(1, 1, 5, 5));
                view.AddAbsRect(new RectangleF(2, 2, 5, 5));
                Assert.Equal(new RectangleF(2, 2, 5, 5), view.Rectangles.Single().AbsoluteRectangleF);
            }
        }

        /// <summary>
        /// A drag in line mode stores one stroke holding the points the drag passed, and the end
        /// callback gets that same stroke object.
        /// </summary>
        [Fact]
        public void DragInLineModeAddsAStroke()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var ended = new List<Object>();
                view.AddSelectionEndEvent = (type, value) => ended.Add(value);
                view.LineEnabled = true;
                host.Drag(MouseButtons.Left, 100, 150, 150, 160, 200, 170);
                var stroke = view.LinePoints.Single();
                Assert.Same(stroke, ended.Single());
                // (150, 160) becomes (300, 120), and the release point (400, 140) appears twice at
                // the end of the stroke.
                Assert.Equal(new[] { new PointF(200, 100), new PointF(300, 120), new PointF(400, 140), new PointF(400, 140) }, stroke.AbsolutePointFs);

                var points = new List<PointF> { new PointF(1.4f, 2f), new PointF(3f, 4.6f) };
                // With the flag true the points are absolute and kept as floats; AbsolutePoints
                // rounds them, 1.4 to 1 and 4.6 to 5.
                Assert.True(view.UpdateLinePoint(stroke.Guid, points, true));
                Assert.Equal(points, stroke.AbsolutePointFs);
                Assert.Equal(new[] { new Point(1, 2), new Point(3, 5) }, stroke.AbsolutePoints);
                Assert.True(view.RemoveLinePoint(stroke.Guid));
                // A stroke drawn after a removal is also dropped by ClearLinePoints.
                host.Drag(MouseButtons.Left, 100, 150, 150, 160);
                view.ClearLinePoints();
                Assert.Empty(view.LinePoints);
            }
        }

        /// <summary>
        /// In polygon mode only clicks made with Ctrl held add vertices. SetPointToLineEnd is
        /// ignored with one vertex and keeps it, and with three vertices it finishes the polygon
        /// and fires the end callback.
        /// </summary>
        [Fact]
        public void CtrlClicksAddPolygonVerticesAndSetPointToLineEndFinishesIt()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var ended = new List<Object>();
                view.AddSelectionEndEvent = (type, value) => ended.Add(value);
                view.PonitToLineEnabled = true;
                // This click comes before Ctrl is pressed, and no vertex from it, image (100, 40),
                // shows up later.
                host.Click(50, 120);
                host.Key("keydown", Keys.Control);
                try
                {
                    host.Click(100, 150);
                    view.SetPointToLineEnd();
                    Assert.Empty(ended);
                    host.Click(200, 150);
                    host.Click(150, 250);
                    view.SetPointToLineEnd();
                    host.Click(300, 250);
                }
                finally
                {
                    // Releasing Ctrl in finally keeps a failed assertion from leaving the key held
                    // for later input.
                    host.Key("keyup", Keys.None);
                }
                var polygon = (BrushSelection)ended.Single();
                Assert.Equal(new[] { new PointF(200, 100), new PointF(400, 100), new PointF(300, 300) }, polygon.AbsolutePointFs);
                Assert.Equal(new[] { new Point(200, 100), new Point(400, 100), new Point(300, 300) }, polygon.AbsolutePoints);
                // A finished polygon comes back as a BrushSelection coloured Gray, and its float
                // and integer vertices are equal for these whole-pixel points.
                Assert.Equal(Color.Gray, polygon.SelectionColor);
                // The Ctrl click after finishing starts a new, unfinished entry holding just (600,
                // 300), so the list has two entries.
                Assert.Equal(2, view.PointsToLine.Count);
                Assert.Equal(new[] { new PointF(600, 300) }, view.PointsToLine[1].AbsolutePointFs);

                // Removing the polygon by guid leaves only that new entry.
                Assert.True(view.RemovePointToLine(polygon.Guid));
                Assert.Single(view.PointsToLine);
            }
        }

        /// <summary>
        /// Clicks in X mode add horizontal guide lines at the clicked image y, and in Y mode
        /// vertical ones at the image x. Both directions share one id sequence, so the first Y line
        /// gets id 2.
        /// </summary>
        [Fact]
        public void GuideLinesAreAddedByClickMovedByDragAndEditedByCall()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var ends = new List<String>();
                var changes = 0;
                // OnAddLineX can swap the pen a new X line is drawn with, and the Magenta pen is
                // what the screenshot checks look for.
                view.OnAddLineX = e => e.XYPen = new Pen(Color.Magenta, 3f);
                view.OnAddLineXEnd = (id, y) => ends.Add("X" + id + "=" + y);
                view.OnAddLineYEnd = (id, x) => ends.Add("Y" + id + "=" + x);
                view.OnLineXChanged = lines => changes++;
                view.OnLineYChanged = lines => changes++;
                view.PointXEnabled = true;
                host.Click(100, 150);
                Assert.Equal(new Dictionary<Int32, Single> { { 1, 100f } }, view.GetPointXLines());
                AssertColor(Color.Magenta, host.Shot(), 300, 150);

                // Hovering at the X line's control y shows the up-down resize cursor, and dragging
                // it 100 control pixels down moves it from image y 100 to 300.
                host.Mouse("MouseMove", MouseButtons.None, 50, 150);
                Assert.Equal(Cursors.SizeNS, view.Cursor);
                host.Drag(MouseButtons.Left, 50, 150, 50, 250);
                Assert.Equal(new Dictionary<Int32, Single> { { 1, 300f } }, view.GetPointXLines());

                view.PointYEnabled = true;
                host.Click(300, 200);
                // FreeDragXY is turned on before the Y line drag; dragging from control x 300 to
                // 200 moves the line from image x 600 to 400.
                view.FreeDragXY = true;
                host.Mouse("MouseMove", MouseButtons.None, 300, 120);
                Assert.Equal(Cursors.SizeWE, view.Cursor);
                host.Drag(MouseButtons.Left, 300, 120, 200, 120);
                Assert.Equal(new Dictionary<Int32, Single> { { 2, 400f } }, view.GetPointYLines());
                // The end callbacks report the values at creation, not the values after the drags.
                Assert.Equal(new[] { "X1=100", "Y2=600" }, ends);
                // Four change callbacks have fired so far, across the two clicks and the two
                // drags.
                Assert.Equal(4, changes);

                // AddXYLine with an explicit value takes the next id, 3, and UpdatePointLineY
                // returns false for id 1 because that id belongs to an X line.
                view.AddXYLine(LineDirectionEnum.Y, null, 50f);
                Assert.True(view.UpdatePointLineX(1, 10f));
                Assert.True(view.UpdatePointLineY(3, 60f));
                Assert.False(view.UpdatePointLineY(1, 60f));
                Assert.Equal(new Dictionary<Int32, Single> { { 1, 10f } }, view.GetPointXLines());
                Assert.Equal(new Dictionary<Int32, Single> { { 2, 400f }, { 3, 60f } }, view.GetPointYLines());
                view.RemoveYLine(2);
                Assert.Equal(new[] { 3 }, view.GetPointYLines().Keys);
                view.RemoveXLine(1);
                view.AddXYLine(LineDirectionEnum.X);
                view.ClearXLine();
                view.ClearYLine();
                Assert.Empty(view.GetPointXLines());
                Assert.Empty(view.GetPointYLines());
                // The calls since the last check add eight more change callbacks, bringing the
                // count to 12.
                Assert.Equal(12, changes);

                // Clearing every line frees its id for the next line, clicked or called.
                view.AddXYLine(LineDirectionEnum.X);
                // HideAllData also drops the guide lines, and the click after it again gets id 1
                // and the Magenta pen.
                view.HideAllData();
                view.PointXEnabled = true;
                host.Click(100, 150);
                AssertColor(Color.Magenta, host.Shot(), 300, 150);
                view.ClearAllData();
                view.AddXYLine(LineDirectionEnum.Y, null, 30f);
                Assert.Equal(new Dictionary<Int32, Single> { { 1, 30f } }, view.GetPointYLines());
                // Only clicks report an end value; lines added by AddXYLine add no entries here.
                Assert.Equal(new[] { "X1=100", "Y2=600", "X1=100" }, ends);
                Assert.Equal(15, changes);
            }
        }

        /// <summary>
        /// In coordinate mode this three-point drag fires the move callback twice and the end
        /// callback with the image position of the release point, (300, 300).
        /// </summary>
        [Fact]
        public void CoordinateModePlacesTheCrosshair()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                var moves = 0;
                PointSelection ended = null;
                view.CoordPointMoveEvent = p => moves++;
                // The changed callback recolours the crosshair, so its horizontal line shows
                // Magenta at control x 20 on the release row, y 250.
                view.CoordPointChangedEvent = e => e.SelectionColor = Color.Magenta;
                view.AddCoordPointEndEvent = p => ended = p;
                view.CoordEnabled = true;
                host.Drag(MouseButtons.Left, 100, 150, 120, 160, 150, 250);
                Assert.Equal(2, moves);
                Assert.Equal(new PointF(300, 300), ended.AbsolutePointF);
                AssertColor(Color.Magenta, host.Shot(), 20, 250);
                view.SetCoordPointVisible(false);
                Assert.Equal(0, Count(host.Shot(), Color.Magenta));
                view.SetCoordPointVisible(true);
                // RefreshCoordPoint takes image coordinates: image y 200 is drawn at control y
                // 200, since 200 / 2 + 100 = 200.
                view.RefreshCoordPoint(new Point(400, 200));
                AssertColor(Color.Magenta, host.Shot(), 20, 200);
                view.ClearCoordPoint();
                Assert.Equal(0, Count(host.Shot(), Color.Magenta));
                // ResetCoordPoint moves the point and fires the end callback with (600, 100).
                view.ResetCoordPoint(new Point(600, 100));
                Assert.Equal(new PointF(600, 100), ended.AbsolutePointF);
            }
        }

        /// <summary>
        /// One selection of each kind is made, then found, recoloured, hidden and removed through
        /// guid-based calls on the view.
        /// </summary>
        [Fact]
        public void SelectionsAreFoundRecolouredHiddenAndRemovedByGuid()
        {
            using (var host = new Host(Quadrants()))
            {
                var view = host.View;
                view.AddRelPoint(new PointF(100, 150));
                view.AddAbsRect(new RectangleF(600, 0, 100, 100));
                view.LineEnabled = true;
                host.Drag(MouseButtons.Left, 100, 250, 150, 260);
                var point = view.Points[0];
                var rectangle = view.Rectangles[0];
                var stroke = view.LinePoints[0];
                // GetSelections returns the view's own lists keyed by SelectionType, the same
                // instances as its properties, so a change through either is seen by both.
                var all = view.GetSelections();
                Assert.Same(view.Points, all[SelectionType.点]);
                Assert.Same(view.LinePoints, all[SelectionType.画笔]);
                Assert.Same(view.Rectangles, all[SelectionType.矩形]);
                Assert.Same(view.PointsToLine, all[SelectionType.点选区]);

                // Looking up a guid marks that selection as selected and leaves the others
                // unselected; an unknown guid returns an empty result and clears the mark.
                Assert.Same(rectangle, view.GetSelectionByGuid(rectangle.Guid)[SelectionType.矩形]);
                Assert.True(rectangle.IsSelected);
                Assert.False(point.IsSelected);
                AssertColor(Color.White, host.Shot(), 300, 50);
                Assert.Empty(view.GetSelectionByGuid("none"));
                Assert.False(rectangle.IsSelected);

                view.SetSelectionColor(point.Guid, Color.Magenta);
                Assert.NotEqual(0, Count(host.Shot(), Color.Magenta));
                view.SetSelectionVisible(point.Guid, false);
                Assert.Equal(0, Count(host.Shot(), Color.Magenta));
                // SetSelectionOnlyColor sets the colour given to selections added after it.
                view.SetSelectionOnlyColor(Color.Magenta);
                view.AddRelPoint(new PointF(300, 150));
                Assert.Equal(Color.Magenta, view.Points[1].SelectionColor);

                // HideOtherSelection keeps only the given guid visible, across points and strokes
                // alike.
                view.HideOtherSelection(rectangle.Guid);
                Assert.True(rectangle.Visible);
                Assert.False(view.Points[1].Visible || stroke.Visible);
                Assert.True(view.RemoveSelection(stroke.Guid));
                Assert.False(view.RemoveSelection(stroke.Guid));
                view.AddAbsRect(new RectangleF(0, 0, 10, 10));
                // RemoveOtherSelection deletes every other selection, including the rectangle
                // added just before.
                view.RemoveOtherSelection(rectangle.Guid);
                Assert.Empty(view.Points);
                Assert.Same(rectangle, view.Rectangles.Single());
                view.ClearSelections();
                Assert.Empty(view.Rectangles);

                view.AddRelPoint(new PointF(100, 150));
                view.AddXYLine(LineDirectionEnum.X);
                // HideAllData hides points but removes guide lines outright, and ClearAllData then
                // removes the points too.
                view.HideAllData();
                Assert.False(view.Points[0].Visible);
                Assert.Empty(view.GetPointXLines());
                view.ClearAllData();
                Assert.Empty(view.Points);
            }
        }
    }
}
