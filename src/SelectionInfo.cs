/*
 * Models selections drawn over an image. SelectionInfo holds the shared id, type, colour, selected
 * state and visible state, and three subclasses add rectangle, brush or point geometry. Each
 * subclass stores one float value as the source. Assigning that value derives an integer copy,
 * plus float and integer copies passed through ImageView.OffsetCorrection. The derived properties
 * have public setters too, so writing one directly skips the derivation and it stops matching the
 * source.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ImgView
{
    /// <summary>
    /// 选区信息
    /// </summary>
    public class SelectionInfo
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string Guid { get; set; }
        /// <summary>
        /// 选区类型
        /// </summary>
        public SelectionType Type { get; set; }
        /// <summary>
        /// 选区颜色
        /// </summary>
        public Color SelectionColor { get; set; }
        /// <summary>
        /// 选择状态
        /// </summary>
        public bool IsSelected { get; set; } = false;
        /// <summary>
        /// 可见状态
        /// </summary>
        public bool Visible { get; set; } = true;
    }

    /// <summary>
    /// 矩形选区
    /// </summary>
    public class RectangularSelection : SelectionInfo
    {
        private RectangleF _rectangleF = RectangleF.Empty;
        public RectangleF AbsoluteRectangleF
        {
            get { return _rectangleF; }
            // Assigning recomputes all derived rectangles from the new value. The int cast cuts X
            // and Y, while Round sizes width and height so the integer rectangle spans every pixel
            // the float one touches.
            set
            {
                _rectangleF = value;
                int x = (int)_rectangleF.X;
                int y = (int)_rectangleF.Y;
                int width = Round(_rectangleF.X, _rectangleF.Width);
                int height = Round(_rectangleF.Y, _rectangleF.Height);
                AbsoluteRectangle = new Rectangle(x, y, width, height);
                AbsoluteReviseRectangleF = ImageView.OffsetCorrection(value);

                AbsoluteReviseRectangle = new Rectangle(
                    (int)AbsoluteReviseRectangleF.X,
                    (int)AbsoluteReviseRectangleF.Y,
                    Round(AbsoluteReviseRectangleF.X, AbsoluteReviseRectangleF.Width),
                    Round(AbsoluteReviseRectangleF.Y, AbsoluteReviseRectangleF.Height));
            }
        }

        /// <summary>
        /// Returns how many whole units are needed to go from the truncated offset to offset+value,
        /// rounding up any fraction of at least 0.0001. For example, offset 10.3 and value 5.5 give
        /// 5.8, which truncates to 5 with fraction 0.8, so the result is 6. Value 4.00005 with
        /// offset 0 stays 4.
        /// </summary>
        public static int Round(float offset, float value)
        {
            value += offset - (float)System.Math.Truncate(offset);
            double t = System.Math.Truncate((double)value);
            if (value - t >= 0.0001f) return (int)(t + 1);
            return (int)t;
        }
        public Rectangle AbsoluteRectangle { get; set; }// 绝对坐标
        public RectangleF AbsoluteReviseRectangleF { get; set; }// 绝对坐标修正
        public Rectangle AbsoluteReviseRectangle { get; set; }// 绝对坐标修正
    }
    /// <summary>
    /// 笔刷选区
    /// </summary>
    public class BrushSelection : SelectionInfo
    {
        private List<PointF> _pointFs = new List<PointF>();
        /// <summary>
        /// The getter returns the stored list itself, so adding to it later leaves the derived
        /// lists stale. Only assigning a list rebuilds them.
        /// </summary>
        public List<PointF> AbsolutePointFs
        {
            get { return _pointFs; }
            set
            {
                _pointFs = value;
                // The derived lists are rebuilt from the new points.
                AbsolutePoints.Clear();
                AbsoluteeRevisePointFs.Clear();
                AbsoluteRevisePoints.Clear();
                foreach (var p in value)
                {
                    // Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
                    // PointSelection casts instead.
                    AbsolutePoints.Add(new Point
                    {
                        X = (int)System.Math.Round(p.X),
                        Y = (int)System.Math.Round(p.Y)
                    });
                    PointF corrected = ImageView.OffsetCorrection(p);
                    AbsoluteeRevisePointFs.Add(corrected);
                    AbsoluteRevisePoints.Add(new Point
                    {
                        X = (int)System.Math.Round(corrected.X),
                        Y = (int)System.Math.Round(corrected.Y)
                    });
                }
            }
        }
        public List<Point> AbsolutePoints { get; set; } = new List<Point>();
        public List<PointF> AbsoluteeRevisePointFs { get; set; } = new List<PointF>();
        public List<Point> AbsoluteRevisePoints { get; set; } = new List<Point>();
    }
    /// <summary>
    /// 点选区
    /// </summary>
    public class PointSelection : SelectionInfo
    {
        private PointF _pointF = PointF.Empty;
        public PointF AbsolutePointF
        {
            get { return _pointF; }
            // The int casts truncate toward zero, so 3.9 becomes 3 and -0.5 becomes 0.
            set
            {
                _pointF = value;
                AbsolutePoint = new Point((int)_pointF.X, (int)_pointF.Y);
                AbsoluteRevisePointF = ImageView.OffsetCorrection(value);
                AbsoluteRevisePoint = new Point((int)AbsoluteRevisePointF.X, (int)AbsoluteRevisePointF.Y);
            }
        }
        public Point AbsolutePoint { get; set; }
        public PointF AbsoluteRevisePointF { get; set; }
        public Point AbsoluteRevisePoint { get; set; }
    }
}
