// VIP精灵提示框里精灵所处的位置
public enum VIPDialogType
{
    /// <summary>
    /// Values 0, 1 and 2 follow declaration order; inArray is the default.
    /// </summary>
    inArray,
    inProperty,
    care,
}
