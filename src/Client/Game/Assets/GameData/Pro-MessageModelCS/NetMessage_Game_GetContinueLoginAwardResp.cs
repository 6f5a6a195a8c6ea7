/*
 * Response to the continuous-login reward claim, giving the granted resources as a list of balance
 * entries.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221029, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetContinueLoginAwardResp : ResponseGameHead
{
    // 奖励资源
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<BalanceInfo> balanceInfo;
}
