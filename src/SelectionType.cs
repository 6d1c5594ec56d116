/*
 * Tags the kind of shape passed with each selection callback.
 */
namespace ImgView
{
    /// <summary>
    /// 选区类型
    /// </summary>
    public enum SelectionType
    {
        None,
        点,
        画笔,
        矩形,
        点选区,
        抠图,
        魔法棒
    }
}
