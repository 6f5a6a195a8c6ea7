// 背景按屏幕拉伸的方向
public enum ResetType
{
    /// <summary>
    /// Members hold 0, 1 and 2 in declaration order; Horizontal is the default.
    /// </summary>
    Horizontal,
    Vertical,
    HorizontalAndVertical,
}
