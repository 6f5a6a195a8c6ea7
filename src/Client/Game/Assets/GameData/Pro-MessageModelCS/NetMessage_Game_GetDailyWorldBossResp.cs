/*
 * Response listing today's world bosses, one basic-info entry per boss.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 227011, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetDailyWorldBossResp : ResponseGameHead
{
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<WorldBossBasicInfo> bossInfo;
}
