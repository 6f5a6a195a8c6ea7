/*
 * Response holding one page of the honor-points leaderboard, with page count, page size, the
 * player's rank and the entries.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221122, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetHonorIntegrationListResp : ResponseGameHead
{
    // 总共多少页；排行榜总共20页，表示不是最后一页
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte totalPage;

    // 每页大小(1~20)
    [JR_FieldAttribute(fieldIndex = 22)]
    public byte pageSize;

    /// <summary>
    /// myRank is a short, so it can hold values up to 32767.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 23)]
    public short myRank;

    // 成就集信息
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<HonorIntegrationInfo> honorIntegrationList;
}
