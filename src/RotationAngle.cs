/*
 * Quarter-turn values; four Rotate calls in the tests return to Deg0.
 */
namespace ImgView
{
    /// <summary>
    /// 顺时针旋转角度，数值为顺时针90度的次数
    /// </summary>
    public enum RotationAngle
    {
        Deg0 = 0,
        Deg90 = 1,
        Deg180 = 2,
        Deg270 = 3
    }
}
