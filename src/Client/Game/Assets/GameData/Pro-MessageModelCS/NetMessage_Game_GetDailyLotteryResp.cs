/*
 * Response to the daily lottery request, holding the lottery state and a byte that marks the last
 * free draw.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 221137, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetDailyLotteryResp : ResponseGameHead
{
    [JR_FieldAttribute(fieldIndex = 20)]
    public DailyLottery dailyLottery;

    // 1 已经最后一次免费抽取 0 不是
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte isLastLottery;
}
