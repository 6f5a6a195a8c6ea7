// 阵型界面的页签：阵型、属性阵
public enum SelectTab
{
    /// <summary>
    /// The values are fixed at 0 and 1, so reordering the members keeps each tab's number.
    /// </summary>
    PLANTARRAY = 0,
    PROPERTY = 1,
}
