/// <summary>
/// Holds a nested enum whose only member, ACTIVITY_NEW_UNLOCK, equals 1.
/// </summary>
public class CommandArg
{
    // 活动蛋的状态
    public enum EggActivitStatus
    {
        ACTIVITY_NEW_UNLOCK = 1,
    }
}
