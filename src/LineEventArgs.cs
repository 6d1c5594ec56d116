using System.Collections.Generic;
using System.Drawing;

namespace ImgView {
    /// <summary>
    /// Carries a drawn line's points; setting Cancel to true asks the handler's caller to restore
    /// the previous selection.
    /// </summary>
    public class LineEventArgs : SelectionInfo {
        /// <summary>
        /// 取消操作 - 还原选区
        /// </summary>
        public bool Cancel = false;

        /// <summary>
        /// 绝对坐标
        /// </summary>
        public List<PointF> AbsolutePoints { get; set; } = new List<PointF>();

    }
}
