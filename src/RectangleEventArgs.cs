/*
 * Event data for a rectangle selection that adds a cancel flag and the rectangle in absolute and
 * image-relative coordinates to SelectionInfo.
 */
using System.Drawing;

namespace ImgView {
    public class RectangleEventArgs : SelectionInfo {
        /// <summary>
        /// 取消操作 - 还原选区
        /// </summary>
        public bool Cancel = false;

        /// <summary>绝对坐标</summary>
        public RectangleF AbsoluteRectangle = RectangleF.Empty;

        /// <summary>相对坐标 以图片为原点</summary>
        public RectangleF RelativeRectangle = RectangleF.Empty;

    }
}
