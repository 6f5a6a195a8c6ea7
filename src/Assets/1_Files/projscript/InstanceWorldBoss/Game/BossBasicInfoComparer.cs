/*
 * An IComparer that orders by appearTime ascending; equal appearance times compare as 0.
 */
using System.Collections.Generic;

// 按BOSS出现时间从早到晚排序
public class BossBasicInfoComparer : IComparer<WorldBossBasicInfo>
{
    public int Compare(WorldBossBasicInfo x, WorldBossBasicInfo y)
    {
        return x.appearTime.CompareTo(y.appearTime);
    }
}
