namespace ImgView
{
    /// <summary>
    /// 线的方向：X为水平线，Y为垂直线
    /// </summary>
    public enum LineDirectionEnum
    {
        None,
        X,
        Y
    }
}
