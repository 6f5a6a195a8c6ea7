/*
 * Response describing recharge returns: whether the feature is open, total recharge, how many days
 * and how many diamonds are returned, the daily rate, and the activation and claim status for the
 * current day. activeStatus and awardStatus use 1 and 2, not 0 and 1 like isOpen.
 */
using TaltaNex.Network;

/// <summary>
/// Pairs with request code 121169; daysNum and currentDay are bytes, so they top out at 255.
/// </summary>
[JR_MessageAttribute(messageCode = 221169, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPlayerChargeReturnResp : ResponseGameHead
{
    // 是否开启充值返钻功能1-开启0-关闭
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte isOpen;

    // 歷史累積總充值金額
    [JR_FieldAttribute(fieldIndex = 22)]
    public int chargeNum;

    // 返钻總天數
    [JR_FieldAttribute(fieldIndex = 23)]
    public byte daysNum;

    // 每日返钻数量
    [JR_FieldAttribute(fieldIndex = 24)]
    public int perDayDiamondsNum;

    // 總返钻数量
    [JR_FieldAttribute(fieldIndex = 25)]
    public int totalDiamondsNum;

    // 每日返钻非激活状态下對應的倍率，非激活0.5倍不可领取，激活1倍可领取
    [JR_FieldAttribute(fieldIndex = 26)]
    public byte multiplyingPower;

    // 激活状态1：未激活 2：已激活
    [JR_FieldAttribute(fieldIndex = 27)]
    public byte activeStatus;

    // 领取状态1：未领取 2：已领取
    [JR_FieldAttribute(fieldIndex = 28)]
    public byte awardStatus;

    // 现在领取是返倍钻的第几天
    [JR_FieldAttribute(fieldIndex = 29)]
    public byte currentDay;
}
