/*
 * Event data for a point selection that adds a cancel flag and the point in absolute and
 * image-relative coordinates to SelectionInfo.
 */
using System.Drawing;

namespace ImgView {
    public class PointEventArgs : SelectionInfo {

        /// <summary>
        /// 取消操作 - 还原选区
        /// </summary>
        public bool Cancel = false;

        /// <summary>绝对坐标</summary>
        public PointF AbsolutePoint = PointF.Empty;

        /// <summary>相对坐标 以图片为原点</summary>
        public PointF RelativePoint = PointF.Empty;

    }
}
