/*
 * Identifies toolbar buttons; None is the first value, zero, so a default ToolButton names no
 * button.
 */
namespace ImgView
{
    /// <summary>
    /// 工具栏按钮
    /// </summary>
    public enum ToolButton
    {
        None,
        Move,
        ZoomIn,
        ZoomOut,
        AutoResize,
        Rectangle,
        Point,
        Rotate,
        FlipX,
        FlipY,
        Reset,
        Line,
        PointXLine,
        PointYLine,
        Coord,
        Matting,
        MagicStick,
        PointToLine
    }
}
