/*
 * A plain field container with no logic that carries a view's zoom, scale, box size, point offset,
 * paint rectangle, rotation code and horizontal and vertical flip flags.
 */
using System.Drawing;

namespace ImgView {
    public class SyncEventArgs {
        public float Zoom;
        public float Scale;
        public Size BoxSize;
        public Size PointOffset;
        public Rectangle PaintRectangle;

        /// <summary>
        /// 旋转代码（1顺时针90度，2顺时针180度，3顺时针270度）
        /// </summary>
        public int RotateCode;
        /// <summary>
        /// 水平翻转
        /// </summary>
        public bool FlipX;
        /// <summary>
        /// 垂直翻转
        /// </summary>
        public bool FlipY;

    }
}
