/*
 * Response with the friend list, the gifts available at each friend level, and how many free and
 * default gifts the player has left to send.
 */
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// Derives from JR_BaseResponseHead instead of ResponseGameHead, which most responses here use.
/// </summary>
[JR_MessageAttribute(messageCode = 220101, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetFriendResp : JR_BaseResponseHead
{
    // 好友信息
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<FriendInfo> friendInfoList;

    // 可赠送礼物跟好友等级对应序列
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<RewardGoodsInfo> rewardGoodsList;

    // 剩余免赠送礼物数量
    [JR_FieldAttribute(fieldIndex = 22)]
    public int freeNum;

    // 剩余默认赠送礼物数量
    [JR_FieldAttribute(fieldIndex = 23)]
    public int weekRewardNum;
}
