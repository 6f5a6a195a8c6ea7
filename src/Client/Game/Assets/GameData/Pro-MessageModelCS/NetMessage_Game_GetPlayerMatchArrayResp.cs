/*
 * Response with the player's arena lineup, the plant ids allowed in it, how the lineup is reset
 * and at what cost, and any plants that are not allowed.
 */
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// Pairs with request code 127005; resetPayType 0, 1 or 2 picks free, diamonds or deleting the
/// link.
/// </summary>
[JR_MessageAttribute(messageCode = 227005, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerMatchArrayResp : ResponseGameHead
{
    /// <summary>
    /// Lineup entries; fieldIndex 21 is skipped before availablePlantIdList.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<PlayerArrayInfo> palyerArrayInfoList;

    // 竞技场植物id列表
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<SimpleString> availablePlantIdList;

    // 重置阵容支付方式0：免费1：钻石2：删除链接
    [JR_FieldAttribute(fieldIndex = 23)]
    public byte resetPayType;

    // 重置阵容需要支付水晶/钻石数量，如果是删除链接使用0表示
    [JR_FieldAttribute(fieldIndex = 24)]
    public int resetPayMoney;

    // 非合法的植物
    [JR_FieldAttribute(fieldIndex = 25)]
    public List<IllegalPlantInfo> illegalPlantInfoList;
}
