/*
 * Displays a bitmap that can be zoomed, panned, rotated in quarter turns, flipped and brightened,
 * and lets the user annotate it with points, freehand strokes, rectangles, polygons, a crosshair
 * point and numbered horizontal and vertical lines. Annotations are stored in original-image pixel
 * coordinates and converted to picture-box coordinates through GetRelPt and GetAbsPt on each
 * paint, so they follow zoom, pan and orientation. Mouse handlers act on whichever mode flag is
 * on. When hosting, the Paint handler recomputes the layout with CalcRect, then draws the image
 * and each layer. Changes are reported through public Action fields, and one control can mirror
 * another's layout through OnSyncing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace ImgView
{
    public partial class ImageView : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every ImageView: enabling it, or calling a SetImage overload
        /// that takes an origin, changes the OffsetCorrection results of all controls at once.
        /// </summary>
        public static Boolean OffsetCorrectionEnabled { get; set; } = false;
        /// <summary>
        /// Static origin that OffsetCorrection adds and RemoveOffsetCorrection subtracts. For
        /// example origin (1000, 500) turns absolute (10, 20) into (1010, 520) and back. The
        /// SetImage overloads that take a point set it for all instances.
        /// </summary>
        public static PointF OriginPoint { get; set; } = PointF.Empty;
        /// <summary>
        /// Mirror flags of the shown image, applied by ProcessImage after the rotation and taken
        /// into account by GetAbsPt and GetRelPt; only Flip, Reset, SetDefaultParms and syncing
        /// change them.
        /// </summary>
        public Boolean FlipX { get; private set; } = false;
        public Boolean FlipY { get; private set; } = false;
        /// <summary>
        /// Number of clockwise quarter turns, kept in 0..3 by the modulo in Rotate. Codes 1 and 3
        /// swap the shown image's width and height and make UpdateXAxis swap line orientation.
        /// </summary>
        private Int32 RotateCode = 0;
        /// <summary>
        /// Largest distance, in picture-box pixels, between the cursor and a drawn horizontal or
        /// vertical line for HandlePointXYSelection to treat that line as grabbable.
        /// </summary>
        private const Single PointXYThreshold = 1f;
        #region 私有字段
        // Zoom
        private Single zoom { get; set; } = 1f;

        // 圆圈直径
        private Single CircleWidth = 20f;

        // 标注相关
        private BrushSelection newLinePoint = new BrushSelection { SelectionColor = Color.Red, Type = SelectionType.画笔 };
        /// <summary>
        /// True when no brush stroke is in progress. Mouse down and left-button moves clear it;
        /// mouse up or leaving the image sets it again, and at that moment AddLinePoints or
        /// AddLinePointsEnd commits newLinePoint.
        /// </summary>
        private Boolean LinePointEnd = true;
        /// <summary>
        /// Set false by a Ctrl-click in polygon mode and true by SetPointToLineEnd.
        /// </summary>
        private Boolean PointToLineEnd = true;
        /// <summary>
        /// False while the left button is held in point mode; DrawCircle draws the cursor circle
        /// only then.
        /// </summary>
        private Boolean MouseMoveEnd = true;
        /// <summary>
        /// True when this control computes its own layout in Paint and publishes it through
        /// OnSyncing; false after SetSyncFrom, when layout values are copied from another control
        /// instead.
        /// </summary>
        private Boolean hosting = true;
        /// <summary>
        /// Orientation that Reset returns to; SetDefaultParms sets these together with the current
        /// values.
        /// </summary>
        private Boolean DefaultFlipX = false;
        private Boolean DefaultFlipY = false;
        private Int32 DefaultRotateCode = 0;

        // XY线
        private Boolean freeDragXY = false;            

        // Image attributes
        private Bitmap originalImage;
        /// <summary>
        /// Rotated and flipped clone of originalImage built by ProcessImage. It is what Image
        /// returns and what Paint crops from, while originalImage keeps the file orientation and
        /// bounds the coordinate conversions.
        /// </summary>
        private Bitmap procImage;
        /// <summary>
        /// Read-only lock on the shown bitmap's pixels, taken at the end of ProcessImage. It has to
        /// be unlocked before that bitmap is disposed or replaced, which ProcessImage and the Image
        /// setter both do first.
        /// </summary>
        private BitmapData ImageData;
        /// <summary>
        /// Original-image pixels per screen pixel, set by CalcRect or copied from a host. GetAbsPt
        /// multiplies by it and GetRelPt divides by it; it is 0 until the first layout.
        /// </summary>
        private Single scale = 0f;
        /// <summary>
        /// Where the whole shown image lies in picture-box coordinates. When zoomed in it can be
        /// larger than the box, with negative X or Y; Rect.Contains tests whether the cursor is
        /// over the image.
        /// </summary>
        private Rectangle rect;

        // Paint config
        private Boolean dragEnabled = false;
        private Boolean pointEnabled = false;
        private Boolean lineEnabled = false;
        private Boolean pointXEnabled = false;
        private Boolean pointYEnabled = false;
        private Boolean rectangleEnabled = false;
        private Boolean coordEnabled = false;
        private Boolean pointToLineEnabled = false;
        /// <summary>
        /// When not Color.Empty, new points, strokes and rectangles take this color instead of a
        /// Helpers.RandColor one; set by SetSelectionOnlyColor.
        /// </summary>
        private Color SelectionOnlyColor = Color.Empty;
        /// <summary>
        /// Shared pen used by DrawGrid, by DrawRects for the rectangle being dragged, by
        /// DrawLinePoints, and for lines that have no pen of their own.
        /// </summary>
        private Pen pen = new Pen(Color.Red, 2f);
        /// <summary>
        /// Outline drawn around selections whose IsSelected is true.
        /// </summary>
        private Pen HighLightPen = new Pen(Color.White, 2f);
        /// <summary>
        /// Fill brush whose Color is overwritten for each rectangle and polygon while painting, so
        /// its initial color only matters before the first shape.
        /// </summary>
        private SolidBrush RectBrush = new SolidBrush(Color.FromArgb(100, 0, 50, 255));
        private SolidBrush HRectBrush = new SolidBrush(Color.FromArgb(150, 0, 50, 255));
        private SolidBrush PointBrush = new SolidBrush(Color.Red);
        /// <summary>
        /// Created in Load. OnTimedEvent is attached only while the left button is held in point
        /// mode, to report the cursor position at each interval.
        /// </summary>
        private Timer PointTimer;
        /// <summary>
        /// Last mouse position in picture-box pixels, updated at the end of each MouseMove and by
        /// the zoom methods. CalcRect keeps the image pixel under it fixed while zooming, and pan
        /// deltas are measured from it.
        /// </summary>
        private Point point { get; set; } = new Point(0, 0);
        /// <summary>
        /// Where a rectangle drag began, in picture-box coordinates. Empty means no drag, so a
        /// press at exactly (0,0) starts none.
        /// </summary>
        private PointF RectStart = PointF.Empty;
        private PointF LastPoint = new PointF();
        /// <summary>
        /// Absolute position of the line being dragged; each drag move sets it, and DrawPointXYs
        /// clears it once the provisional line is drawn.
        /// </summary>
        private PointF pointXY = new PointF();
        /// <summary>
        /// Rectangle being dragged, in picture-box coordinates; DrawRects outlines it and MouseUp
        /// turns it into a selection.
        /// </summary>
        private RectangleF CRectangle = RectangleF.Empty;
        /// <summary>
        /// Pan delta in pixels since the last layout. CalcRect adds it to rect's position and then
        /// zeroes it, so each move pans by its own delta once.
        /// </summary>
        private Size pointOffset { get; set; } = new Size(0, 0);
        /// <summary>
        /// Committed annotations, all in original-image pixel coordinates. The public properties
        /// and GetSelections hand out these same list objects.
        /// </summary>
        private List<BrushSelection> linePoints = new List<BrushSelection>();
        private List<RectangularSelection> rectangles = new List<RectangularSelection>();
        private List<PointSelection> points = new List<PointSelection>();

        /// <summary>
        /// Horizontal lines keyed by a number shared with pointYs and XYLinePens; only the Y of
        /// each stored absolute point is used.
        /// </summary>
        private Dictionary<int, PointF> pointXs = new Dictionary<int, PointF>();
        /// <summary>
        /// Vertical lines keyed the same way; only the X of each stored absolute point is used.
        /// </summary>
        private Dictionary<int, PointF> pointYs = new Dictionary<int, PointF>();
        /// <summary>
        /// Line grabbed by a left press while the cursor showed a resize arrow, with at most one
        /// entry. While it holds an entry, AddRelPointX and AddRelPointY move that line instead of
        /// adding one.
        /// </summary>
        private Dictionary<int, PointF> pointConfirmXY = new Dictionary<int, PointF>();
        /// <summary>
        /// Line found within PointXYThreshold of the cursor during the last hover, with at most one
        /// entry; DrawXYLines skips any line whose stored point equals it.
        /// </summary>
        private Dictionary<int, PointF> pointSelectXY = new Dictionary<int, PointF>();
        /// <summary>
        /// Pen for each line number; entries are added and removed together with pointXs and
        /// pointYs.
        /// </summary>
        private Dictionary<int, Pen> XYLinePens { get; set; } = new Dictionary<int, Pen>();
        /// <summary>
        /// Next free line number, one above the highest key in either dictionary, so horizontal and
        /// vertical lines never share a number. For example keys {1, 3} and {2} give 4, and no
        /// lines give 1; freed numbers below the maximum are not handed out again.
        /// </summary>
        Int32 XYLineNumber => Math.Max(pointXs.Keys.Count > 0 ? pointXs.Keys.Max() : 0, pointYs.Keys.Count() > 0 ? pointYs.Keys.Max() : 0) + 1;
        /// <summary>
        /// The single crosshair point drawn by DrawCrossLine. It is never in the points list, and
        /// an Empty position means no crosshair.
        /// </summary>
        PointSelection coordPoint = new PointSelection();
        /// <summary>
        /// Polygons built from Ctrl-clicks. The last entry is the one being extended, and
        /// SetPointToLineEnd appends a fresh empty one after finishing it.
        /// </summary>
        private List<BrushSelection> pointsToLine = new List<BrushSelection>();

        /// <summary>
        /// Which dictionary the hovered line belongs to in free-drag mode; MouseUp uses it to
        /// choose between AddRelPointX and AddRelPointY.
        /// </summary>
        private LineDirectionEnum RealProvisionalXOrY = LineDirectionEnum.None;
        /// <summary>
        /// On-screen orientation of that line, which differs from its dictionary after a quarter
        /// turn; DrawPointXYs draws the dragged line with it.
        /// </summary>
        private LineDirectionEnum ProvisionalXOrY = LineDirectionEnum.None;
        private SmoothingMode SMode = SmoothingMode.None;
        /// <summary>
        /// Nearest-neighbour interpolation shows each image pixel as a sharp block when zoomed,
        /// which the pixel grid from DrawGrid lines up with.
        /// </summary>
        private InterpolationMode IMode = InterpolationMode.NearestNeighbor;

        /// <summary>
        /// Passed to Helpers.RandColor when a point or rectangle is created.
        /// </summary>
        private Int32 ShapeCount { get => points.Count + rectangles.Count; }
        /// <summary>
        /// Size of the picture box, set at Load, on resize and by syncing; layout, the zoom cap and
        /// clipping read it rather than the control.
        /// </summary>
        private Size boxSize { get; set; }
        private Bitmap Image
        {
            // Once ProcessImage has run this is the rotated, flipped copy; only before that does
            // it return the bitmap as passed in.
            get { return procImage ?? originalImage; }
            // The control owns the bitmap assigned here and disposes the previous original and
            // shown bitmaps, unlocking the shown one first. Passing a bitmap it already holds
            // disposes that bitmap before storing it. procImage is dropped, so ProcessImage has to
            // run afterwards.
            set
            {
                if (ImageData != null) Image.UnlockBits(ImageData);
                ImageData = null;
                // Drops any bitmap the picture box shows so it does not keep referring to one
                // disposed below.
                pictureBox1.Image = null;
                procImage?.Dispose();
                originalImage?.Dispose();
                originalImage = value;
                procImage = null;
            }
        }

        
        #endregion

        #region 公共字段
        /// <summary>
        /// The picture box fills the control inside its Padding, so the control's BackColor shows
        /// as a border whose width is BorderWidth.
        /// </summary>
        public Color BorderColor 
        {  get => BackColor; set { this.BackColor = value; } }

        public Padding BorderWidth
        {
            get => this.Padding;
            set { this.Padding = value; }
        }

        public Boolean CoordEnabled 
        { 
            get => coordEnabled; 
            // Crosshair mode: a left press, drag and release place the crosshair. Turning it off
            // also leaves the other modes off.
            set
            {
                coordEnabled = value;
                pointXEnabled = false;
                pointYEnabled = false;
                pointEnabled = false;
                rectangleEnabled = false;
                dragEnabled = false;
                lineEnabled = false;
                freeDragXY = false;
            }
        }

        public Boolean PointXEnabled 
        { 
            get => pointXEnabled;
            // Horizontal-line mode: a left release adds a line at the released height, or moves
            // the line grabbed at the press.
            set
            {
                pointXEnabled = value;
                pointYEnabled = false;
                pointEnabled = false;
                rectangleEnabled = false;
                dragEnabled = false;
                lineEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
        }

        public Boolean PointYEnabled 
        { 
            get => pointYEnabled;
            // Vertical-line mode, the same as horizontal-line mode along the other axis.
            set
            {
                pointYEnabled = value;
                pointXEnabled = false;
                pointEnabled = false;
                rectangleEnabled = false;
                dragEnabled = false;
                lineEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
        }

        public Boolean RectangleEnabled 
        { 
            get => rectangleEnabled;
            // Rectangle mode: a press over the image starts a drag and the release adds the
            // dragged rectangle.
            set
            {
                rectangleEnabled = value;
                pointEnabled = false;
                lineEnabled = false;
                pointYEnabled = false;
                pointXEnabled = false;
                dragEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
            
        }

        public Boolean LineEnabled 
        { 
            get => lineEnabled;
            // Brush mode: a left drag over the image records a stroke of absolute points.
            set
            {
                lineEnabled = value;
                pointEnabled = false;
                rectangleEnabled = false;
                pointYEnabled = false;
                pointXEnabled = false;
                dragEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
        }

        public Boolean PointEnabled 
        { 
            get => pointEnabled;
            // Point mode: a left press shows the cursor circle and starts position reports; a
            // release over the image adds a point.
            set
            {
                pointEnabled = value;
                rectangleEnabled = false;
                lineEnabled = false;
                pointYEnabled = false;
                pointXEnabled = false;
                dragEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
        }

        public Boolean DragEnabled 
        { 
            get => dragEnabled;
            // Drag mode only sets the hand cursor; panning itself happens on any left drag that no
            // earlier mode branch in HandleMouseButton takes.
            set
            {
                dragEnabled = value;
                pointEnabled = false;
                rectangleEnabled = false;
                lineEnabled = false;
                pointYEnabled = false;
                pointXEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
        }

        public Boolean FreeDragXY
        {
            get => freeDragXY;
            // Free-drag mode moves existing lines of either direction without adding new ones.
            set
            {
                freeDragXY = value;
                dragEnabled = false;
                pointEnabled = false;
                rectangleEnabled = false;
                lineEnabled = false;
                pointYEnabled = false;
                pointXEnabled = false;
                coordEnabled = false;
            }
        }

        public Boolean PonitToLineEnabled 
        {
            get => pointToLineEnabled;
            // Polygon mode: each Ctrl-click adds a vertex to the polygon being built.
            set
            {
                pointToLineEnabled = value;
                pointXEnabled = false;
                pointYEnabled = false;
                pointEnabled = false;
                rectangleEnabled = false;
                dragEnabled = false;
                lineEnabled = false;
                freeDragXY = false;
                coordEnabled = false;
            }
        }

        /// <summary>
        /// Size of the shown bitmap, so width and height are swapped after an odd number of quarter
        /// turns; with no image set, reading it throws NullReferenceException.
        /// </summary>
        public Size ImageSize => Image.Size;

        /// <summary>
        /// These return the live lists; adding or removing items through them raises no
        /// SelectionChangedEvent and does not repaint.
        /// </summary>
        public List<RectangularSelection> Rectangles => rectangles;

        public List<PointSelection> Points => points;

        public List<BrushSelection> LinePoints => linePoints;

        /// <summary>
        /// At least 1, where the image fits the box; each wheel step multiplies or divides it by
        /// 1.1.
        /// </summary>
        public Single Zoom => zoom;

        public Single CurrentScale => scale;

        public Rectangle Rect => rect;

        public Point Point => point;

        public Boolean Hosting => hosting;

        public List<BrushSelection> PointsToLine => pointsToLine;

        /// <summary>
        /// Brightness offset applied only at paint time. As a public field, assigning it directly
        /// needs a repaint, which AdjustBrightness does.
        /// </summary>
        public Int32 DegreeValue = 0;
        #endregion

        #region 公共方法
        /// <summary>
        /// 根据原图片的绝对坐标转换成显示图片的相对坐标
        /// </summary>
        /// <param name="absPt"></param>
        /// <returns></returns>
        public PointF GetRelPt(PointF absPt) => GetRelPt(absPt.X, absPt.Y);
        public PointF GetAbsPt(PointF relPt) => GetAbsPt(relPt.X, relPt.Y);
        /// <summary>
        /// 当前矩形根据原图片的相对坐标转换成绝对坐标
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public RectangleF GetAbsRect(RectangleF rectangle)
        {
            // Converting both corners separately and then taking the minimum and absolute
            // difference keeps the result a valid rectangle after rotation or flipping, where the
            // display's top-left can map to any corner of the original. With RotateCode 2, for
            // instance, the display's top-left maps to the original's bottom-right, and the
            // minimum picks the new top-left.
            var tl = GetAbsPt(new PointF(rectangle.Left, rectangle.Top));
            var br = GetAbsPt(new PointF(rectangle.Right, rectangle.Bottom));
            var x = Math.Min(tl.X, br.X);
            var y = Math.Min(tl.Y, br.Y);
            var w = Math.Abs(tl.X - br.X);
            var h = Math.Abs(tl.Y - br.Y);
            return new RectangleF(x, y, w, h);
        }
        /// <summary>
        /// 当前矩形根据显示图片的绝对坐标转换成原始图片相对坐标
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public RectangleF GetRelRect(RectangleF rectangle)
        {
            // The same corner-and-normalize approach as GetAbsRect in the other direction; nothing
            // is clamped here, unlike in GetAbsPt.
            var tl = GetRelPt(new PointF(rectangle.Left, rectangle.Top));
            var br = GetRelPt(new PointF(rectangle.Right, rectangle.Bottom));
            var x = Math.Min(tl.X, br.X);
            var y = Math.Min(tl.Y, br.Y);
            var w = Math.Abs(tl.X - br.X);
            var h = Math.Abs(tl.Y - br.Y);
            return new RectangleF(x, y, w, h);
        }
        /// <summary>
        /// 设置所有选区的选区颜色，选框不变
        /// </summary>
        /// <param name="color"></param>
        public void SetSelectionOnlyColor(Color color)
        {
            SelectionOnlyColor = color;
        }
        /// <summary>
        /// 是否只显示某选区根据GUID，并把该Guid设置为选中
        /// </summary>
        /// <param name="guid"></param>
        public void HideOtherSelection(String guid, Boolean CoordinateJudgment = true)
        {
            // Visible is set rather than entries being removed, so the others can be shown again
            // with SetSelectionVisible; pointsToLine entries are left unchanged.
            foreach(var pointSelection in points)
            {
                pointSelection.Visible = pointSelection.Guid == guid;
            }
            foreach(var linePoint in linePoints)
            {
                linePoint.Visible = linePoint.Guid == guid;
            }
            foreach(var rectangle in rectangles)
            {
                rectangle.Visible = rectangle.Guid == guid;
            }
            // Passing false keeps the crosshair's current visibility while one selection is
            // isolated.
            if (CoordinateJudgment)
            {
                coordPoint.Visible = coordPoint.Guid == guid;
            }
            Refresh();
        }
        /// <summary>
        /// 删除其他选区
        /// </summary>
        /// <param name="guid"></param>
        public void RemoveOtherSelection(string guid)
        {
            // Each list raises SelectionChangedEvent only when it lost entries; pointsToLine is
            // left as it is.
            if(points.RemoveAll(x => x.Guid != guid) > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.点, points);
            }
            if (rectangles.RemoveAll(x => x.Guid != guid) > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
            }
            if (linePoints.RemoveAll(x => x.Guid != guid) > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.画笔, linePoints);
            }
            Refresh();
        }
        /// <summary>
        /// 设置指定Guid的选区显示或者隐藏
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="visible"></param>
        public void SetSelectionVisible(string guid, bool visible)
        {
            // The crosshair is checked first. Otherwise points, brush strokes and rectangles are
            // searched in SelectionType value order and the first match is changed; pointsToLine
            // is not searched.
            if (coordPoint.Guid == guid) SetCoordPointVisible(visible);
            else
            {
                foreach (SelectionType item in Enum.GetValues(typeof(SelectionType)))
                {
                    if (item == SelectionType.点)
                    {
                        var point = points.Where(x => x.Guid == guid).FirstOrDefault();
                        if (point != null)
                        {
                            point.Visible = visible;
                            break;
                        }
                    }
                    else if (item == SelectionType.画笔)
                    {
                        var linePoint = linePoints.Where(x => x.Guid == guid).FirstOrDefault();
                        if (linePoint != null)
                        {
                            linePoint.Visible = visible;
                            break;
                        }
                    }
                    else if (item == SelectionType.矩形)
                    {
                        var rectangle = rectangles.Where(x => x.Guid == guid).FirstOrDefault();
                        if (rectangle != null)
                        {
                            rectangle.Visible = visible;
                            break;
                        }
                    }
                }
                Refresh();
            }            
        }
        /// <summary>
        /// 清空所有选区
        /// </summary>
        public void ClearSelections()
        {
            // Each list is cleared before its own SelectionChangedEvent, so handlers receive the
            // emptied list. Lines and the crosshair are kept, unlike ClearAllData.
            points.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.点, points);
            linePoints.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.画笔, linePoints);
            rectangles.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
            pointsToLine.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.点选区, pointsToLine);
            Refresh();
        }

        /// <summary>
        /// 根据GUID删除选区
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Boolean RemoveSelection(String guid)
        {
            // Tries the four removal methods in SelectionType value order and stops at the first
            // that removed something; each of them raises its own event and repaints. Other enum
            // values leave result as it was, which is false at that point.
            var result = false;
            foreach (SelectionType item in Enum.GetValues(typeof(SelectionType)))
            {
                if (item == SelectionType.点)
                {
                    result = RemovePoint(guid);
                }
                else if (item == SelectionType.画笔)
                {
                    result = RemoveLinePoint(guid);
                }
                else if (item == SelectionType.矩形)
                {
                    result = RemoveRectangle(guid);
                }
                else if (item == SelectionType.点选区)
                {
                    result = RemovePointToLine(guid);
                }
                if (result) break;
            }
            return result;
        }
        /// <summary>
        /// 获取图像所有选区
        /// </summary>
        /// <returns></returns>
        public Dictionary<SelectionType, Object> GetSelections()
        {
            // The values are the control's own lists, not copies, so callers see later changes and
            // can alter the lists without any event.
            return new Dictionary<SelectionType, Object>
            {
                { SelectionType.点, points },
                { SelectionType.画笔, linePoints },
                { SelectionType.矩形, rectangles },
                { SelectionType.点选区, pointsToLine }
            };
        }
        /// <summary>
        /// 获取某一个选区
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Dictionary<SelectionType, Object> GetSelectionByGuid(String guid)
        {
            // Also marks the match as selected and every other entry as unselected, which is what
            // draws the highlight outline. If two entries of one list share the guid,
            // Dictionary.Add throws ArgumentException after the flags before it have been set.
            var result = new Dictionary<SelectionType, Object>();

            foreach (var x in points)
            {
                if (x.Guid == guid)
                {
                    result.Add(SelectionType.点, x);
                    x.IsSelected = true;
                }
                else x.IsSelected = false;
            }
            foreach (var x in linePoints)
            {
                if (x.Guid == guid)
                {
                    result.Add(SelectionType.画笔, x);
                    x.IsSelected = true;
                }
                else x.IsSelected = false;
            }
            foreach (var x in rectangles)
            {
                if (x.Guid == guid)
                {
                    result.Add(SelectionType.矩形, x);
                    x.IsSelected = true;
                }
                else x.IsSelected = false;
            }
            foreach (var x in pointsToLine)
            {
                if (x.Guid == guid)
                {
                    result.Add(SelectionType.点选区, x);
                    x.IsSelected = true;
                }
                else x.IsSelected = false;
            }
            Refresh();
            return result;
        }

        /// <summary>
        /// 设置指定选区颜色
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="color"></param>
        public void SetSelectionColor(String guid, Color color)
        {
            // Recolors every entry with the guid in all four lists without raising
            // SelectionChangedEvent; the new color appears on the repaint.
            for (int i = 0; i < points.Count(); i++)
            {
                if (points[i].Guid == guid)
                {
                    points[i].SelectionColor = color;
                }
            }
            for (int i = 0; i < linePoints.Count(); i++)
            {
                if (linePoints[i].Guid == guid)
                {
                    linePoints[i].SelectionColor = color;
                }
            }
            for (int i = 0; i < rectangles.Count(); i++)
            {
                if (rectangles[i].Guid == guid)
                {
                    rectangles[i].SelectionColor = color;
                }
            }
            for (int i = 0; i < pointsToLine.Count(); i++)
            {
                if (pointsToLine[i].Guid == guid)
                {
                    pointsToLine[i].SelectionColor = color;
                }
            }
            Refresh();
        }
        /// <summary>
        /// 设置点的定时器
        /// </summary>
        /// <param name="interval">定时器间隔时间毫秒</param>
        public void SetIntervalPoint(Double interval)
        {
            // System.Timers.Timer throws ArgumentException for an interval that is not positive,
            // so such an interval is ignored. PointTimer exists only after Load.
            if (interval <= 0) return;
            // Stopping and restarting makes the next Elapsed come a full new interval after this
            // call.
            PointTimer.Stop();
            PointTimer.Interval = interval;
            PointTimer.Start();
        }
        /// <summary>
        /// 设置鼠标画圆的直径
        /// </summary>
        /// <param name="width">直径</param>
        public void SetCircleWidth(Single width)
        {
            // Negative widths are ignored; 0 turns the cursor circle off, since DrawCircle needs a
            // positive width.
            if (width < 0) return;
            CircleWidth = width;
        }

        /// <summary>
        /// 根据图片上的相对坐标点添加点选区
        /// </summary>
        public void AddRelPoint(PointF relPt)
        {
            // relPt is in picture-box pixels. GetAbsPt clamps it into the image, so a point
            // outside lands on the nearest edge pixel.
            var pt = GetAbsPt(relPt);
            Color colorNew = Helpers.RandColor(ShapeCount);
            var e = new PointEventArgs()
            {
                AbsolutePoint = pt,
                RelativePoint = relPt,
                SelectionColor = SelectionOnlyColor != Color.Empty ? SelectionOnlyColor : colorNew
            };
            // Handlers may set Cancel or replace AbsolutePoint and SelectionColor; only the values
            // left in e are stored.
            AddSelectionEvent?.Invoke(SelectionType.点, e);
            if (!e.Cancel)
            {
                var p = new PointSelection()
                {
                    Guid = Guid.NewGuid().ToString("N"),
                    Type = SelectionType.点,
                    SelectionColor = e.SelectionColor,
                    AbsolutePointF = e.AbsolutePoint
                };
                // With OneSelectionEnabled a new point replaces all earlier points; rectangles and
                // strokes are not affected.
                if (OneSelectionEnabled)
                {
                    points.Clear();
                }
                points.Add(p);
                SelectionChangedEvent?.Invoke(SelectionType.点, points);
                Refresh();
                // Reported with the TemporaryType field rather than SelectionType.点.
                AddSelectionEndEvent?.Invoke(TemporaryType, p);
            }
        }
        /// <summary>
        /// 根据GUID删除客户点集合中的数据
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Boolean RemovePoint(String guid)
        {
            // Removes every point with that guid; the event and repaint happen only when at least
            // one was removed.
            var result = points.RemoveAll(i => i.Guid == guid);
            if (result > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.点, points);
                Refresh();
            }
            return result > 0;
        }
        /// <summary>
        /// 删除所有客户点集合中的数据
        /// </summary>
        public void ClearPoints()
        {
            points.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.点, points);
            Refresh();
        }
        /// <summary>
        /// 根据GUID更新客户点集合中的数据
        /// </summary>
        /// <param name="guid">点GUID</param>
        /// <param name="point">点坐标</param>
        /// <param name="isAbsolute">是否绝对坐标</param>
        /// <returns></returns>
        public Boolean UpdatePoint(string guid, PointF point, Boolean isAbsolute)
        {
            // Only the first matching point moves. No SelectionChangedEvent is raised, and the
            // control repaints whether or not a match was found.
            var result = false;
            foreach (var p in points)
            {
                if (p.Guid == guid)
                {
                    p.AbsolutePointF = isAbsolute ? point : GetAbsPt(point);
                    result = true;
                    break;
                }
            }
            Refresh();
            return result;
        }
        /// <summary>
        /// 根据GUID删除点到线集合中的数据
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Boolean RemovePointToLine(String guid)
        {
            var result = pointsToLine.RemoveAll(i => i.Guid == guid);
            if (result > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.点选区, pointsToLine);
                Refresh();
            }
            return result > 0;
        }
        /// <summary>
        /// 根据GUID删除客户画笔集合中的数据
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Boolean RemoveLinePoint(String guid)
        {
            var result = linePoints.RemoveAll(i => i.Guid == guid);
            if (result > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.画笔, linePoints);
                Refresh();
            }
            return result > 0;
        }
        /// <summary>
        /// 删除所有客户画笔集合中的数据
        /// </summary>
        public void ClearLinePoints()
        {
            linePoints.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.画笔, linePoints);
            Refresh();
        }
        /// <summary>
        /// 根据GUID更新客户画笔集合中的数据
        /// </summary>
        /// <param name="guid">点GUID</param>
        /// <param name="points">点坐标</param>
        /// <param name="isAbsolute">是否绝对坐标</param>
        /// <returns></returns>
        public Boolean UpdateLinePoint(string guid, List<PointF> points, Boolean isAbsolute)
        {
            var result = false;
            foreach (var p in linePoints)
            {
                if (p.Guid == guid)
                {
                    // The caller's list is converted in place and then stored by reference, so it
                    // is changed for the caller and stays shared with the stroke afterwards.
                    if (!isAbsolute)
                    {
                        for (int i = 0; i < points.Count(); i++)
                        {
                            points[i] = GetAbsPt(points[i]);
                        }
                    }
                    p.AbsolutePointFs = points;
                    result = true;
                    break;
                }
            }
            Refresh();
            return result;
        }

        /// <summary>
        /// 更新水平线
        /// </summary>
        /// <param name="index">编号</param>
        /// <param name="value">直线坐标Y</param>
        public Boolean UpdatePointLineX(Int32 index, Single value)
        {
            // value is an absolute Y in original-image pixels and the stored X is kept. An unknown
            // index returns false without event or repaint.
            if (!pointXs.ContainsKey(index)) return false;
            pointXs[index] = new PointF(pointXs[index].X, value);
            OnLineXChanged?.Invoke(GetPointXLines());
            Refresh();
            return true;
        }
        /// <summary>
        /// 更新垂直线
        /// </summary>
        /// <param name="index">编号</param>
        /// <param name="value">直线坐标X</param>
        public Boolean UpdatePointLineY(Int32 index, Single value)
        {
            // value is an absolute X; the stored Y is kept.
            if (!pointYs.ContainsKey(index)) return false;
            pointYs[index] = new PointF(value, pointYs[index].Y);
            OnLineYChanged?.Invoke(GetPointYLines());
            Refresh();
            return true;
        }
        /// <summary>
        /// 添加垂直线
        /// </summary>
        public void AddRelPointY(PointF relPt)
        {
            // Clamped to the picture box, not the image; GetAbsPt then clamps again to the image's
            // edge pixels.
            if (relPt.X < 0) relPt.X = 0f;
            if (relPt.X > pictureBox1.Width) relPt.X = pictureBox1.Width;
            var pt = GetAbsPt(relPt);            
            var e = new XYLineEventArgs()
            {
                AbsolutePoint = pt,
                RelativePoint = relPt
            };
            // Handlers may cancel, and may supply XYPen in e, which is stored as the pen of a
            // newly created line.
            OnAddLineY?.Invoke(e);
            if (!e.Cancel)
            {
                // A grabbed line is moved to the new position under its existing number and pen,
                // and OnAddLineYEnd is not raised; otherwise a new number comes from XYLineNumber.
                if (pointConfirmXY.Count() > 0)
                {
                    pointYs[pointConfirmXY.First().Key] = pt;
                }
                else
                {
                    var index = XYLineNumber;
                    XYLinePens.Add(index, e.XYPen);
                    pointYs.Add(index, pt);
                    OnAddLineYEnd?.Invoke(index, pt.X);
                }
                OnLineYChanged?.Invoke(GetPointYLines());
                Refresh();
            }
        }
        /// <summary>
        /// 添加水平线
        /// </summary>
        public void AddRelPointX(PointF relPt)
        {
            // Same flow as AddRelPointY along the other axis: clamp the height to the picture box,
            // offer the line to OnAddLineX, then move the grabbed line or add a new one.
            if (relPt.Y < 0) relPt.Y = 0f;
            if (relPt.Y > pictureBox1.Height) relPt.Y = pictureBox1.Height;
            var pt = GetAbsPt(relPt);
            var e = new XYLineEventArgs()
            {
                AbsolutePoint = pt,
                RelativePoint = relPt
            };
            OnAddLineX?.Invoke(e);
            if (!e.Cancel)
            {
                if (pointConfirmXY.Count() > 0)
                {
                    pointXs[pointConfirmXY.First().Key] = pt;
                }
                else
                {
                    var index = XYLineNumber;
                    XYLinePens.Add(index, e.XYPen);
                    pointXs.Add(index, pt);
                    OnAddLineXEnd?.Invoke(index, pt.Y);
                }
                OnLineXChanged?.Invoke(GetPointXLines());
                Refresh();
            }
        }
        /// <summary>
        /// 外部添加水平线垂直线方法，方向在X或者Y
        /// </summary>
        /// <param name="direction">方向坐标</param>
        /// <param name="penNew">线条颜色</param>
        /// <param name="XY">距离左上角X,Y像素位置</param>
        public void AddXYLine(LineDirectionEnum direction, Pen penNew = null, Single XY = 1f)
        {
            if (penNew == null)
            {
                penNew = pen;
            }
            // The number is taken before the switch, so a direction other than X or Y adds nothing
            // and only repaints. No OnAddLine event is raised, so this path cannot be cancelled.
            var index = XYLineNumber;
            switch (direction)
            {
                // Horizontal: XY becomes the stored Y, in original-image pixels, and the point's X
                // is unused.
                case LineDirectionEnum.X:
                    XYLinePens.Add(index, penNew);
                    pointXs.Add(index, new PointF(0f, XY));
                    OnLineXChanged?.Invoke(GetPointXLines());
                    break;
                case LineDirectionEnum.Y:
                    XYLinePens.Add(index, penNew);
                    pointYs.Add(index, new PointF(XY, 0f));
                    OnLineYChanged?.Invoke(GetPointYLines());
                    break;
            }
            Refresh();
        }
        /// <summary>
        /// 清除所有水平线
        /// </summary>
        public void ClearXLine()
        {
            // Only the pens of horizontal lines are removed, because they are keyed by the numbers
            // being cleared; vertical lines keep theirs.
            foreach (var item in pointXs.Keys)
            {
                XYLinePens.Remove(item);
            }
            pointXs.Clear();
            OnLineXChanged?.Invoke(GetPointXLines());
            Refresh();
        }
        /// <summary>
        /// 移除某根水平线
        /// </summary>
        /// <param name="index">这根线的index（第几根）</param>
        public void RemoveXLine(Int32 index)
        {
            // Unknown indexes return without event or repaint.
            if (!pointXs.ContainsKey(index)) return;
            XYLinePens.Remove(index);
            pointXs.Remove(index);
            OnLineXChanged?.Invoke(GetPointXLines());
            Refresh();
        }
        /// <summary>
        /// 清除所有垂直线
        /// </summary>
        public void ClearYLine()
        {
            foreach (var item in pointYs.Keys)
            {
                XYLinePens.Remove(item);
            }
            pointYs.Clear();
            OnLineYChanged?.Invoke(GetPointYLines());
            Refresh();
        }
        /// <summary>
        /// 移除某根垂直线
        /// </summary>
        /// <param name="index">这根线的index（第几根）</param>
        public void RemoveYLine(Int32 index)
        {
            // Removes the pen along with the line, since both share the number.
            if (!pointYs.ContainsKey(index)) return;
            XYLinePens.Remove(index);
            pointYs.Remove(index);
            OnLineYChanged?.Invoke(GetPointYLines());
            Refresh();
        }

        /// <summary>
        /// 添加全图矩形
        /// </summary>
        public void AddAllRect()
        {
            var absRect = new RectangleF(0f, 0f, Image.Width, Image.Height);
            Color colorNew = Helpers.RandColor(ShapeCount, 15, 0.45f);
            if (SelectionOnlyColor != Color.Empty)
            {
                // The stored SelectionOnlyColor itself gets alpha 45, so later points, strokes and
                // rectangles also use this translucent version until SetSelectionOnlyColor is
                // called again.
                SelectionOnlyColor = Color.FromArgb(45, SelectionOnlyColor.R, SelectionOnlyColor.G, SelectionOnlyColor.B);
            }
            var e = new RectangleEventArgs()
            {
                AbsoluteRectangle = absRect,
                RelativeRectangle = GetRelRect(absRect),
                SelectionColor = SelectionOnlyColor != Color.Empty ? SelectionOnlyColor : colorNew
            };
            AddSelectionEvent?.Invoke(SelectionType.矩形, e);
            // The entity is built from e after handlers ran, so their changes to the rectangle or
            // color are kept. It is added only when not cancelled, but the control repaints either
            // way.
            var entity = new RectangularSelection()
            {
                Guid = Guid.NewGuid().ToString("N"),
                AbsoluteRectangleF = e.AbsoluteRectangle,
                SelectionColor = e.SelectionColor,
                Type = SelectionType.矩形
            };
            if (!e.Cancel)
            {
                if (OneSelectionEnabled)
                {
                    rectangles.Clear();
                }
                rectangles.Add(entity);
                SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
            }
            Refresh();
            // AddSelectionEndEvent is raised after the repaint and only for an added rectangle.
            if (!e.Cancel)
            {
                AddSelectionEndEvent?.Invoke(TemporaryType, entity);
            }
        }

        /// <summary>
        /// 添加绝对坐标矩形
        /// </summary>
        /// <param name="absRect">绝对坐标矩形</param>
        public void AddAbsRect(RectangleF absRect)
        {
            // Same flow as AddAllRect for a caller-given absolute rectangle, without changing
            // SelectionOnlyColor's alpha.
            Color colorNew = Helpers.RandColor(ShapeCount, 15, 0.45f);
            var e = new RectangleEventArgs()
            {
                AbsoluteRectangle = absRect,
                RelativeRectangle = GetRelRect(absRect),
                SelectionColor = SelectionOnlyColor != Color.Empty ? SelectionOnlyColor : colorNew
            };
            AddSelectionEvent?.Invoke(SelectionType.矩形, e);
            var entity = new RectangularSelection()
            {
                Guid = Guid.NewGuid().ToString("N"),
                AbsoluteRectangleF = e.AbsoluteRectangle,
                SelectionColor = e.SelectionColor,
                Type = SelectionType.矩形
            };
            if (!e.Cancel)
            {
                if (OneSelectionEnabled)
                {
                    rectangles.Clear();
                }
                rectangles.Add(entity);
                SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
            }
            Refresh();
            if (!e.Cancel)
            {
                AddSelectionEndEvent?.Invoke(TemporaryType, entity);
            }
        }
        /// <summary>
        /// 添加相对图像坐标矩形
        /// </summary>
        /// <param name="relRect">相对图像坐标矩形</param>
        public void AddRelRect(RectangleF relRect)
        {
            // Rectangle-mode MouseUp calls this with picture-box coordinates. The absolute form is
            // what gets stored, so the rectangle follows later zooms and rotations.
            var absRect = GetAbsRect(relRect);
            Color colorNew = Helpers.RandColor(ShapeCount, 15, 0.45f);
            var e = new RectangleEventArgs()
            {
                AbsoluteRectangle = absRect,
                RelativeRectangle = relRect,
                SelectionColor = SelectionOnlyColor != Color.Empty ? SelectionOnlyColor : colorNew
            };
            AddSelectionEvent?.Invoke(SelectionType.矩形, e);
            var entity = new RectangularSelection()
            {
                Guid = Guid.NewGuid().ToString("N"),
                AbsoluteRectangleF = e.AbsoluteRectangle,
                SelectionColor = e.SelectionColor,
                Type = SelectionType.矩形
            };
            if (!e.Cancel)
            {
                if (OneSelectionEnabled)
                {
                    rectangles.Clear();
                }
                rectangles.Add(entity);
                SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
            }
            Refresh();
            if (!e.Cancel)
            {
                AddSelectionEndEvent?.Invoke(TemporaryType, entity);
            }
        }
        /// <summary>
        /// 根据GUID删除矩形集合中的数据
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool RemoveRectangle(String guid)
        {
            // Removes every rectangle with that guid; event and repaint only when something was
            // removed.
            int result = rectangles.RemoveAll(i => i.Guid == guid);
            if (result > 0)
            {
                SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
                Refresh();
            }
            return result > 0;
        }
        /// <summary>
        /// 删除所有矩形集合中的数据
        /// </summary>
        public void ClearRectangles()
        {
            rectangles.Clear();
            SelectionChangedEvent?.Invoke(SelectionType.矩形, rectangles);
            Refresh();
        }
        public bool UpdateRectangle(string guid, RectangleF rectangle, bool isAbsolute)
        {
            var result = false;
            foreach (var r in rectangles)
            {
                if (r.Guid == guid)
                {
                    // Relative input goes through GetAbsRect. Like UpdatePoint, no
                    // SelectionChangedEvent is raised and the control repaints even when nothing
                    // matched.
                    r.AbsoluteRectangleF = isAbsolute ? rectangle : GetAbsRect(rectangle);
                    result = true;
                    break;
                }
            }
            Refresh();
            return result;
        }

        /// <summary>
        /// 获取所有水平线集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, Single> GetPointXLines()
        {
            // Maps each horizontal line's number to its absolute Y in a new dictionary on every
            // call.
            var result = new Dictionary<int, Single>();
            foreach (var line in pointXs)
            {
                result.Add(line.Key, line.Value.Y);
            }
            return result;
        }
        /// <summary>
        /// 获取垂直线集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, Single> GetPointYLines()
        {
            // Maps each vertical line's number to its absolute X.
            var result = new Dictionary<int, Single>();
            foreach (var line in pointYs)
            {
                result.Add(line.Key, line.Value.X);
            }
            return result;
        }

        /// <summary>
        /// 刷新坐标点
        /// </summary>
        /// <returns></returns>
        public void RefreshCoordPoint(Point point, bool isOffset = true)
        {
            // By default point is taken in offset-corrected coordinates, so OriginPoint is
            // subtracted before storing. No bounds check or event happens here, unlike
            // AddCoordPoint.
            coordPoint.AbsolutePointF = isOffset ? RemoveOffsetCorrection(point) : point;
            Refresh();
        }
        /// <summary>
        /// 重置坐标点
        /// </summary>
        /// <returns></returns>
        public void ResetCoordPoint(Point point)
        {
            // Going through display coordinates reuses AddCoordPoint with isEnd true, so the point
            // is clamped by GetAbsPt and CoordPointChangedEvent and AddCoordPointEndEvent are
            // raised.
            AddCoordPoint(GetRelPt(point), true);
        }
        /// <summary>
        /// 清除坐标点
        /// </summary>
        /// <returns></returns>
        public void ClearCoordPoint()
        {
            // Empty is how DrawCrossLine knows there is no crosshair, so a crosshair at exactly
            // (0,0) is not drawn either.
            coordPoint.AbsolutePointF = PointF.Empty;
            Refresh();
        }
        
        /// <summary>
        /// 设置坐标点的隐藏或显示
        /// </summary>
        /// <param name="visible"></param>
        public void SetCoordPointVisible(Boolean visible)
        {
            coordPoint.Visible = visible;
            Refresh();
        }

        /// <summary>
        /// 图像偏移修正
        /// </summary>
        /// <param name="point"></param>
        public static PointF OffsetCorrection(PointF point)
        {
            // For example origin (100, 50) with correction on turns (3, 4) into (103, 54); with it
            // off the point comes back unchanged.
            return OffsetCorrectionEnabled ? new PointF(point.X + OriginPoint.X, point.Y + OriginPoint.Y) : point;
        }
        /// <summary>
        /// 图像偏移修正
        /// </summary>
        /// <param name="points"></param>
        public static List<PointF> OffsetCorrection(List<PointF> points)
        {
            if (OffsetCorrectionEnabled)
            {
                var result = new List<PointF>();
                // A new list is built only when correction is on; otherwise the caller's own list
                // object is returned.
                points.ForEach(point => result.Add(new PointF(point.X + OriginPoint.X, point.Y + OriginPoint.Y)));
                return result;
            }
            else
            {
                return points;
            }
        }
        /// <summary>
        /// 图像偏移修正
        /// </summary>
        /// <param name="rectangle"></param>
        public static RectangleF OffsetCorrection(RectangleF rectangle)
        {
            // Only the position shifts; width and height are kept.
            return OffsetCorrectionEnabled ? new RectangleF(rectangle.X + OriginPoint.X, rectangle.Y + OriginPoint.Y, rectangle.Width, rectangle.Height) : rectangle;
        }

        /// <summary>
        /// 去除图像偏移恢复绝对坐标
        /// </summary>
        /// <param name="point"></param>
        public static PointF RemoveOffsetCorrection(PointF point)
        {
            // Inverse of OffsetCorrection: origin (100, 50) turns (103, 54) back into (3, 4).
            return OffsetCorrectionEnabled ? new PointF(point.X - OriginPoint.X, point.Y - OriginPoint.Y) : point;
        }
        /// <summary>
        /// 去除图像偏移恢复绝对坐标
        /// </summary>
        /// <param name="points"></param>
        public static List<PointF> RemoveOffsetCorrection(List<PointF> points)
        {
            // As in the forward version, the caller's own list is returned when correction is off.
            if (OffsetCorrectionEnabled)
            {
                var result = new List<PointF>();
                points.ForEach(point => result.Add(new PointF(point.X - OriginPoint.X, point.Y - OriginPoint.Y)));
                return result;
            }
            else
            {
                return points;
            }
        }
        /// <summary>
        /// 去除图像偏移恢复绝对坐标
        /// </summary>
        /// <param name="rectangle"></param>
        public static RectangleF RemoveOffsetCorrection(RectangleF rectangle)
        {
            return OffsetCorrectionEnabled ? new RectangleF(rectangle.X - OriginPoint.X, rectangle.Y - OriginPoint.Y, rectangle.Width, rectangle.Height) : rectangle;
        }
        /// <summary>
        /// 图像亮度修改
        /// </summary>
        /// <param name="degree"></param>
        public void AdjustBrightness(int degree)
        {
            // GetAttributesByDegree turns degree into an offset of degree/255 on each colour
            // channel at paint time. The bitmaps are not changed, so SaveImage is unaffected.
            DegreeValue = degree;
            Refresh();
        }
        /// <summary>
        /// 获取原点坐标
        /// </summary>
        public PointF GetOriginPointF => OriginPoint;
        /// <summary>
        /// 获取原点坐标
        /// </summary>
        public Point GetOriginPoint => new Point((int)Math.Round(OriginPoint.X), (int) Math.Round(OriginPoint.Y));
        /// <summary>
        /// 清除图像所有图层
        /// </summary>
        /// <returns></returns>
        public void ClearAllData()
        {
            // Removes every annotation and line without raising SelectionChangedEvent or any line
            // event.
            coordPoint.AbsolutePointF = PointF.Empty;
            points.Clear();
            linePoints.Clear();
            rectangles.Clear();
            pointsToLine.Clear();
            pointXs.Clear();
            pointYs.Clear();
            XYLinePens.Clear();
            Refresh();
        }
        /// <summary>
        /// 隐藏图像所有图层
        /// </summary>
        /// <returns></returns>
        public void HideAllData()
        {
            // Lines have no Visible flag, so they and their pens are cleared rather than hidden.
            coordPoint.Visible = false;
            points.ForEach(x => x.Visible = false);
            linePoints.ForEach(x => x.Visible = false);
            rectangles.ForEach(x => x.Visible = false);
            pointsToLine.ForEach(x => x.Visible = false);
            pointXs.Clear();
            pointYs.Clear();
            XYLinePens.Clear();
            Refresh();
        }

        /// <summary>
        /// 关闭所有功能
        /// </summary>
        /// <returns></returns>
        public void CloseAllFunction()
        {
            // Writes the fields directly, so unlike the property setters it also turns off
            // pointToLineEnabled.
            coordEnabled = false;
            pointXEnabled = false;
            pointYEnabled = false;
            pointEnabled = false;
            rectangleEnabled = false;
            dragEnabled = false;
            lineEnabled = false;
            freeDragXY = false;
            pointToLineEnabled = false;
            Refresh();
        }

        /// <summary>
        /// 模拟点击图像
        /// </summary>
        public void ImagePerformClick()
        {
            // Raises SelectEvent with FormGuid exactly as a click on the picture box does.
            SelectEvent?.Invoke(FormGuid);
        }

        /// <summary>
        /// 恢复默认显示状态
        /// </summary>
        public void Reset()
        {
            // Restores the default orientation, zoom 1 and no pan. Setting rect to the image size
            // gives the next CalcRect a known starting size, and ProcessImage rebuilds the shown
            // bitmap for the restored orientation.
            if (Image == null) return;
            FlipX = DefaultFlipX;
            FlipY = DefaultFlipY;
            RotateCode = DefaultRotateCode;
            zoom = 1f;
            point = new Point(0, 0);
            pointOffset = new Size(0, 0);
            rect = new Rectangle(0, 0, Image.Width, Image.Height);
            ProcessImage();
            Refresh();
        }

        /// <summary>
        /// 保存图像
        /// </summary>
        /// <param name="filename">文件路径</param>
        /// <param name="original">是否保存原图</param>
        public void SaveImage(String filename, Boolean original = true)
        {
            if (Image == null) return;
            // original true writes the bitmap in file orientation; false writes the rotated,
            // flipped copy. Brightness exists only at paint time, so it is not in either file.
            if (original) originalImage.Save(filename);
            else Image.Save(filename);
        }

        /// <summary>
        /// 跟随另一个控件同步显示
        /// </summary>
        /// <param name="imv"></param>
        public void SetSyncFrom(ImageView imv)
        {
            // Turns off this control's own layout and copies the other control's layout each time
            // that one paints, so this one draws with the host's box size, zoom and orientation.
            hosting = false;
            imv.OnSyncing += OnSyncingEvent;
        }

        /// <summary>
        /// 取消同步显示
        /// </summary>
        /// <param name="imv"></param>
        public void CancelSyncFrom(ImageView imv)
        {
            // From the next paint this control lays itself out again, starting from the rect it
            // last copied.
            hosting = true;
            imv.OnSyncing -= OnSyncingEvent;
        }

        /// <summary>
        /// 设置默认翻转和旋转参数
        /// </summary>
        public void SetDefaultParms(Boolean flipX = false, Boolean flipY = false, RotationAngle fotateCode = RotationAngle.Deg0)
        {
            // ProcessImage is not called, so a bitmap already shown keeps its old orientation
            // until SetImage, Reset, Rotate, Flip or syncing rebuilds it. The enum value is cast
            // straight to RotateCode.
            DefaultFlipX = FlipX = flipX;
            DefaultFlipY = FlipY = flipY;
            DefaultRotateCode = RotateCode = (Int32)fotateCode;
        }

        /// <summary>
        /// 顺时针旋转90度
        /// </summary>
        public void Rotate()
        {
            // For example RotateCode 3 becomes 0. Annotations stay on the same image content
            // because they are stored in original coordinates and converted with the new code.
            RotateCode = (RotateCode + 1) % 4;
            ProcessImage();
            Refresh();
        }

        /// <summary>
        /// 翻转图像
        /// </summary>
        /// <param name="x">左右翻转</param>
        /// <param name="y">上下翻转</param>
        public void Flip(Boolean x, Boolean y)
        {
            // Each true argument toggles its flag, so calling Flip(true, false) twice restores the
            // image.
            FlipX = x ? !FlipX : FlipX;
            FlipY = y ? !FlipY : FlipY;
            ProcessImage();
            Refresh();
        }

        /// <summary>
        /// 设置图像
        /// </summary>
        /// <param name="image"></param>
        public void SetImage(Bitmap image)
        {
            // Keeps existing selections, lines and modes, unlike SetImagePath, although their
            // coordinates now refer to the new bitmap.
            Image = image;
            ProcessImage();
            Refresh();
        }

        /// <summary>
        /// 获取当前显示的图像
        /// </summary>
        /// <returns></returns>
        public Bitmap GetImage()
        {
            // This is the control's own shown bitmap, still read-locked through ImageData and
            // disposed when another image is set.
            return Image;
        }

        /// <summary>
        /// 设置图像及原点坐标
        /// </summary>
        public void SetImage(Bitmap image, Point point, String filePath = null)
        {
            // Turns on the static offset correction for every ImageView, then sets the shared
            // OriginPoint.
            OffsetCorrectionEnabled = true;
            Image = image;
            OriginPoint = point;
            ImageFilePath = filePath;
            ProcessImage();
            Refresh();
        }

        /// <summary>
        /// 设置图像及原点坐标
        /// </summary>
        public void SetImage(Bitmap image, PointF point, String filePath = null)
        {
            // Same as the Point overload, keeping a fractional origin.
            OffsetCorrectionEnabled = true;
            Image = image;
            OriginPoint = point;
            ImageFilePath = filePath;
            ProcessImage();
            Refresh();
        }

        /// <summary>
        /// 根据文件路径加载图像
        /// </summary>
        /// <param name="filePath"></param>
        public void SetImagePath(String filePath)
        {
            // A missing file leaves the current image and state untouched. GDI+ keeps a file open
            // while a Bitmap built from its path is alive, so the file stays locked until another
            // image replaces this one.
            if (!File.Exists(filePath)) return;
            ImageFilePath = filePath;
            Image = new Bitmap(filePath);
            ProcessImage();
            // After the new bitmap is processed, modes are switched off and every annotation and
            // line is cleared, without change events.
            CloseAllFunction();
            ClearAllData();
            Refresh();
        }

        /// <summary>
        /// 以中心放大
        /// </summary>
        public void ZoomIn() => ZoomIn(new Point(boxSize.Width / 2, boxSize.Height / 2));

        /// <summary>
        /// 以中心缩小
        /// </summary>
        public void ZoomOut() => ZoomOut(new Point(boxSize.Width / 2, boxSize.Height / 2));

        /// <summary>
        /// 自适应大小
        /// </summary>
        public void AutoResize()
        {
            // At zoom 1 the image fits the box in both directions, so CalcRect centers it and
            // drops any pan.
            zoom = 1f;
            Refresh();
        }
        #endregion
        /// <summary>
        /// 图像文件路径
        /// </summary>
        public String ImageFilePath;

        /// <summary>
        /// Identifier passed to SelectEvent, random or given to the constructor.
        /// </summary>
        public String FormGuid;

        public Action<String> SelectEvent;
        public Action<PointSelection> CoordPointMoveEvent;
        public Action<PointSelection> AddCoordPointEndEvent;
        public Action<PointEventArgs> CoordPointChangedEvent;
        public Action<SelectionType, object> AddSelectionEndEvent;
        /// <summary>
        /// AddSelectionEvent receives the event-args object before a shape is stored, which
        /// handlers can cancel or edit; AddSelectionEndEvent receives the stored selection
        /// afterwards.
        /// </summary>
        public Action<SelectionType, object> AddSelectionEvent;
        /// <summary>
        /// Usually receives the whole list of the changed type, but AddPointToLine passes the
        /// single polygon being built.
        /// </summary>
        public Action<SelectionType, object> SelectionChangedEvent;

        /// <summary>
        /// When true, adding a point or rectangle first clears that list; brush strokes are not
        /// limited.
        /// </summary>
        public Boolean OneSelectionEnabled { get; set; } = false;
        public SelectionType TemporaryType = SelectionType.None;

        /// <summary>
        /// Invoked from Paint with this control's layout while Hosting; SetSyncFrom on another
        /// control subscribes to it.
        /// </summary>
        public Action<SyncEventArgs> OnSyncing;
        /// <summary>
        /// Receives the absolute cursor position from OnTimedEvent while the left button is held in
        /// point mode.
        /// </summary>
        public Action<PointF> OnPointMove;
        public Action<Dictionary<int, Single>> OnLineXChanged;
        public Action<Dictionary<int, Single>> OnLineYChanged;
        public Action<XYLineEventArgs> OnAddLineX;
        public Action<int, Single> OnAddLineXEnd;
        public Action<XYLineEventArgs> OnAddLineY;
        public Action<int, Single> OnAddLineYEnd;
        /// <summary>
        /// Each control gets its own FormGuid and a crosshair guid, which SetSelectionVisible and
        /// HideOtherSelection compare against.
        /// </summary>
        public ImageView()
        {
            InitializeComponent();
            FormGuid = Guid.NewGuid().ToString("N");
            coordPoint.Guid = Guid.NewGuid().ToString("N");
        }
        /// <summary>
        /// Uses the given identifier for SelectEvent; the crosshair's Guid is not assigned here.
        /// </summary>
        public ImageView(String guid)
        {
            InitializeComponent();
            FormGuid = guid;
        }

        public override void Refresh()
        {
            // All drawing happens in the picture box's Paint handler, so only the picture box is
            // invalidated and repainted at once.
            pictureBox1.Refresh();
        }

        private void ImageView_Load(object sender, EventArgs e)
        {
            // boxSize is taken here so the first CalcRect has a size to fit the image into.
            boxSize = new Size(pictureBox1.Width, pictureBox1.Height);
            pictureBox1.MouseWheel += pictureBox1_MouseWheel;
            // The timer starts with no Elapsed handler. It does nothing until a point press
            // attaches one. Elapsed is raised on the UI thread, where the view's state lives.
            PointTimer = new Timer(500d) { SynchronizingObject = this };
            PointTimer.Start();
        }

        private void OnSyncingEvent(SyncEventArgs ev)
        {
            // Copies the host's layout as is, so both controls show the same region at the same
            // zoom. The shown bitmap is rebuilt only when orientation differs, since a rebuild
            // clones the full image.
            rect = ev.PaintRectangle;
            zoom = ev.Zoom;
            scale = ev.Scale;
            pointOffset = ev.PointOffset;
            boxSize = ev.BoxSize;
            if (FlipX != ev.FlipX || FlipY != ev.FlipY || RotateCode != ev.RotateCode)
            {
                FlipX = ev.FlipX;
                FlipY = ev.FlipY;
                RotateCode = ev.RotateCode;
                ProcessImage();
            }
            Refresh();
        }

        /// <summary>
        /// Elapsed is marshalled to the UI thread through SynchronizingObject, so OnPointMove
        /// handlers run there. Identical positions are reported once. A position at exactly (0,0)
        /// counts as empty and is not reported.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // point is the last mouse position from MouseMove, so this samples the cursor while
            // the button is held.
            var pt = GetAbsPt(point);
            if (pt.IsEmpty || LastPoint == pt) return;
            LastPoint = pt;
            OnPointMove?.Invoke(pt);
        }

        /// <summary>
        /// 显示坐标转换成原图坐标
        /// </summary>
        private PointF GetAbsPt(Single relX, Single relY)
        {
            // First undo the layout: subtract the image's screen origin and multiply by scale.
            // With rect at (50, 0) and scale 2, (150, 100) becomes (200, 200) in shown-image
            // pixels.
            var pt = new PointF((relX - rect.X) * CurrentScale, (relY - rect.Y) * CurrentScale);
            // Then map shown-image pixels back through the rotation. With code 1, a clockwise
            // quarter turn, original (x, y) was shown at (Height - y, x), so shown (dx, dy) goes
            // back to (dy, Height - dx). With code 2 and an 800×600 image, (200, 200) goes back to
            // (600, 400).
            if (RotateCode != 0)
            {
                Single x, y;
                if (RotateCode == 1)
                {
                    x = pt.Y;
                    y = originalImage.Height - pt.X;
                }
                else if (RotateCode == 2)
                {
                    x = originalImage.Width - pt.X;
                    y = originalImage.Height - pt.Y;
                }
                else
                {
                    x = originalImage.Width - pt.Y;
                    y = pt.X;
                }
                pt.X = x;
                pt.Y = y;
            }
            // Flips are undone in original axes; after a quarter turn a horizontal flip of the
            // shown image mirrors the original's Y, which is why the branches swap.
            if (FlipX)
            {
                if (RotateCode == 0 || RotateCode == 2) pt.X = originalImage.Width - pt.X;
                else pt.Y = originalImage.Height - pt.Y;
            }
            if (FlipY)
            {
                if (RotateCode == 0 || RotateCode == 2) pt.Y = originalImage.Height - pt.Y;
                else pt.X = originalImage.Width - pt.X;
            }
            // Clamped to 0..Width-1 and 0..Height-1, so any screen position, even outside the
            // image, yields an image pixel.
            pt.X = pt.X < 0f ? 0f : pt.X;
            pt.Y = pt.Y < 0f ? 0f : pt.Y;
            pt.X = pt.X >= originalImage.Width ? originalImage.Width - 1 : pt.X;
            pt.Y = pt.Y >= originalImage.Height ? originalImage.Height - 1 : pt.Y;
            return pt;
        }

        /// <summary>
        /// 原图坐标转换成显示坐标
        /// </summary>
        private PointF GetRelPt(Single absX, Single absY)
        {
            // Reverse of GetAbsPt without a clamp: mirror in original axes, apply the rotation,
            // then divide by scale and add the image's screen origin. With rect at (50, 0), scale
            // 2 and no rotation, original (200, 200) lands at (150, 100).
            var pt = new PointF(absX, absY);
            if (FlipX)
            {
                if (RotateCode == 0 || RotateCode == 2) pt.X = originalImage.Width - pt.X;
                else pt.Y = originalImage.Height - pt.Y;
            }
            if (FlipY)
            {
                if (RotateCode == 0 || RotateCode == 2) pt.Y = originalImage.Height - pt.Y;
                else pt.X = originalImage.Width - pt.X;
            }
            if (RotateCode != 0)
            {
                Single x, y;
                if (RotateCode == 1)
                {
                    // Forward rotation for code 1: original (x, y) shows at (Height - y, x),
                    // matching the Rotate90FlipNone that ProcessImage applies.
                    x = originalImage.Height - pt.Y;
                    y = pt.X;
                }
                else if (RotateCode == 2)
                {
                    x = originalImage.Width - pt.X;
                    y = originalImage.Height - pt.Y;
                }
                else
                {
                    x = pt.Y;
                    y = originalImage.Width - pt.X;
                }
                pt.X = x;
                pt.Y = y;
            }
            pt.X = pt.X / CurrentScale + rect.X;
            pt.Y = pt.Y / CurrentScale + rect.Y;
            return pt;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (Image == null) return;
            #region MyRegion
            // A left press while the cursor shows a resize arrow grabs the hovered line into
            // pointConfirmXY; any other press releases it, so a later release adds a new line
            // instead of moving one.
            if (e.Button == MouseButtons.Left && (Cursor == Cursors.SizeNS || Cursor == Cursors.SizeWE) && pointSelectXY.Count() > 0)
            {
                if (!pointConfirmXY.ContainsKey(pointSelectXY.First().Key))
                {
                    pointConfirmXY.Clear();
                    pointConfirmXY.Add(pointSelectXY.First().Key, pointSelectXY.First().Value);
                }
            }
            else
            {
                pointConfirmXY.Clear();
            }
            // A right double-click returns to the fitted zoom.
            if (e.Button == MouseButtons.Right && e.Clicks == 2)
            {
                AutoResize();
            }
            // In rectangle mode a press outside the image starts nothing: RectStart stays Empty
            // and moves are ignored.
            if (RectangleEnabled && !Rect.Contains(e.X, e.Y))
            {
            }
            else if (RectangleEnabled)
            {
                RectStart = new PointF(e.X, e.Y);
            }
            else if (PointEnabled && e.Button == MouseButtons.Left)
            {
                // The timer handler is attached for the length of the press and MouseUp detaches
                // it; MouseMoveEnd false makes Paint draw the cursor circle.
                PointTimer.Elapsed += OnTimedEvent;
                MouseMoveEnd = false;
                Refresh();
            }
            else if ((pointXEnabled || pointYEnabled) && e.Button == MouseButtons.Left)
            {
                Refresh();
            }
            else if (LineEnabled && e.Button == MouseButtons.Left)
            {
                // A stroke starts with the pressed point; left-button moves add more and the
                // release ends it.
                LinePointEnd = false;
                if (Rect.Contains(e.X, e.Y))
                {
                    AddLinePoints(new PointF(e.X, e.Y));
                }
            }
            else if (coordEnabled && e.Button == MouseButtons.Left && !Rect.Contains(e.X, e.Y))
            {
                AddCoordPoint(new PointF(e.X, e.Y));
            }
            else if (pointToLineEnabled && e.Button == MouseButtons.Left)
            {
                // Makes sure an entry exists for AddPointToLine to extend.
                if (pointsToLine.Count() == 0)
                {
                    pointsToLine.Add(new BrushSelection());
                }
                // ModifierKeys must equal Keys.Control exactly, so Ctrl together with Shift or Alt
                // adds no vertex.
                if (ModifierKeys == Keys.Control)
                {
                    PointToLineEnd = false;
                    point = new Point(e.X, e.Y);
                    AddPointToLine(new PointF(e.X, e.Y));
                }
            }
            #endregion
        }
        /// <summary>
        /// Finishes the polygon being built when it has at least two vertices: it is reported,
        /// every polygon is drawn gray from then on, and an empty entry is appended for the next
        /// one. With fewer vertices the entry stays open.
        /// </summary>
        public void SetPointToLineEnd()
        {
            PointToLineEnd = true;
            if (pointsToLine.Count() > 0 && pointsToLine.Last().AbsolutePoints.Count() > 1)
            {
                AddSelectionEndEvent?.Invoke(SelectionType.点选区, pointsToLine.Last());
                foreach (var pt in pointsToLine)
                {
                    pt.SelectionColor = Color.Gray;
                }
                Refresh();
                pointsToLine.Add(new BrushSelection());
            }
        }
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (originalImage == null) return;
            #region MyRegion
            if (RectangleEnabled && !CRectangle.IsEmpty)
            {
                // The release point is clamped to the image's on-screen bounds, so a drag past the
                // image ends at its edge. With the image at (0, 50, 400, 300), releasing at (420,
                // 10) gives (400, 50).
                var originalRelRect = GetRelRect(new RectangleF(0, 0, originalImage.Width, originalImage.Height));
                var nowPoint = new PointF(Math.Min(Math.Max(originalRelRect.X, e.X), originalRelRect.Width + originalRelRect.X), Math.Min(Math.Max(originalRelRect.Y, e.Y), originalRelRect.Height + originalRelRect.Y));
                var x = Math.Min(nowPoint.X, RectStart.X);
                var y = Math.Min(nowPoint.Y, RectStart.Y);
                var w = Math.Abs(nowPoint.X - RectStart.X);
                var h = Math.Abs(nowPoint.Y - RectStart.Y);
                // Reset before AddRelRect so the repaint it triggers no longer draws the dragged
                // outline.
                RectStart = PointF.Empty;
                CRectangle = RectangleF.Empty;
                AddRelRect(new RectangleF(x, y, w, h));
            }
            else if (PointEnabled && e.Button == MouseButtons.Left)
            {
                // The point is added only when released over the image; a release elsewhere just
                // repaints to remove the circle.
                PointTimer.Elapsed -= OnTimedEvent;
                MouseMoveEnd = true;
                if (Rect.Contains(e.X, e.Y))
                {
                    AddRelPoint(new PointF(e.X, e.Y));
                }
                else
                {
                    Refresh();
                }
            }
            else if ((freeDragXY || pointXEnabled || pointYEnabled) && e.Button == MouseButtons.Left)
            {
                // In free-drag mode a release does nothing unless a line was grabbed at the press.
                if (freeDragXY && pointConfirmXY.Count() < 1)
                {
                    return;
                }
                // Clearing the hover entry lets DrawXYLines draw the line again at its new place.
                pointSelectXY.Clear();
                if (pointXEnabled || pointYEnabled)
                {
                    if (pointXEnabled)
                    {
                        AddRelPointX(new PointF(e.X, e.Y));
                    }
                    else
                    {
                        AddRelPointY(new PointF(e.X, e.Y));
                    }
                }
                else if (freeDragXY)
                {
                    // RealProvisionalXOrY names the dictionary the grabbed line came from, so it
                    // is moved within that dictionary even when rotation shows it the other way.
                    if (RealProvisionalXOrY == LineDirectionEnum.X)
                    {
                        AddRelPointX(new PointF(e.X, e.Y));
                    }
                    else if (RealProvisionalXOrY == LineDirectionEnum.Y)
                    {
                        AddRelPointY(new PointF(e.X, e.Y));
                    }
                }

            }
            else if (LineEnabled && e.Button == MouseButtons.Left)
            {
                // Setting LinePointEnd before adding makes AddLinePoints commit the stroke with
                // this final point. A click without movement stores the same point twice, which
                // DrawLinePoints shows as a dot.
                LinePointEnd = true;
                if (Rect.Contains(e.X, e.Y))
                {
                    AddLinePoints(new PointF(e.X, e.Y));
                }
            }
            else if (coordEnabled && e.Button == MouseButtons.Left)
            {
                // Only the release reports the final crosshair through CoordPointChangedEvent and
                // AddCoordPointEndEvent; moves raise CoordPointMoveEvent.
                AddCoordPoint(new PointF(e.X, e.Y), true);
            } 
            #endregion
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (originalImage == null || Image == null) return;
            if (CoordEnabled)
            {
                Cursor = Cursors.Cross;
            }
            if (DragEnabled) Cursor = Cursors.Hand;
            HandlePointXYSelection(e);
            HandleMouseButton(e);
            // point is updated last so HandleMouseButton can measure the pan delta from the
            // previous move's position.
            point = new Point(e.X, e.Y);
        }
        /// <summary>
        /// 鼠标悬停时选中水平线或垂直线
        /// </summary>
        /// <param name="e"></param>
        private void HandlePointXYSelection(MouseEventArgs e)
        {
            // Runs only in line modes and only while no button is held, so a grabbed line keeps
            // its cursor for the whole drag.
            if (!((pointXEnabled || pointYEnabled || freeDragXY) && pointXs != null && pointYs != null) || XYLinePens == null) return;
            var isSelectCursors = e.Button == MouseButtons.None;
            if (isSelectCursors)
            {
                bool hasChangeCursor = false;
                //不能随意修改PointX、PointY、FreedragXY设置函数的排列顺序，
                //里边的参数逻辑判断很多都没经过Function传输不方便修改
                //尤其是开启自由标注模式
                var num = freeDragXY ? 2 : 1;
                for (int i = 0; i < num; i++)
                {
                    var isX = false; //false为垂直线，True为水平线
                    if (num == 2) //开启自动模式
                    {
                        isX = i == 0; //如果为0则为True，默认先判断是否为水平线
                    }
                    else
                    {
                        isX = pointXEnabled;
                    }
                    //如果图片左右翻转或者上下翻转则相互切换
                    var isXAxisNew = UpdateXAxis(isX);
                    //根据当前类型把所有的线存储在变量pt中，高效遍历，判断是否选中水平线或垂直线
                    var specifiedPoint = (isX ? pointXs : pointYs).Select(pt =>
                    {
                        // Each line becomes a segment across the whole picture box at its
                        // on-screen position; UpdateXAxis decides whether that segment runs
                        // horizontally or vertically on screen.
                        var relative = GetRelPt(pt.Value);
                        var p1 = isXAxisNew == isX ? new PointF(isX ? 0f : relative.X, isX ? relative.Y : 0f) : new PointF(isXAxisNew ? 0f : relative.X, isXAxisNew ? relative.Y : 0f);
                        var p2 = isXAxisNew == isX ? new PointF(isX ? pictureBox1.Width : relative.X, isX ? relative.Y : pictureBox1.Height) : new PointF(isXAxisNew ? pictureBox1.Width : relative.X, isXAxisNew ? relative.Y : pictureBox1.Height);
                        // The first line within PointXYThreshold of the cursor, in dictionary
                        // order, is taken.
                        var distance = DistanceToLine(p1, p2, new PointF(e.X, e.Y));
                        return new { Point = pt, Distance = distance };
                    }).FirstOrDefault(item => item.Distance <= PointXYThreshold);
                    if (specifiedPoint != null) //如果线段距离小于1则可以拖拽此线
                    {
                        pointSelectXY.Clear();
                        pointSelectXY.Add(specifiedPoint.Point.Key, specifiedPoint.Point.Value);
                        Cursor = isXAxisNew ? Cursors.SizeNS : Cursors.SizeWE; //提供方向符给用户，告知可以拖拽此线
                        if (freeDragXY)
                        {
                            ProvisionalXOrY = isXAxisNew ? LineDirectionEnum.X : LineDirectionEnum.Y;
                            RealProvisionalXOrY = isX ? LineDirectionEnum.X : LineDirectionEnum.Y;
                        }
                        hasChangeCursor = true; //完成以上判定证明已经获取到线可移动了
                    }
                }
                if (!hasChangeCursor) //如果没找到线则清除相关操作内容
                {
                    pointConfirmXY.Clear();
                    pointSelectXY.Clear();
                    Cursor = Cursors.Default;
                    ProvisionalXOrY = LineDirectionEnum.None;
                    RealProvisionalXOrY = LineDirectionEnum.None;
                }
            }
        }

        /// <summary>
        /// 点到线段的最短距离
        /// </summary>
        Single DistanceToLine(PointF p1, PointF p2, PointF point)
        {
            // t is the cursor's projection onto the segment as a fraction of its length, clamped
            // to the ends. For p1 (0, 100), p2 (400, 100) and cursor (50, 101), t is 50·400/160000
            // = 0.125, the nearest point is (50, 100), and the distance 1 is within the threshold.
            var dx = p2.X - p1.X;
            var dy = p2.Y - p1.Y;
            var t = ((point.X - p1.X) * dx + (point.Y - p1.Y) * dy) / (dx * dx + dy * dy);
            PointF nearest;
            if (t >= 0f && t <= 1f)
            {
                nearest = new PointF(p1.X + t * dx, p1.Y + t * dy);
            }
            else
            {
                Single end = t < 0f ? 0 : 1;
                nearest = new PointF(p1.X + end * dx, p1.Y + end * dy);
            }
            return VectorLength(point, nearest);
        }

        private Single VectorLength(PointF p1, PointF p2)
        {
            var dx = p2.X - p1.X;
            var dy = p2.Y - p1.Y;
            return (Single)Math.Sqrt(dx * dx + dy * dy);
        }

        private void HandleMouseButton(MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Dragging a grabbed line only records its absolute position; DrawPointXYs
                    // draws it there and MouseUp stores it.
                    if ((PointXEnabled || PointYEnabled || FreeDragXY) && (Cursor == Cursors.SizeWE || Cursor == Cursors.SizeNS))
                    {
                        pointXY = GetAbsPt(new PointF(e.X, e.Y));
                        Refresh();
                    }
                    else if (DragEnabled)
                    {
                        // Pan delta since the previous move; CalcRect applies it during this
                        // repaint.
                        pointOffset = new Size(e.X - point.X, e.Y - point.Y);
                        Refresh();
                    }
                    else if (RectangleEnabled && !RectStart.IsEmpty)
                    {
                        var x = Math.Min(e.X, RectStart.X);
                        var y = Math.Min(e.Y, RectStart.Y);
                        var width = Math.Abs(e.X - RectStart.X);
                        var height = Math.Abs(e.Y - RectStart.Y);
                        CRectangle = new RectangleF(x, y, width, height);
                        Refresh();
                    }
                    else if (PointEnabled)
                    {
                        // Repaint so the cursor circle follows the mouse.
                        MouseMoveEnd = false;
                        Refresh();
                    }
                    else if (LineEnabled)
                    {
                        // Leaving the image ends the stroke through AddLinePointsEnd; coming back
                        // inside starts a new one.
                        LinePointEnd = false;
                        if (Rect.Contains(e.X, e.Y))
                        {
                            AddLinePoints(new PointF(e.X, e.Y));
                        }
                        else
                        {
                            AddLinePointsEnd();
                        }
                    }
                    else if (coordEnabled)
                    {
                        AddCoordPoint(new PointF(e.X, e.Y));
                    }
                    break;
                // The right button pans in every mode.
                case MouseButtons.Right:
                    pointOffset = new Size(e.X - point.X, e.Y - point.Y);
                    Refresh();
                    break;
            }
        }

        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (Image == null) return;
            var cp = new Point(e.X, e.Y);
            // Zooms around the cursor: a positive delta is one step in, anything else one step
            // out.
            if (e.Delta > 0) ZoomIn(cp);
            else ZoomOut(cp);
        }
        /// <summary>
        /// 鼠标移动进控件时处理函数
        /// </summary>
        /// <param name="e"></param>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (Image == null) return;
            if (CoordEnabled)
            {
                Cursor = Cursors.Cross;
            }
            if (DragEnabled) Cursor = Cursors.Hand;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (Image == null) return;
            Cursor = Cursors.Default;
        }

        private void pictureBox1_SizeChanged(object sender, EventArgs e)
        {
            // Keeps boxSize current so the next paint refits the image to the new size.
            boxSize = new Size(pictureBox1.Width, pictureBox1.Height);
            if (Image != null)
            {
                Refresh();
            }
        }

        // 根据亮度值生成图像绘制属性
        private ImageAttributes GetAttributesByDegree(Int32 degree)
        {
            // The fifth row adds a constant to red, green and blue: degree 51 adds 0.2,
            // brightening each channel by 51 of 255, and negative degrees darken.
            var colorMatrix = new ColorMatrix( new float[][]
            {
            new float[] { 1, 0, 0, 0, 0 },
            new float[] { 0, 1, 0, 0, 0 },
            new float[] { 0, 0, 1, 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new float[] { degree/255f, degree / 255f, degree / 255f, 0, 1 }
            });
            var attribute = new ImageAttributes();
            attribute.SetColorMatrix(colorMatrix);
            return attribute;
        }

        /// <summary>
        /// 旋转翻转后重新生成显示图像
        /// </summary>
        private void ProcessImage()
        {
            if (Image == null) return;
            // The old lock is released before the bitmap it belongs to is disposed below.
            if (ImageData != null) Image.UnlockBits(ImageData);
            if (originalImage != null)
            {
                procImage?.Dispose();
                // Always starts from a clone of the original, so rotations and flips never
                // accumulate; RotateCode and the two flags fully describe the result.
                var bitmap = (Bitmap)originalImage.Clone();
                if (RotateCode != 0)
                {
                    if (RotateCode == 2) bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    else if (RotateCode == 3) bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    else bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                if (FlipX) bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
                // Rotate180FlipX is the same transform as a vertical flip.
                if (FlipY) bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
                procImage = bitmap;
                GC.Collect();
            }
            // Re-lock the new shown bitmap so Paint can read its pixels.
            ImageData = Helpers.LockBits(Image, ImageLockMode.ReadOnly);
        }

        private void ZoomIn(Point pt)
        {
            if (Image == null) return;
            zoom *= 1.1f;
            // The cap lets one image pixel grow to about 500 screen pixels along the larger ratio;
            // an 800-pixel-wide image in a 400-pixel box stops at zoom 1000.
            var maxZoom = Math.Max(500f * Image.Width / boxSize.Width, 500f * Image.Height / boxSize.Height);
            zoom = Math.Min(zoom, maxZoom);
            zoom = (Single)Math.Round(zoom, 3);
            // The zoom anchor is stored in point for CalcRect, which keeps the image pixel under
            // it in place.
            point = pt;
            Refresh();
        }

        private void ZoomOut(Point pt)
        {
            if (Image == null) return;
            zoom *= 1f / 1.1f;
            // Zoom never drops below 1, where the image just fits.
            zoom = Math.Max(zoom, 1f);
            zoom = (Single)Math.Round(zoom, 3);
            point = pt;
            Refresh();
        }

        /// <summary>
        /// 计算图像显示区域
        /// </summary>
        private void CalcRect()
        {
            Single imageWidth = Image.Width;
            Single imageHeight = Image.Height;
            var x = rect.X;
            var y = rect.Y;
            Int32 width, height;
            var boxRatio = (Single)boxSize.Width / boxSize.Height;
            var imageRatio = imageWidth / imageHeight;
            // Fit the image to the box's limiting side, then multiply by zoom. An 800×600 image in
            // a 400×400 box at zoom 1 is limited by width: 400×300 with scale 2.
            if (boxRatio > imageRatio)
            {
                width = (Int32)(boxSize.Height * imageRatio * zoom);
                height = (Int32)(boxSize.Height * zoom);
                scale = imageHeight / height;
            }
            else
            {
                width = (Int32)(boxSize.Width * zoom);
                height = (Int32)(boxSize.Width / imageRatio * zoom);
                scale = imageWidth / width;
            }
            // When wider than the box, scale the anchor's distance from the left edge by the size
            // change, add the pan, and clamp so no gap shows at either side. Zooming that image to
            // 2 around x = 200 gives -(200·800/400 - 200) = -200, kept between -400 and 0.
            if (width > boxSize.Width)
            {
                if (rect.Width > 0)
                {
                    x = -(Int32)((Int64)(point.X - x) * width / rect.Width - point.X);
                }
                x += pointOffset.Width;
                x = Math.Min(x, 0);
                x = Math.Max(x, boxSize.Width - width);
            }
            else
            {
                // An image no wider than the box is centered and cannot be panned this way; at
                // zoom 1 the example above sits at x = 0.
                x = (Int32)((boxSize.Width - width) / 2f);
            }
            if (height > boxSize.Height)
            {
                if (rect.Height > 0)
                {
                    y = -(Int32)((Int64)(point.Y - y) * height / rect.Height - point.Y);
                }
                y += pointOffset.Height;
                y = Math.Min(y, 0);
                y = Math.Max(y, boxSize.Height - height);
            }
            else
            {
                // Centered vertically: in the example, (400 - 300) / 2 gives y = 50.
                y = (Int32)((boxSize.Height - height) / 2f);
            }
            // The pan delta is consumed here so it is applied only once.
            pointOffset = new Size(0, 0);
            rect = new Rectangle(x, y, width, height);
        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            DrawBackgroundColor(e.Graphics);
            if (Image == null) return; 

            try
            {
                // Only the hosting control computes layout; followers use the values
                // OnSyncingEvent copied.
                if (Hosting)
                {
                    CalcRect();
                    var syncArgs = new SyncEventArgs()
                    {
                        Zoom = Zoom,
                        Scale = CurrentScale,
                        PointOffset = pointOffset,
                        BoxSize = boxSize,
                        PaintRectangle = rect,
                        RotateCode = RotateCode,
                        FlipX = FlipX,
                        FlipY = FlipY
                    };
                    OnSyncing?.Invoke(syncArgs);
                }

                // p is the part of the image inside the box, in picture-box coordinates; it is
                // empty when the image lies wholly outside.
                var yStart = Math.Max(rect.Y, 0);
                var xStart = Math.Max(rect.X, 0);
                var yEnd = Math.Min(rect.Bottom, boxSize.Height);
                var xEnd = Math.Min(rect.Right, boxSize.Width);

                var p = new Rectangle(xStart, yStart, xEnd - xStart, yEnd - yStart);

                if (p.Width == 0 || p.Height == 0 || ImageData == null) return;
                // Crop receives the image's negative offset, the visible size and the scale;
                // DrawImage then copies a p-sized region from its top-left into p.
                var crop = ImageData.Crop(new Point(Math.Min(rect.X, 0), Math.Min(rect.Y, 0)), p.Size, CurrentScale);

                var state = e.Graphics.Save();
                var attributes = GetAttributesByDegree(DegreeValue);
                e.Graphics.SmoothingMode = SMode;
                e.Graphics.InterpolationMode = IMode;
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.DrawImage(crop, p, 0, 0, p.Width, p.Height, GraphicsUnit.Pixel, attributes);
                // Layers are drawn over the image in this order, so later ones such as lines, the
                // crosshair and polygons cover rectangles and points.
                DrawGrid(e.Graphics);
                DrawRects(e.Graphics);
                DrawCircle(e.Graphics);
                DrawPoints(e.Graphics);
                DrawLinePoints(e.Graphics);
                DrawPointXYs(e.Graphics);
                DrawCrossLine(e.Graphics);
                DrawPointsToLine(e.Graphics);
                e.Graphics.Restore(state);
                crop.Dispose();
                attributes.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// 画坐标点十字线
        /// </summary>
        /// <param name="g"></param>
        private void DrawCrossLine(Graphics g)
        {
            // Draws a full-width and a full-height line through the crosshair's on-screen
            // position.
            if (coordPoint.AbsolutePointF.IsEmpty || !coordPoint.Visible) return;
            var relative = GetRelPt(coordPoint.AbsolutePointF);
            for (int i = 0; i < 2; i++)
            {
                var start = i == 0 ? new PointF(0f, relative.Y) : new PointF(relative.X, 0f);
                var end = i == 0 ? new PointF(pictureBox1.Width, relative.Y) : new PointF(relative.X, pictureBox1.Height);
                using (var crossPen = new Pen(coordPoint.SelectionColor, 2f)) g.DrawLine(crossPen, start, end);
            }
        }
        /// <summary>
        /// 画棋盘格背景
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackgroundColor(Graphics g)
        {
            // A 10-pixel checkerboard that shows wherever the image does not cover the box.
            var width = pictureBox1.ClientSize.Width;
            var height = pictureBox1.ClientSize.Height;
            var cellSize = 10;
            using (var grayBrush = new SolidBrush(Color.LightGray))
            using (var whiteBrush = new SolidBrush(Color.White))
            {
                for (int x = 0; x < width; x += cellSize)
                {
                    for (int y = 0; y < height; y += cellSize)
                    {
                        if ((x / cellSize + y / cellSize) % 2 == 0)
                        {
                            g.FillRectangle(grayBrush, x, y, cellSize, cellSize);
                        }
                        else
                        {
                            g.FillRectangle(whiteBrush, x, y, cellSize, cellSize);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 画水平线和垂直线
        /// </summary>
        /// <param name="g"></param>
        private void DrawPointXYs(Graphics g)
        {
            DrawXYLines(g, pointXs, true);
            DrawXYLines(g, pointYs, false);
            // pointXY is set only by a drag move and cleared below after one draw, so the
            // provisional line appears on repaints that follow a move.
            if (pointXY.IsEmpty) return;
            if (PointXEnabled || PointYEnabled)
            {
                // In line modes the orientation comes from the mode and the rotation; in free-drag
                // mode from the hovered line's on-screen orientation.
                DrawProvisionalLine(g, UpdateXAxis(PointXEnabled));
            }
            else if (freeDragXY && ProvisionalXOrY == LineDirectionEnum.X)
            {
                DrawProvisionalLine(g, true);
            }
            else if (freeDragXY && ProvisionalXOrY == LineDirectionEnum.Y)
            {
                DrawProvisionalLine(g, false);
            }
            pointXY = PointF.Empty;
        }

        private void DrawXYLines(Graphics g, Dictionary<int, PointF> points, Boolean isXAxis)
        {
            foreach (var item in points)
            {
                var value = item.Value;
                if (pointSelectXY.Count() > 0 && pointSelectXY.First().Value == value) continue;
                // UpdateXAxis swaps orientation after an odd quarter turn, since a horizontal line
                // of the original then appears vertical.
                var isX = UpdateXAxis(isXAxis);
                var relative = GetRelPt(value);
                var start = isX ? new PointF(0f, relative.Y) : new PointF(relative.X, 0f);
                var end = isX ? new PointF(pictureBox1.Width, relative.Y) : new PointF(relative.X, pictureBox1.Height);
                g.DrawLine(GetPenForPoint(item.Key), start, end);
            }
        }

        /// <summary>
        /// 旋转90度或270度时水平垂直互换
        /// </summary>
        private Boolean UpdateXAxis(Boolean isXAxis)
        {
            if (RotateCode == 1 || RotateCode == 3)
            {
                isXAxis = !isXAxis;
            }
            return isXAxis;
        }

        /// <summary>
        /// Lines added without their own pen use the shared pen, whose Color DrawLinePoints
        /// changes while painting.
        /// </summary>
        private Pen GetPenForPoint(Int32 index)
        {
            var result = pen;
            if (XYLinePens.TryGetValue(index, out var linePen))
            {
                result = linePen;
            }
            return result;
        }

        /// <summary>
        /// 画拖动中的临时线
        /// </summary>
        private void DrawProvisionalLine(Graphics g, Boolean isXAxis)
        {
            var relative = GetRelPt(pointXY);
            var start = isXAxis ? new PointF(0f, relative.Y) : new PointF(relative.X, 0f);
            var end = isXAxis ? new PointF(pictureBox1.Width, relative.Y) : new PointF(relative.X, pictureBox1.Height);
            // Takes the grabbed line's pen from pointConfirmXY.
            var linePen = GetPenForPoint(pointConfirmXY.First().Key);
            g.DrawLine(linePen, start, end);
        }

        /// <summary>
        /// 画点
        /// </summary>
        private void DrawPoints(Graphics g)
        {
            foreach (var pointSelection in points)
            {
                if (!pointSelection.Visible) continue;
                // Each point is a 7-pixel disc centered on its on-screen position, the same size
                // at any zoom.
                var pt = GetRelPt(pointSelection.AbsolutePointF);
                PointBrush.Color = pointSelection.SelectionColor;
                g.FillEllipse(PointBrush, new RectangleF(pt.X - 3.5f, pt.Y - 3.5f, 7f, 7f));
                if (pointSelection.IsSelected)
                {
                    g.DrawEllipse(HighLightPen, new RectangleF(pt.X - 3.5f, pt.Y - 3.5f, 8f, 8f));
                }
            }
        }

        /// <summary>
        /// 打点时在鼠标位置画圆
        /// </summary>
        private void DrawCircle(Graphics g)
        {
            if (!MouseMoveEnd && PointEnabled && CircleWidth > 0f)
            {
                // Reads the live cursor position rather than the last mouse event.
                var mouse = pictureBox1.PointToClient(Cursor.Position);
                g.DrawEllipse(Pens.Red, mouse.X - 3.5f - CircleWidth / 2f, mouse.Y - 3.5f - CircleWidth / 2f, CircleWidth, CircleWidth);
            }
        }

        /// <summary>
        /// 画矩形
        /// </summary>
        private void DrawRects(Graphics g)
        {
            foreach (var rectangle in rectangles)
            {
                if (!rectangle.Visible) continue;
                // The fill's transparency comes from each selection's own color.
                RectBrush.Color = rectangle.SelectionColor;
                var relRect = GetRelRect(rectangle.AbsoluteRectangleF);
                g.FillRectangle(RectBrush, relRect);
                if (rectangle.IsSelected)
                {
                    g.DrawRectangle(HighLightPen, relRect.X, relRect.Y, relRect.Width, relRect.Height);
                }
            }
            // The rectangle being dragged is outlined in picture-box coordinates.
            if (!CRectangle.IsEmpty)
            {
                g.DrawRectangle(pen, CRectangle.ToInt());
            }
        }

        /// <summary>
        /// 画画笔线条
        /// </summary>
        private void DrawLinePoints(Graphics g)
        {
            foreach (var line in linePoints)
            {
                // Empty or hidden strokes are skipped.
                if (line.AbsolutePointFs.Count() < 1 || !line.Visible) continue;
                pen.Color = line.SelectionColor;
                // A click without movement stores its point twice; it is drawn as a small dot
                // instead of a zero-length line.
                if (line.AbsolutePointFs.Count() == 2 && line.AbsolutePointFs[0] == line.AbsolutePointFs[1])
                {
                    var pt = GetRelPt(line.AbsolutePointFs[0]);
                    g.FillEllipse(PointBrush, new RectangleF(pt.X - 3.5f, pt.Y - 3.5f, 4f, 4f));
                    if (line.IsSelected)
                    {
                        g.DrawEllipse(HighLightPen, new RectangleF(pt.X - 3.5f, pt.Y - 3.5f, 5f, 5f));
                    }
                }
                else
                {
                    var relPoints = new List<PointF>();
                    foreach (var item in line.AbsolutePointFs)
                    {
                        relPoints.Add(GetRelPt(item));
                    }
                    g.DrawLines(pen, relPoints.ToArray());
                    if (line.IsSelected)
                    {
                        // A selected stroke gets a box 2 pixels outside its on-screen bounding
                        // box.
                        var left = relPoints.Min(p => p.X) - 2f;
                        var top = relPoints.Min(p => p.Y) - 2f;
                        var right = relPoints.Max(p => p.X) + 2f;
                        var bottom = relPoints.Max(p => p.Y) + 2f;
                        g.DrawRectangle(HighLightPen, left, top, right - left, bottom - top);
                    }
                }
            }
            // The stroke in progress is drawn from newLinePoint once it has two points.
            if (LineEnabled && !LinePointEnd && newLinePoint.AbsolutePointFs.Count() > 1)
            {
                var relPoints = new List<PointF>();
                foreach (var item in newLinePoint.AbsolutePointFs)
                {
                    relPoints.Add(GetRelPt(item));
                }
                pen.Color = newLinePoint.SelectionColor;
                g.DrawLines(pen, relPoints.ToArray());
            }
        }

        /// <summary>
        /// 放大到一定倍数时画像素网格
        /// </summary>
        private void DrawGrid(Graphics g)
        {
            // cell is screen pixels per image pixel, and the grid appears only from 50 upward.
            // With rect.X = -120 and cell 50 the first line is at 30, which is rect.X + 3·50, an
            // image pixel boundary.
            var cell = Math.Min((Single)rect.Width / Image.Width, (Single)rect.Height / Image.Height);
            if (cell < 50f) return;
            var offsetX = Math.Abs(rect.X);
            var offsetY = Math.Abs(rect.Y);
            for (var x = cell - offsetX % cell; x < boxSize.Width; x += cell)
            {
                g.DrawLine(pen, x, 0f, x, boxSize.Height);
            }
            for (var y = cell - offsetY % cell; y < boxSize.Height; y += cell)
            {
                g.DrawLine(pen, 0f, y, boxSize.Width, y);
            }
        }

        /// <summary>
        /// 添加点选区的点
        /// </summary>
        private void AddPointToLine(PointF relPt)
        {
            var pt = GetAbsPt(relPt);
            var selection = pointsToLine.Last();
            // The open polygon gets its guid, type and red color with its first vertex.
            if (String.IsNullOrEmpty(selection.Guid))
            {
                selection.Guid = Guid.NewGuid().ToString("N");
                selection.Type = SelectionType.点选区;
                selection.SelectionColor = Color.Red;
            }
            // Assigned through the setter, so the derived vertex lists that SetPointToLineEnd
            // tests are filled too.
            selection.AbsolutePointFs = new List<PointF>(selection.AbsolutePointFs) { pt };
            // SelectionChangedEvent receives the single polygon here, not the whole list.
            SelectionChangedEvent?.Invoke(SelectionType.点选区, selection);
            Refresh();
        }

        /// <summary>
        /// 设置坐标点
        /// </summary>
        private void AddCoordPoint(PointF relPt, Boolean isEnd = false)
        {
            // GetAbsPt already clamps into the image, so the position computed here is an image
            // pixel.
            var pt = GetAbsPt(relPt);
            if (pt.X < 0f || pt.Y < 0f || pt.X > originalImage.Width || pt.Y > originalImage.Height) return;
            coordPoint.AbsolutePointF = pt;
            coordPoint.SelectionColor = Color.Red;
            if (isEnd)
            {
                var e = new PointEventArgs()
                {
                    AbsolutePoint = pt,
                    RelativePoint = relPt,
                    SelectionColor = Color.Red
                };
                // Handlers may change AbsolutePoint and SelectionColor in e; those values are what
                // the crosshair keeps.
                CoordPointChangedEvent?.Invoke(e);
                coordPoint.AbsolutePointF = e.AbsolutePoint;
                coordPoint.SelectionColor = e.SelectionColor;
                AddCoordPointEndEvent?.Invoke(coordPoint);
            }
            else
            {
                CoordPointMoveEvent?.Invoke(coordPoint);
            }
            Refresh();
        }

        /// <summary>
        /// 结束当前画笔线条
        /// </summary>
        private void AddLinePointsEnd()
        {
            // Commits the stroke in progress when the cursor leaves the image. AddSelectionEvent
            // is not raised, so the stroke keeps the red color it was created with and cannot be
            // cancelled by a handler.
            if (LinePointEnd || newLinePoint.AbsolutePointFs.Count() < 1) return;
            newLinePoint.Guid = Guid.NewGuid().ToString("N");
            newLinePoint.Type = SelectionType.画笔;
            linePoints.Add(newLinePoint);
            SelectionChangedEvent?.Invoke(SelectionType.画笔, linePoints);
            AddSelectionEndEvent?.Invoke(SelectionType.画笔, linePoints[linePoints.Count - 1]);
            newLinePoint = new BrushSelection { SelectionColor = Color.Red, Type = SelectionType.画笔 };
            LinePointEnd = true;
            Refresh();
        }

        /// <summary>
        /// 添加画笔线条的点
        /// </summary>
        private void AddLinePoints(PointF relPt)
        {
            // Adds the point to the stroke in progress; only when LinePointEnd is already set,
            // which MouseUp does before calling, is the stroke offered to AddSelectionEvent and
            // committed.
            var pt = GetAbsPt(relPt);
            newLinePoint.AbsolutePointFs.Add(pt);
            var e = new LineEventArgs()
            {
                AbsolutePoints = newLinePoint.AbsolutePointFs,
                SelectionColor = SelectionOnlyColor != Color.Empty ? SelectionOnlyColor : Color.Red
            };
            if (LinePointEnd)
            {
                AddSelectionEvent?.Invoke(SelectionType.画笔, e);
                if (!e.Cancel)
                {
                    newLinePoint.Guid = Guid.NewGuid().ToString("N");
                    // A handler may replace the point list and color in e; the stored stroke takes
                    // both.
                    newLinePoint.AbsolutePointFs = e.AbsolutePoints;
                    newLinePoint.SelectionColor = e.SelectionColor;
                    newLinePoint.Type = SelectionType.画笔;
                    linePoints.Add(newLinePoint);
                    SelectionChangedEvent?.Invoke(SelectionType.画笔, linePoints);
                }
                // A fresh stroke object is started even after a cancel, so a cancelled stroke is
                // discarded.
                newLinePoint = new BrushSelection { SelectionColor = Color.Red, Type = SelectionType.画笔 };
            }
            Refresh();
            if (LinePointEnd && !e.Cancel && linePoints.Count > 0)
            {
                AddSelectionEndEvent?.Invoke(SelectionType.画笔, linePoints[linePoints.Count - 1]);
            }
        }
        /// <summary>
        /// 画点选区
        /// </summary>
        /// <param name="g"></param>
        private void DrawPointsToLine(Graphics g)
        {
            // Polygons with fewer than two vertices, including the empty entry kept for the next
            // polygon, are not drawn; the fill uses each polygon's own color.
            foreach (var polygon in pointsToLine)
            {
                RectBrush.Color = polygon.SelectionColor;
                List<PointF> relPoints = new List<PointF>();
                if (polygon.AbsolutePointFs.Count() > 1)
                {
                    foreach (var item in polygon.AbsolutePointFs)
                    {
                        relPoints.Add(GetRelPt(item));
                    }
                    g.FillPolygon(RectBrush, relPoints.ToArray());
                    if (polygon.IsSelected)
                    {
                        g.DrawLines(HighLightPen, relPoints.ToArray());
                        // Closes the highlight outline back to the first vertex.
                        g.DrawLine(HighLightPen, relPoints.First(), relPoints.Last());
                    }
                }
            }
        }
        /// <summary>
        /// 点击图像时触发选择事件
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Any click, in any mode, raises SelectEvent with this control's FormGuid.
            SelectEvent?.Invoke(FormGuid);
        }
    }
}
