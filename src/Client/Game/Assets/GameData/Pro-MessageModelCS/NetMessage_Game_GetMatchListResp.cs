/*
 * Response with the available arenas and the diamond cost of extracting a PK lineup.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 227001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMatchListResp : ResponseGameHead
{
    /// <summary>
    /// One entry per arena; the matchId sent with the rank and lineup requests refers to one of
    /// these arenas.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<MatchInfo> matchList;

    // 竞技场提取pk阵容需要的钻石数
    [JR_FieldAttribute(fieldIndex = 21)]
    public int extractPkCostDiamond;
}
