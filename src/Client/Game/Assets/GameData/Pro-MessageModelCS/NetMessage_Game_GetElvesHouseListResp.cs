/*
 * Response describing the plant house: how many grids are unlocked, and per-plant details, locks,
 * gem sockets, VIP data and appearance levels. These five lists use the same types as the
 * initial-info response at fieldIndex 26 and 35 to 39.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221110, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetElvesHouseListResp : ResponseGameHead
{
    // 已解锁的格子数
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte unlockGridsNum;

    // 植物信息详细列表
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<PlayerPlantDetailInfo> plantInfoList;
    /// <summary>
    /// Lock state for each plant.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 23)]
    public List<PlayerPlantLockedInfo> playerPlantLockedInfoList;
    /// <summary>
    /// Gem inlay data for each plant.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<PlayerPlantGemGridInfo> playerPlantGemGridInfoList;
    /// <summary>
    /// VIP data for each plant.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 25)]
    public List<PlayerPlantVipInfo> playerPlantVipInfoList;
    /// <summary>
    /// Appearance level data for each plant.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 26)]
    public List<PlayerPlantAdvanceInfo> playerPlantAdvanceInfoList;
}
