/*
 * Response describing the cornucopia offer: whether it is shown, how many were bought, its active
 * window and reward-claim deadline, and the tiers in index order.
 */
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// The three long time fields are in seconds, so multiply by 1000 before comparing them with a
/// millisecond clock.
/// </summary>
[JR_MessageAttribute(messageCode = 221162, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetCornucopiaInfoBuyResp : ResponseGameHead
{
    // 是否显示聚宝盆 1-显示 0-隐藏
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte active;

    // 已经购买聚宝盆次数
    [JR_FieldAttribute(fieldIndex = 22)]
    public int purchasedCornucopia;

    // 活动开始日期 单位：秒
    [JR_FieldAttribute(fieldIndex = 23)]
    public long cornucopiaStartTime;

    // 活动结束日期 单位：秒
    [JR_FieldAttribute(fieldIndex = 24)]
    public long cornucopiaEndTime;

    // 奖品领取到期时间 单位：秒
    [JR_FieldAttribute(fieldIndex = 25)]
    public long awardExpireTime;

    // 聚宝盆档位列表：数组：index按下标从0开始
    [JR_FieldAttribute(fieldIndex = 26)]
    public List<CornucopiaInfo> cornucopiaList;
}
