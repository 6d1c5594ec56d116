/*
 * A WinForms user control that puts a vertical strip of picture-box tool buttons beside an
 * embedded ImageView and forwards almost all of its work to that view. The constructor builds the
 * controls, sets the initial button colors and rebroadcasts the view's events through this
 * control's public Action fields. Button clicks switch a mode flag on the view, and
 * RefreshToolButtons then repaints the strip from those flags. The public wrapper methods pass
 * straight through to the view. SetToolSizeType, SetToolMinWidth, SetToolMaxWidth and the
 * SizeChanged handler share the first column style of tableLayoutPanel1 and keep the strip's pixel
 * width between a minimum and a maximum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ImgView
{
    public class ImageViewWithTools : UserControl
    {
        /// <summary>
        /// The order matters here: imageView only exists after InitializeComponent, so the
        /// subscriptions below would fail if they came first.
        /// </summary>
        public ImageViewWithTools()
        {
            InitializeComponent();
            // The initial color pass highlights whichever mode flag imageView reports as on; if
            // every flag is off, every mode button gets ButtonBackColor.
            RefreshToolButtons(ToolButton.None);

            #region 绑定事件
            // Each handler reads the public field when the event fires and uses null-conditional
            // invocation, so a caller may assign or replace a field at any time, and a field left
            // null just drops the event.
            this.imageView.AddSelectionEvent += (type, value) =>
            {
                AddSelectionEvent?.Invoke(type, value);
            };

            this.imageView.SelectionChangedEvent += (type, value) =>
            {
                SelectionChangedEvent?.Invoke(type, value);
            };

            this.imageView.AddSelectionEndEvent += (type, value) =>
            {
                AddSelectionEndEvent?.Invoke(type, value);
            };

            this.imageView.OnAddLineXEnd += (index, value) => {
                OnAddLineXEnd?.Invoke(index, value);
            };

            this.imageView.OnAddLineYEnd += (index, value) => {
                OnAddLineYEnd?.Invoke(index, value);
            };

            // Only the point's AbsolutePointF is passed on, so subscribers never see the rest of
            // the object that imageView raised.
            this.imageView.AddCoordPointEndEvent += (point) =>
            {
                AddCoordPointEndEvent?.Invoke(point.AbsolutePointF);
            };

            // These five use named methods rather than lambdas, but they do the same thing:
            // forward the argument unchanged to the public field of the same name.
            this.imageView.OnPointMove += PointMove;
            this.imageView.OnLineXChanged += LineXChanged;
            this.imageView.OnLineYChanged += LineYChanged;
            this.imageView.OnAddLineX += AddLineX;
            this.imageView.OnAddLineY += AddLineY;

            #endregion
        }

        private void AddLineX(XYLineEventArgs e)
        {
            OnAddLineX?.Invoke(e);
        }

        private void AddLineY(XYLineEventArgs e)
        {
            OnAddLineY?.Invoke(e);
        }

        /// <summary>
        /// The dictionary from imageView is passed on as is, keyed by line index with the line's
        /// coordinate as value.
        /// </summary>
        private void LineXChanged(Dictionary<int, float> xLines)
        {
            OnLineXChanged?.Invoke(xLines);
        }

        private void LineYChanged(Dictionary<int, float> yLines)
        {
            OnLineYChanged?.Invoke(yLines);
        }

        private void PointMove(PointF point)
        {
            OnPointMove?.Invoke(point);
        }

        #region 公共函数

        /// <summary>
        /// 矩形集合
        /// </summary>
        public List<RectangularSelection> Rectangles { get => imageView.Rectangles; }

        /// <summary>
        /// 点集合
        /// </summary>
        public List<PointSelection> Points { get => imageView.Points; }

        /// <summary>
        /// 画笔集合
        /// </summary>
        public List<BrushSelection> LinePoints { get => imageView.LinePoints; }

        /// <summary>
        /// X坐标线集合
        /// </summary>
        public Dictionary<int, float> PointXLines { get => imageView.GetPointXLines(); }

        /// <summary>
        /// Y坐标线集合
        /// </summary>
        public Dictionary<int, float> PointYLines { get => imageView.GetPointYLines(); }

        /// <summary>
        /// 当前缩放比例
        /// </summary>
        public float CurrentScale { get => imageView.CurrentScale; }

        /// <summary>
        /// 当前工具栏宽度的设置类型
        /// </summary>
        public ToolSizeType TSizeType
        {
            // Any size type other than Absolute reports Percent, and that includes the AutoSize
            // that ToolSizeChanged can set. The width clamping therefore stays active after the
            // column has fallen back to AutoSize.
            get
            {
                return (tableLayoutPanel1.ColumnStyles[0].SizeType == SizeType.Absolute) ? ToolSizeType.Absolute : ToolSizeType.Percent;
            }
        }

        /// <summary>
        /// 设置按钮的提示
        /// </summary>
        /// <param name="tooltip">按钮枚举和按钮提示</param>
        public void SetButtonToolTips(Dictionary<ToolButton, string> tooltip)
        {
            // Each entry goes through SetButtonToolTip, so an entry for a button with no case
            // there changes nothing and the other entries still apply.
            foreach (var kvp in tooltip)
            {
                SetButtonToolTip(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// 设置按钮的提示
        /// </summary>
        /// <param name="button">按钮枚举</param>
        /// <param name="tip">按钮提示</param>
        public void SetButtonToolTip(ToolButton button, string tip)
        {
            // Buttons with no case here, such as None, are ignored without error.
            switch (button)
            {
                case ToolButton.Move:
                    toolTip1.SetToolTip(picHand, tip);
                    break;
                case ToolButton.ZoomIn:
                    toolTip1.SetToolTip(picZoomIn, tip);
                    break;
                case ToolButton.ZoomOut:
                    toolTip1.SetToolTip(pictZoomOut, tip);
                    break;
                case ToolButton.AutoResize:
                    toolTip1.SetToolTip(picAutoSize, tip);
                    break;
                case ToolButton.Rectangle:
                    toolTip1.SetToolTip(picRect, tip);
                    break;
                case ToolButton.Point:
                    toolTip1.SetToolTip(picPoint, tip);
                    break;
                case ToolButton.Rotate:
                    toolTip1.SetToolTip(picRotate, tip);
                    break;
                case ToolButton.FlipX:
                    toolTip1.SetToolTip(picFlipX, tip);
                    break;
                case ToolButton.FlipY:
                    toolTip1.SetToolTip(picFlipY, tip);
                    break;
                case ToolButton.Reset:
                    toolTip1.SetToolTip(picReset, tip);
                    break;
                case ToolButton.Line:
                    toolTip1.SetToolTip(picLine, tip);
                    break;
                case ToolButton.PointXLine:
                    toolTip1.SetToolTip(picPonitX, tip);
                    break;
                case ToolButton.PointYLine:
                    toolTip1.SetToolTip(picPonitY, tip);
                    break;
                case ToolButton.Coord:
                    toolTip1.SetToolTip(picCoord, tip);
                    break;
                case ToolButton.Matting:
                    toolTip1.SetToolTip(picMatting, tip);
                    break;
                case ToolButton.MagicStick:
                    toolTip1.SetToolTip(picMagic, tip);
                    break;
                case ToolButton.PointToLine:
                    toolTip1.SetToolTip(picPointToLine, tip);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置需要显示的工具栏按钮
        /// </summary>
        /// <param name="buttons">按钮数组</param>
        public void SetToolButtons(ToolButton[] buttons)
        {
            // Each row of tableToolButtons holds one button, and the row indexes here must match
            // the Controls.Add calls in InitializeComponent; for example PointYLine is row 11 and
            // PointXLine is row 12. This method only sets heights to zero and never restores them,
            // so a later call with more buttons does not bring back rows hidden by an earlier
            // call.
            if (!buttons.Contains(ToolButton.Move)) this.tableToolButtons.RowStyles[0].Height = 0f;
            if (!buttons.Contains(ToolButton.ZoomIn)) this.tableToolButtons.RowStyles[1].Height = 0f;
            if (!buttons.Contains(ToolButton.ZoomOut)) this.tableToolButtons.RowStyles[2].Height = 0f;
            if (!buttons.Contains(ToolButton.AutoResize)) this.tableToolButtons.RowStyles[3].Height = 0f;
            if (!buttons.Contains(ToolButton.Point)) this.tableToolButtons.RowStyles[4].Height = 0f;
            if (!buttons.Contains(ToolButton.Rectangle)) this.tableToolButtons.RowStyles[5].Height = 0f;
            if (!buttons.Contains(ToolButton.Line)) this.tableToolButtons.RowStyles[6].Height = 0f;
            if (!buttons.Contains(ToolButton.Rotate)) this.tableToolButtons.RowStyles[7].Height = 0f;
            if (!buttons.Contains(ToolButton.FlipX)) this.tableToolButtons.RowStyles[8].Height = 0f;
            if (!buttons.Contains(ToolButton.FlipY)) this.tableToolButtons.RowStyles[9].Height = 0f;
            if (!buttons.Contains(ToolButton.Reset)) this.tableToolButtons.RowStyles[10].Height = 0f;
            if (!buttons.Contains(ToolButton.PointYLine)) this.tableToolButtons.RowStyles[11].Height = 0f;
            if (!buttons.Contains(ToolButton.PointXLine)) this.tableToolButtons.RowStyles[12].Height = 0f;
            if (!buttons.Contains(ToolButton.Coord)) this.tableToolButtons.RowStyles[13].Height = 0f;
            if (!buttons.Contains(ToolButton.Matting)) this.tableToolButtons.RowStyles[14].Height = 0f;
            if (!buttons.Contains(ToolButton.MagicStick)) this.tableToolButtons.RowStyles[15].Height = 0f;
            if (!buttons.Contains(ToolButton.PointToLine)) this.tableToolButtons.RowStyles[16].Height = 0f;
        }

        /// <summary>
        /// 设置工具栏的宽度的类型
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="defultWidth">默认工具栏的宽度像素</param>
        public void SetToolSizeType(ToolSizeType type = ToolSizeType.Absolute, float defultWidth = 32f)
        {
            // Only the first column, the tool strip, is changed; the second column keeps its
            // designer percentage. A type that is neither Absolute nor Percent leaves the column
            // as it is.
            if (type == ToolSizeType.Absolute)
            {
                tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.Absolute;
                tableLayoutPanel1.ColumnStyles[0].Width = defultWidth;
            }
            else if (type == ToolSizeType.Percent)
            {
                tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.Percent;
                // The pixel width is turned into a share of the whole panel: with 32 px and a 738
                // px panel, Width becomes 32 / 738 * 100, about 4.34.
                tableLayoutPanel1.ColumnStyles[0].Width = (defultWidth / tableLayoutPanel1.Width) * 100;
            }
        }

        /// <summary>
        /// 设置工具栏的最小宽度
        /// </summary>
        /// <param name="width">工具栏的最小宽度，单位是像素</param>
        public void SetToolMinWidth(float width)
        {
            // Requests under 10 px are ignored, and so are all requests while the strip has an
            // Absolute column, because clamping only applies to percentage widths.
            if (width < 10f || TSizeType != ToolSizeType.Percent)
            {
                return;
            }

            // The minimum is capped at the current maximum, so with the default maximum of 32 a
            // request for 50 stores 32. To widen the range, raise the maximum first.
            if (ToolMaxWidth < width)
            {
                ToolMinWidth = ToolMaxWidth;
            }
            else
            {
                ToolMinWidth = width;
            }

            ToolSizeChanged();
        }

        /// <summary>
        /// 设置工具栏的最大宽度
        /// </summary>
        /// <param name="width">工具栏的最大宽度，单位是像素</param>
        public void SetToolMaxWidth(float width)
        {
            // Unlike the minimum, the maximum has no lower bound of 10 px; it is only raised to
            // the current minimum. With a minimum of 32, a request for 20 stores 32.
            if (TSizeType != ToolSizeType.Percent)
            {
                return;
            }

            if (ToolMinWidth > width)
            {
                ToolMaxWidth = ToolMinWidth;
            }
            else
            {
                ToolMaxWidth = width;
            }

            ToolSizeChanged();
        }

        public bool UpdatePoint(string guid, PointF point, bool isAbsolute) => imageView.UpdatePoint(guid, point, isAbsolute);

        public bool RemovePoint(string guid) => imageView.RemovePoint(guid);

        public void ClearPoints() => imageView.ClearPoints();

        public void SetIntervalPoint(double interval) => imageView.SetIntervalPoint(interval);

        public void SetCircleWidth(float width) => imageView.SetCircleWidth(width);

        public bool UpdateRectangle(string guid, RectangleF rectangle, bool isAbsolute) => imageView.UpdateRectangle(guid, rectangle, isAbsolute);

        public void ClearRectangles() => imageView.ClearRectangles();

        public bool RemoveRectangle(string guid) => imageView.RemoveRectangle(guid);

        public bool UpdateLinePoint(string guid, List<PointF> points, bool isAbsolute) => imageView.UpdateLinePoint(guid, points, isAbsolute);

        public void ClearLinePoints() => imageView.ClearLinePoints();

        public bool RemoveLinePoint(string guid) => imageView.RemoveLinePoint(guid);

        public void SetSelectionColor(string guid, Color color) => imageView.SetSelectionColor(guid, color);

        public Dictionary<SelectionType, object> GetSelectionByGuid(string guid) => imageView.GetSelectionByGuid(guid);

        public Dictionary<SelectionType, object> GetSelections() => imageView.GetSelections();

        public void ClearSelections() => imageView.ClearSelections();

        public bool RemoveSelection(string guid) => imageView.RemoveSelection(guid);

        public void SetSelectionVisible(string guid, bool visible) => imageView.SetSelectionVisible(guid, visible);

        /// <summary>
        /// When penNew is null, the view chooses the pen; XY is passed on as the starting
        /// coordinate argument.
        /// </summary>
        public void AddXYLine(LineDirectionEnum direction, Pen penNew = null, float XY = 1) => imageView.AddXYLine(direction, penNew, XY);

        public void ClearXLine() => imageView.ClearXLine();

        public void RemoveXLine(int index) => imageView.RemoveXLine(index);

        public void ClearYLine() => imageView.ClearYLine();

        public void RemoveYLine(int index) => imageView.RemoveYLine(index);

        /// <summary>
        /// The buttons are repainted after the change because the hand button's highlight comes
        /// from the view's mode flags, and setting FreeDragXY may change them.
        /// </summary>
        public void SetFreeDragXY(bool allow)
        {
            imageView.FreeDragXY = allow;
            RefreshToolButtons();
        }

        public void UpdatePointLineX(int index, float value) => imageView.UpdatePointLineX(index, value);

        public void UpdatePointLineY(int index, float value) => imageView.UpdatePointLineY(index, value);

        public void SetSyncFrom(ImageView imv) => imageView.SetSyncFrom(imv);
        /// <summary>
        /// This overload unwraps the other control and syncs with its inner view, so both overloads
        /// end up in the same ImageView call.
        /// </summary>
        public void SetSyncFrom(ImageViewWithTools imv) => imageView.SetSyncFrom(imv.imageView);

        public void SetImage(Bitmap image) => imageView.SetImage(image);

        public Bitmap GetImage() => imageView.GetImage();

        public void SaveImage(string filename, bool original = true) => imageView.SaveImage(filename, original);

        public void SetDefaultParms(bool flipX = false, bool flipY = false, RotationAngle fotateCode = RotationAngle.Deg0) => imageView.SetDefaultParms(flipX, flipY, fotateCode);

        public void SetPointToLineEnd() => imageView.SetPointToLineEnd();

        #endregion

        #region 私有函数

        /// <summary>
        /// This runs after the minimum or maximum changes and on every resize of this control. It
        /// turns the column percentage back into pixels and resets it when that value falls outside
        /// the stored range. A column that is already in range is left alone.
        /// </summary>
        private void ToolSizeChanged()
        {
            if (TSizeType == ToolSizeType.Percent)
            {
                // For example, the designer's 8 percent on a 738 px panel gives 8 * 738 * 0.01 =
                // 59.04 px.
                double currentWidth = (tableLayoutPanel1.ColumnStyles[0].Width * tableLayoutPanel1.Width) * 0.01;
                int width = tableLayoutPanel1.Width;
                // This compares the percentage value with the panel's pixel width, so it only
                // returns early when the stored percentage is larger than the panel is wide in
                // pixels.
                if (tableLayoutPanel1.ColumnStyles[0].Width > width)
                {
                    return;
                }
                // If either limit is wider than the whole panel, no percentage could respect it,
                // so the column falls back to AutoSize and sizes itself to its content.
                if (ToolMinWidth > width || ToolMaxWidth > width)
                {
                    tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.AutoSize;
                }
                else
                {
                    tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.Percent;
                    // Only a width outside the range is rewritten. With min and max both 32 and a
                    // 738 px panel, 59.04 px is above 32, so Width becomes 32 / 738 * 100, about
                    // 4.34 percent.
                    if (currentWidth < ToolMinWidth)
                    {
                        tableLayoutPanel1.ColumnStyles[0].Width = (ToolMinWidth / width) * 100;
                    }
                    else if (currentWidth > ToolMaxWidth)
                    {
                        tableLayoutPanel1.ColumnStyles[0].Width = (ToolMaxWidth / width) * 100;
                    }
                }
            }
        }

        /// <summary>
        /// Only the mode buttons are repainted. Zoom, rotate, flip, reset and auto-size buttons
        /// keep whatever color they already have.
        /// </summary>
        private void RefreshToolButtons(ToolButton button = ToolButton.None)
        {
            // The hover color saved by pic_MouseEnter is overwritten with the highlight color, so
            // a button clicked while the mouse is over it shows as highlighted when the mouse
            // leaves.
            ButtonCurrentColor = HighlightButtonBackColor;
            Color rectColor, pointColor, handColor, lineColor, pointXColor, pointYColor, coordColor, pointToLineColor, mattingColor, magicColor;
            // Every mode button starts at the normal color, and at most one of them is raised to
            // the highlight below.
            rectColor = pointColor = handColor = lineColor = pointXColor = pointYColor = coordColor = pointToLineColor = mattingColor = magicColor = ButtonBackColor;

            // Matting and MagicStick are named explicitly because they reuse the rectangle and
            // point flags of the view; without these cases the rectangle or point button would
            // light up instead. Every other value, including PointToLine, is resolved from the
            // flags.
            switch (button)
            {
                case ToolButton.MagicStick:
                    magicColor = HighlightButtonBackColor;
                    break;
                case ToolButton.Matting:
                    mattingColor = HighlightButtonBackColor;
                    break;
                default:
                    // Only one button is highlighted: the first true flag in this order wins, so
                    // rectangle beats point, point beats line, and so on.
                    if (this.imageView.RectangleEnabled) rectColor = HighlightButtonBackColor;
                    else if (this.imageView.PointEnabled) pointColor = HighlightButtonBackColor;
                    else if (this.imageView.LineEnabled) lineColor = HighlightButtonBackColor;
                    else if (this.imageView.PointXEnabled) pointXColor = HighlightButtonBackColor;
                    else if (this.imageView.PointYEnabled) pointYColor = HighlightButtonBackColor;
                    else if (this.imageView.DragEnabled) handColor = HighlightButtonBackColor;
                    else if (this.imageView.CoordEnabled) coordColor = HighlightButtonBackColor;
                    else if (this.imageView.PonitToLineEnabled) pointToLineColor = HighlightButtonBackColor;
                    break;
            }
            // The colors are applied once at the end, so each call repaints all ten mode buttons,
            // whichever one changed.
            this.picHand.BackColor = handColor;
            this.picRect.BackColor = rectColor;
            this.picPoint.BackColor = pointColor;
            this.picLine.BackColor = lineColor;
            this.picPonitX.BackColor = pointXColor;
            this.picPonitY.BackColor = pointYColor;
            this.picCoord.BackColor = coordColor;
            this.picMatting.BackColor = mattingColor;
            this.picMagic.BackColor = magicColor;
            this.picPointToLine.BackColor = pointToLineColor;
        }

        #endregion

        #region 属性与字段
        /// <summary>
        /// 工具栏的最小宽度
        /// </summary>
        private float ToolMinWidth { get; set; } = 32f;

        /// <summary>
        /// 工具栏的最大宽度
        /// </summary>
        private float ToolMaxWidth { get; set; } = 32f;

        /// <summary>
        /// These two public colors are read on every repaint, so a change only shows after the next
        /// RefreshToolButtons call.
        /// </summary>
        public Color HighlightButtonBackColor = Color.LightGray;
        public Color ButtonBackColor = Color.White;

        /// <summary>
        /// 当前按钮颜色
        /// </summary>
        private Color ButtonCurrentColor;

        /// <summary>
        /// These public delegate fields are the control's outgoing events. Any code can assign or
        /// overwrite them, and each one is invoked from a forwarding handler set up in the
        /// constructor.
        /// </summary>
        public Action<PointF> AddCoordPointEndEvent;            // 鼠标添加坐标结束事件
        public Action<PointF> OnPointMove;  // X,Y轴原点坐标偏移方法
        public Action<XYLineEventArgs> OnAddLineX;      // 添加X轴事件
        public Action<XYLineEventArgs> OnAddLineY;      // 添加Y轴事件
        public Action<int, float> OnAddLineXEnd;    // 添加X轴结束事件
        public Action<int, float> OnAddLineYEnd;    // 添加Y轴结束事件
        public Action<Dictionary<int, float>> OnLineXChanged;       // X轴坐标线变化事件
        public Action<Dictionary<int, float>> OnLineYChanged;       // Y轴坐标线变化事件
        /// <summary>
        /// The object argument is passed on unchanged from imageView, so its runtime type depends
        /// on the SelectionType raised with it.
        /// </summary>
        public Action<SelectionType, Object> AddSelectionEvent;     // 添加选择事件
        public Action<SelectionType, Object> SelectionChangedEvent;     // 选择变化事件
        public Action<SelectionType, Object> AddSelectionEndEvent;     // 添加选择结束事件

        #endregion

        #region 自动生成代码

        private ToolTip toolTip1;
        private PictureBox picLine;
        private PictureBox picAutoSize;
        private PictureBox pictZoomOut;
        private PictureBox picZoomIn;
        private PictureBox picHand;
        private PictureBox picFlipY;
        private PictureBox picFlipX;
        private PictureBox picPoint;
        private PictureBox picRect;
        private PictureBox picRotate;
        private TableLayoutPanel tableToolButtons;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// This field is public, so callers can reach the view directly as well as through the
        /// wrapper methods on this class.
        /// </summary>
        public ImageView imageView;
        private PictureBox picReset;
        /// <summary>
        /// This container owns toolTip1, so disposing it in Dispose also releases the tooltip.
        /// </summary>
        private IContainer components = null;
        private PictureBox picPonitY;
        private PictureBox picPonitX;
        private PictureBox picCoord;
        private PictureBox picMagic;
        private PictureBox picMatting;
        private PictureBox picPointToLine;

        /// <summary>
        /// 清除所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit dispose; the base call always
            // runs so the child controls are torn down too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picLine = new System.Windows.Forms.PictureBox();
            this.picAutoSize = new System.Windows.Forms.PictureBox();
            this.pictZoomOut = new System.Windows.Forms.PictureBox();
            this.picZoomIn = new System.Windows.Forms.PictureBox();
            this.picHand = new System.Windows.Forms.PictureBox();
            this.picReset = new System.Windows.Forms.PictureBox();
            this.picFlipY = new System.Windows.Forms.PictureBox();
            this.picFlipX = new System.Windows.Forms.PictureBox();
            this.picPoint = new System.Windows.Forms.PictureBox();
            this.picRect = new System.Windows.Forms.PictureBox();
            this.picRotate = new System.Windows.Forms.PictureBox();
            this.picPonitY = new System.Windows.Forms.PictureBox();
            this.picPonitX = new System.Windows.Forms.PictureBox();
            this.picCoord = new System.Windows.Forms.PictureBox();
            this.picMagic = new System.Windows.Forms.PictureBox();
            this.picMatting = new System.Windows.Forms.PictureBox();
            this.picPointToLine = new System.Windows.Forms.PictureBox();
            this.tableToolButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.imageView = new ImgView.ImageView();
            ((System.ComponentModel.ISupportInitialize)(this.picLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAutoSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlipY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlipX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRotate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPonitY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPonitX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMagic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMatting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPointToLine)).BeginInit();
            this.tableToolButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLine
            // 
            this.picLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLine.Image = global::ImgView.Properties.Resources.brush;
            this.picLine.Location = new System.Drawing.Point(3, 249);
            this.picLine.Name = "picLine";
            this.picLine.Size = new System.Drawing.Size(52, 35);
            this.picLine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLine.TabIndex = 13;
            this.picLine.TabStop = false;
            this.toolTip1.SetToolTip(this.picLine, "画笔");
            this.picLine.Click += new System.EventHandler(this.picLine_Click);
            this.picLine.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picLine.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picAutoSize
            // 
            this.picAutoSize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAutoSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picAutoSize.Image = global::ImgView.Properties.Resources.auto_size;
            this.picAutoSize.Location = new System.Drawing.Point(3, 126);
            this.picAutoSize.Name = "picAutoSize";
            this.picAutoSize.Size = new System.Drawing.Size(52, 35);
            this.picAutoSize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picAutoSize.TabIndex = 12;
            this.picAutoSize.TabStop = false;
            this.toolTip1.SetToolTip(this.picAutoSize, "自适应");
            this.picAutoSize.Click += new System.EventHandler(this.autoSizeBtn_Click);
            this.picAutoSize.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picAutoSize.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // pictZoomOut
            // 
            this.pictZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictZoomOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictZoomOut.Image = global::ImgView.Properties.Resources.zoom_out;
            this.pictZoomOut.Location = new System.Drawing.Point(3, 85);
            this.pictZoomOut.Name = "pictZoomOut";
            this.pictZoomOut.Size = new System.Drawing.Size(52, 35);
            this.pictZoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictZoomOut.TabIndex = 12;
            this.pictZoomOut.TabStop = false;
            this.toolTip1.SetToolTip(this.pictZoomOut, "缩小");
            this.pictZoomOut.Click += new System.EventHandler(this.zoomOutBtn_Click);
            this.pictZoomOut.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.pictZoomOut.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picZoomIn
            // 
            this.picZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picZoomIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picZoomIn.Image = global::ImgView.Properties.Resources.zoom_in;
            this.picZoomIn.Location = new System.Drawing.Point(3, 44);
            this.picZoomIn.Name = "picZoomIn";
            this.picZoomIn.Size = new System.Drawing.Size(52, 35);
            this.picZoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picZoomIn.TabIndex = 12;
            this.picZoomIn.TabStop = false;
            this.toolTip1.SetToolTip(this.picZoomIn, "放大");
            this.picZoomIn.Click += new System.EventHandler(this.zoomInBtn_Click);
            this.picZoomIn.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picZoomIn.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picHand
            // 
            this.picHand.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.picHand.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picHand.Image = global::ImgView.Properties.Resources.hand;
            this.picHand.Location = new System.Drawing.Point(3, 3);
            this.picHand.Name = "picHand";
            this.picHand.Size = new System.Drawing.Size(52, 35);
            this.picHand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picHand.TabIndex = 10;
            this.picHand.TabStop = false;
            this.toolTip1.SetToolTip(this.picHand, "拖拽");
            this.picHand.Click += new System.EventHandler(this.handBtn_Click);
            this.picHand.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picHand.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picReset
            // 
            this.picReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picReset.Image = global::ImgView.Properties.Resources.reset;
            this.picReset.Location = new System.Drawing.Point(3, 413);
            this.picReset.Name = "picReset";
            this.picReset.Size = new System.Drawing.Size(52, 35);
            this.picReset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picReset.TabIndex = 11;
            this.picReset.TabStop = false;
            this.toolTip1.SetToolTip(this.picReset, "还原");
            this.picReset.Click += new System.EventHandler(this.resetBtn_Click);
            this.picReset.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picReset.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picFlipY
            // 
            this.picFlipY.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picFlipY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picFlipY.Image = global::ImgView.Properties.Resources.flip_y;
            this.picFlipY.Location = new System.Drawing.Point(3, 372);
            this.picFlipY.Name = "picFlipY";
            this.picFlipY.Size = new System.Drawing.Size(52, 35);
            this.picFlipY.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picFlipY.TabIndex = 12;
            this.picFlipY.TabStop = false;
            this.toolTip1.SetToolTip(this.picFlipY, "上下镜像");
            this.picFlipY.Click += new System.EventHandler(this.flipYBtn_Click);
            this.picFlipY.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picFlipY.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picFlipX
            // 
            this.picFlipX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picFlipX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picFlipX.Image = global::ImgView.Properties.Resources.flip_x;
            this.picFlipX.Location = new System.Drawing.Point(3, 331);
            this.picFlipX.Name = "picFlipX";
            this.picFlipX.Size = new System.Drawing.Size(52, 35);
            this.picFlipX.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picFlipX.TabIndex = 12;
            this.picFlipX.TabStop = false;
            this.toolTip1.SetToolTip(this.picFlipX, "左右镜像");
            this.picFlipX.Click += new System.EventHandler(this.flipXBtn_Click);
            this.picFlipX.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picFlipX.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picPoint
            // 
            this.picPoint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPoint.Image = global::ImgView.Properties.Resources.pointer;
            this.picPoint.Location = new System.Drawing.Point(3, 167);
            this.picPoint.Name = "picPoint";
            this.picPoint.Size = new System.Drawing.Size(52, 35);
            this.picPoint.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPoint.TabIndex = 12;
            this.picPoint.TabStop = false;
            this.toolTip1.SetToolTip(this.picPoint, "选点");
            this.picPoint.Click += new System.EventHandler(this.pointBtn_Click);
            this.picPoint.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picPoint.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picRect
            // 
            this.picRect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picRect.Image = global::ImgView.Properties.Resources.rect;
            this.picRect.Location = new System.Drawing.Point(3, 208);
            this.picRect.Name = "picRect";
            this.picRect.Size = new System.Drawing.Size(52, 35);
            this.picRect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRect.TabIndex = 12;
            this.picRect.TabStop = false;
            this.toolTip1.SetToolTip(this.picRect, "选框");
            this.picRect.Click += new System.EventHandler(this.rectBtn_Click);
            this.picRect.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picRect.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picRotate
            // 
            this.picRotate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRotate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picRotate.Image = global::ImgView.Properties.Resources.rotate_right;
            this.picRotate.Location = new System.Drawing.Point(3, 290);
            this.picRotate.Name = "picRotate";
            this.picRotate.Size = new System.Drawing.Size(52, 35);
            this.picRotate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRotate.TabIndex = 12;
            this.picRotate.TabStop = false;
            this.toolTip1.SetToolTip(this.picRotate, "旋转");
            this.picRotate.Click += new System.EventHandler(this.rotateBtn_Click);
            this.picRotate.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picRotate.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picPonitY
            // 
            this.picPonitY.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPonitY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPonitY.Image = global::ImgView.Properties.Resources.Y轴;
            this.picPonitY.Location = new System.Drawing.Point(3, 454);
            this.picPonitY.Name = "picPonitY";
            this.picPonitY.Size = new System.Drawing.Size(52, 35);
            this.picPonitY.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPonitY.TabIndex = 14;
            this.picPonitY.TabStop = false;
            this.toolTip1.SetToolTip(this.picPonitY, "绘制竖线");
            this.picPonitY.Click += new System.EventHandler(this.picPonitY_Click);
            this.picPonitY.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picPonitY.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picPonitX
            // 
            this.picPonitX.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPonitX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPonitX.Image = global::ImgView.Properties.Resources.X轴;
            this.picPonitX.Location = new System.Drawing.Point(3, 495);
            this.picPonitX.Name = "picPonitX";
            this.picPonitX.Size = new System.Drawing.Size(52, 35);
            this.picPonitX.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPonitX.TabIndex = 15;
            this.picPonitX.TabStop = false;
            this.toolTip1.SetToolTip(this.picPonitX, "绘制横线");
            this.picPonitX.Click += new System.EventHandler(this.picPonitX_Click);
            this.picPonitX.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picPonitX.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picCoord
            // 
            this.picCoord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCoord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoord.Image = global::ImgView.Properties.Resources.坐标2;
            this.picCoord.Location = new System.Drawing.Point(3, 536);
            this.picCoord.Name = "picCoord";
            this.picCoord.Size = new System.Drawing.Size(52, 35);
            this.picCoord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCoord.TabIndex = 16;
            this.picCoord.TabStop = false;
            this.toolTip1.SetToolTip(this.picCoord, "坐标");
            this.picCoord.Click += new System.EventHandler(this.picCoord_Click);
            this.picCoord.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picCoord.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picMagic
            // 
            this.picMagic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMagic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMagic.Image = global::ImgView.Properties.Resources.魔法棒2;
            this.picMagic.Location = new System.Drawing.Point(3, 618);
            this.picMagic.Name = "picMagic";
            this.picMagic.Size = new System.Drawing.Size(52, 35);
            this.picMagic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picMagic.TabIndex = 18;
            this.picMagic.TabStop = false;
            this.toolTip1.SetToolTip(this.picMagic, "魔法棒");
            this.picMagic.Click += new System.EventHandler(this.picMagic_Click);
            this.picMagic.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picMagic.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picMatting
            // 
            this.picMatting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMatting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMatting.Image = global::ImgView.Properties.Resources.自动抠图2;
            this.picMatting.Location = new System.Drawing.Point(3, 577);
            this.picMatting.Name = "picMatting";
            this.picMatting.Size = new System.Drawing.Size(52, 35);
            this.picMatting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picMatting.TabIndex = 17;
            this.picMatting.TabStop = false;
            this.toolTip1.SetToolTip(this.picMatting, "抠图");
            this.picMatting.Click += new System.EventHandler(this.picMatting_Click);
            this.picMatting.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picMatting.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // picPointToLine
            // 
            this.picPointToLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPointToLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPointToLine.Image = global::ImgView.Properties.Resources.自动抠图;
            this.picPointToLine.Location = new System.Drawing.Point(3, 659);
            this.picPointToLine.Name = "picPointToLine";
            this.picPointToLine.Size = new System.Drawing.Size(52, 46);
            this.picPointToLine.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPointToLine.TabIndex = 19;
            this.picPointToLine.TabStop = false;
            this.toolTip1.SetToolTip(this.picPointToLine, "点选区域");
            this.picPointToLine.Click += new System.EventHandler(this.picPointToLine_Click);
            this.picPointToLine.MouseEnter += new System.EventHandler(this.pic_MouseEnter);
            this.picPointToLine.MouseLeave += new System.EventHandler(this.pic_MouseLeave);
            // 
            // tableToolButtons
            // 
            this.tableToolButtons.AutoScroll = true;
            this.tableToolButtons.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tableToolButtons.ColumnCount = 1;
            this.tableToolButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableToolButtons.Controls.Add(this.picLine, 0, 6);
            this.tableToolButtons.Controls.Add(this.picAutoSize, 0, 3);
            this.tableToolButtons.Controls.Add(this.pictZoomOut, 0, 2);
            this.tableToolButtons.Controls.Add(this.picZoomIn, 0, 1);
            this.tableToolButtons.Controls.Add(this.picHand, 0, 0);
            this.tableToolButtons.Controls.Add(this.picReset, 0, 10);
            this.tableToolButtons.Controls.Add(this.picFlipY, 0, 9);
            this.tableToolButtons.Controls.Add(this.picFlipX, 0, 8);
            this.tableToolButtons.Controls.Add(this.picPoint, 0, 4);
            this.tableToolButtons.Controls.Add(this.picRect, 0, 5);
            this.tableToolButtons.Controls.Add(this.picRotate, 0, 7);
            this.tableToolButtons.Controls.Add(this.picPonitY, 0, 11);
            this.tableToolButtons.Controls.Add(this.picPonitX, 0, 12);
            this.tableToolButtons.Controls.Add(this.picCoord, 0, 13);
            this.tableToolButtons.Controls.Add(this.picMagic, 0, 15);
            this.tableToolButtons.Controls.Add(this.picMatting, 0, 14);
            this.tableToolButtons.Controls.Add(this.picPointToLine, 0, 16);
            this.tableToolButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableToolButtons.Location = new System.Drawing.Point(1, 1);
            this.tableToolButtons.Margin = new System.Windows.Forms.Padding(0);
            this.tableToolButtons.Name = "tableToolButtons";
            this.tableToolButtons.RowCount = 17;
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.88308F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.881088F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.881088F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.881009F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.880295F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.880295F));
            this.tableToolButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.882353F));
            this.tableToolButtons.Size = new System.Drawing.Size(58, 708);
            this.tableToolButtons.TabIndex = 10;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 92F));
            this.tableLayoutPanel1.Controls.Add(this.imageView, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableToolButtons, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 709F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(738, 710);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // imageView
            // 
            this.imageView.BackColor = System.Drawing.SystemColors.Control;
            this.imageView.BorderColor = System.Drawing.SystemColors.Control;
            this.imageView.BorderWidth = new System.Windows.Forms.Padding(0);
            this.imageView.CoordEnabled = false;
            this.imageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageView.DragEnabled = false;
            this.imageView.FreeDragXY = false;
            this.imageView.LineEnabled = false;
            this.imageView.Location = new System.Drawing.Point(60, 1);
            this.imageView.Margin = new System.Windows.Forms.Padding(0);
            this.imageView.Name = "imageView";
            this.imageView.OneSelectionEnabled = false;
            this.imageView.PointEnabled = false;
            this.imageView.PointXEnabled = false;
            this.imageView.PointYEnabled = false;
            this.imageView.PonitToLineEnabled = false;
            this.imageView.RectangleEnabled = false;
            this.imageView.Size = new System.Drawing.Size(677, 708);
            this.imageView.TabIndex = 6;
            // 
            // ImageViewWithTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImageViewWithTools";
            this.Size = new System.Drawing.Size(738, 710);
            this.SizeChanged += new System.EventHandler(this.ImageViewWithTools_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAutoSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlipY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlipX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRotate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPonitY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPonitX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMagic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMatting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPointToLine)).EndInit();
            this.tableToolButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region 按钮单击事件

        /// <summary>
        /// Every resize re-applies the width range, so a percentage column keeps its pixel size
        /// inside the minimum and maximum as the control grows or shrinks.
        /// </summary>
        private void ImageViewWithTools_SizeChanged(object sender, EventArgs e)
        {
            ToolSizeChanged();
        }

        /// <summary>
        /// Each mode click sets one flag on the view and then repaints. Which button lights up
        /// comes from the priority order in RefreshToolButtons, not from which button was clicked.
        /// </summary>
        private void handBtn_Click(object sender, EventArgs e)
        {
            this.imageView.DragEnabled = true;
            RefreshToolButtons();
        }

        /// <summary>
        /// The selection type is set before the mode flag is turned on; the matting handler uses
        /// the same flag with a different type.
        /// </summary>
        private void rectBtn_Click(object sender, EventArgs e)
        {
            this.imageView.TemporaryType = SelectionType.矩形;
            this.imageView.RectangleEnabled = true;
            RefreshToolButtons();
        }

        private void pointBtn_Click(object sender, EventArgs e)
        {
            this.imageView.TemporaryType = SelectionType.点;
            this.imageView.PointEnabled = true;
            RefreshToolButtons();
        }

        /// <summary>
        /// Rotate, flip, reset and the zoom buttons act at once and do not change any mode flag, so
        /// they do not repaint the strip.
        /// </summary>
        private void rotateBtn_Click(object sender, EventArgs e)
        {
            this.imageView.Rotate();
        }

        private void flipXBtn_Click(object sender, EventArgs e)
        {
            this.imageView.Flip(true, false);
        }

        private void flipYBtn_Click(object sender, EventArgs e)
        {
            this.imageView.Flip(false, true);
        }

        private void resetBtn_Click(object sender, EventArgs e)
        {
            this.imageView.Reset();
        }

        private void zoomInBtn_Click(object sender, EventArgs e) => this.imageView.ZoomIn();

        private void zoomOutBtn_Click(object sender, EventArgs e) => this.imageView.ZoomOut();

        private void autoSizeBtn_Click(object sender, EventArgs e) => imageView.AutoResize();

        /// <summary>
        /// The button's current color is saved so that leaving can restore it. The cast assumes the
        /// sender is a PictureBox, which matches how these handlers are wired in
        /// InitializeComponent.
        /// </summary>
        private void pic_MouseEnter(object sender, EventArgs e)
        {
            // Only one saved color is kept for all buttons, which works because the mouse can be
            // over only one button at a time.
            ButtonCurrentColor = (sender as PictureBox).BackColor;
            (sender as PictureBox).BackColor = SystemColors.ControlLight;
        }

        /// <summary>
        /// The color saved on enter comes back here, unless a click in between changed the saved
        /// value through RefreshToolButtons.
        /// </summary>
        private void pic_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = ButtonCurrentColor;
        }

        private void picLine_Click(object sender, EventArgs e)
        {
            this.imageView.LineEnabled = true;
            RefreshToolButtons();
        }

        private void picPonitY_Click(object sender, EventArgs e)
        {
            this.imageView.PointYEnabled = true;
            RefreshToolButtons();
        }

        private void picPonitX_Click(object sender, EventArgs e)
        {
            this.imageView.PointXEnabled = true;
            RefreshToolButtons();
        }

        private void picCoord_Click(object sender, EventArgs e)
        {
            this.imageView.CoordEnabled = true;
            RefreshToolButtons();
        }

        /// <summary>
        /// Matting turns on the rectangle mode with the matting selection type, and passes Matting
        /// so the matting button lights up instead of the rectangle button.
        /// </summary>
        private void picMatting_Click(object sender, EventArgs e)
        {
            this.imageView.TemporaryType = SelectionType.抠图;
            this.imageView.RectangleEnabled = true;
            RefreshToolButtons(ToolButton.Matting);
        }

        /// <summary>
        /// The magic stick does the same with point mode and the magic-stick type, forcing its own
        /// button's highlight.
        /// </summary>
        private void picMagic_Click(object sender, EventArgs e)
        {
            this.imageView.TemporaryType = SelectionType.魔法棒;
            this.imageView.PointEnabled = true;
            RefreshToolButtons(ToolButton.MagicStick);
        }

        /// <summary>
        /// PointToLine has no case of its own in RefreshToolButtons, so its highlight shows only
        /// when no flag earlier in the priority order is also on.
        /// </summary>
        private void picPointToLine_Click(object sender, EventArgs e)
        {
            this.imageView.PonitToLineEnabled = true;
            RefreshToolButtons(ToolButton.PointToLine);
        }
        #endregion
    }
}
