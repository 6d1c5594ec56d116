/*
 * Event data holding a cancel flag, absolute and image-relative points, and a pen. Unlike the
 * other event args, it does not extend SelectionInfo.
 */
using System.Drawing;

namespace ImgView {
    public class XYLineEventArgs {


        /// <summary>
        /// 取消操作 - 还原选区
        /// </summary>
        public bool Cancel = false;

        /// <summary>绝对坐标</summary>
        public PointF AbsolutePoint = PointF.Empty;

        /// <summary>相对坐标 以图片为原点</summary>
        public PointF RelativePoint = PointF.Empty;

        public Pen XYPen = new Pen(Color.Red, 2.0f);
    }
}
