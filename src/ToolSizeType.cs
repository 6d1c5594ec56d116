namespace ImgView
{
    /// <summary>
    /// 工具栏宽度的设置类型：像素或百分比
    /// </summary>
    public enum ToolSizeType
    {
        Absolute,
        Percent
    }
}
