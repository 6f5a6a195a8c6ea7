/*
 * Response carrying one page of the combat-power leaderboard: page count, page size, the player's
 * rank, the ranked entries, and rank-change records that run by index alongside that ranking.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221120, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetCombatPowerDarenListResp : ResponseGameHead
{
    // 总共多少页；排行榜总共20页,表示不是最后一页
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte totalPage;

    // 每页大小(1~20)
    [JR_FieldAttribute(fieldIndex = 22)]
    public byte pageSize;

    /// <summary>
    /// myRank is a short, so it can hold ranks up to 32767.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 23)]
    public short myRank;

    // 战力达人信息数组
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<CombatPowerDarenInfo> combatPowerDarenList;

    // 排名变化记录;数组index[0位置对应战力排行第1页第1名]
    [JR_FieldAttribute(fieldIndex = 25)]
    public List<SimpleInt> rankAdvanceList;
}
