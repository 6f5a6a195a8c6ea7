/*
 * Response holding one page of the heroes leaderboard, with page count, page size, a rank value
 * and the entries.
 */
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// Pairs with request code 121119; totalPage and pageSize are bytes, so they range from 0 to 255.
/// </summary>
[JR_MessageAttribute(messageCode = 221119, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetHeroesListResp : ResponseGameHead
{
    // 总共多少页；排行榜总共20页
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte totalPage;

    // 每页大小(1~20)
    [JR_FieldAttribute(fieldIndex = 22)]
    public byte pageSize;

    // 第一名在第几页
    [JR_FieldAttribute(fieldIndex = 23)]
    public short myRank;

    // 英雄榜信息
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<HeroesListInfo> heroesList;
}
