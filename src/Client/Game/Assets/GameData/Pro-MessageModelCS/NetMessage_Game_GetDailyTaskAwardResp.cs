/*
 * Response to the daily task reward claim, with a success count and the granted resources.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221048, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetDailyTaskAwardResp : ResponseGameHead
{
    // 偷菜返回的成功次数
    [JR_FieldAttribute(fieldIndex = 20)]
    public int stealSuccess;
    /// <summary>
    /// Resources granted by the claim, one balance entry each.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<BalanceInfo> balanceInfo;
}
