/*
 * Reverses the ascending comparer by passing y before x, so it keeps the same keys and the same
 * null handling.
 */
using System.Collections.Generic;

// 宝石按品质、等级、经验从高到低排序
public class UserGemInfoDescComparer : IComparer<UserGemInfo>
{
    public int Compare(UserGemInfo x, UserGemInfo y)
    {
        return new UserGemInfoAscComparer().Compare(y, x);
    }
}
