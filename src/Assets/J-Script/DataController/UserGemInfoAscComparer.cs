/*
 * An ascending comparer with three keys: quality, then gemLevel, then gemExp, so each later key
 * decides only when every earlier key ties.
 */
using System.Collections.Generic;

// 宝石按品质、等级、经验从低到高排序
public class UserGemInfoAscComparer : IComparer<UserGemInfo>
{
    public int Compare(UserGemInfo x, UserGemInfo y)
    {
        // A gem whose m_GemStone is null counts as quality 0, so it sorts before any gem of
        // positive quality; both m_PlayerGemstoneDetailInfo values must be non-null.
        int xQuality = x.m_GemStone != null ? x.m_GemStone.gem_quality : 0;
        int yQuality = y.m_GemStone != null ? y.m_GemStone.gem_quality : 0;
        if (xQuality != yQuality)
        {
            return xQuality.CompareTo(yQuality);
        }
        if (x.m_PlayerGemstoneDetailInfo.gemLevel != y.m_PlayerGemstoneDetailInfo.gemLevel)
        {
            return x.m_PlayerGemstoneDetailInfo.gemLevel.CompareTo(y.m_PlayerGemstoneDetailInfo.gemLevel);
        }
        return x.m_PlayerGemstoneDetailInfo.gemExp.CompareTo(y.m_PlayerGemstoneDetailInfo.gemExp);
    }
}
