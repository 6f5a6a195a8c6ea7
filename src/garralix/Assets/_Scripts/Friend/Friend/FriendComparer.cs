/*
 * Sorts friends whose isOnline equals the online constant ahead of the rest, then by higher level.
 */
using System.Collections.Generic;

//好友排序：在线的在前，再按等级从高到低
public class FriendComparer : IComparer<FriendInfo>
{
    public int Compare(FriendInfo x, FriendInfo y)
    {
        if (x.isOnline != y.isOnline)
        {
            return x.isOnline == DataConfig.FRIEND_STATE_IS_ONLINE ? -1 : 1;
        }
        // The arguments are swapped so that higher levels come first.
        return y.playerLevel.CompareTo(x.playerLevel);
    }
}
