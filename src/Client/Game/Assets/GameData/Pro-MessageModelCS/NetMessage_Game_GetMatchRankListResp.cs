/*
 * Response with the player's rank in one arena and the opponents near it, plus the player's
 * remaining free challenges, the latest PK result and win/loss history. The player should use up
 * the free challenges, checking that leftFreePkTimes is above 0, before starting manual PKs.
 */
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// Pairs with request code 127003; newPkResult takes 1, 2 or 3 for win, loss or draw.
/// </summary>
[JR_MessageAttribute(messageCode = 227003, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMatchRankListResp : ResponseGameHead
{
    // 竞技场排名
    [JR_FieldAttribute(fieldIndex = 20)]
    public int rank;

    // 竞技场信息列表，距离为正数，表示可复仇对手，仅排名高的可以进攻排名低的
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<PlayerMatchRank> playerMatchRankList;

    // 竞技场植物ID列表
    [JR_FieldAttribute(fieldIndex = 22)]
    public string matchPlantName;

    // 自己自动挑战剩余次数,被动普挑战PK之前判断是否大于0优先先挑战消耗掉，然后再手动进行PK
    [JR_FieldAttribute(fieldIndex = 23)]
    public short leftFreePkTimes;

    // 最近一场的PK结果
    // 1 胜利
    // 2 失败
    // 3 平局
    [JR_FieldAttribute(fieldIndex = 24)]
    public byte newPkResult;

    // 天、周、月、总的pk胜负记录
    [JR_FieldAttribute(fieldIndex = 25)]
    public List<PvpHistoryResult> pvpHistPkList;

    // 按天汇总合并字段
    [JR_FieldAttribute(fieldIndex = 26)]
    public PVPDailyAggregate pvpDailyAggregate;
}
