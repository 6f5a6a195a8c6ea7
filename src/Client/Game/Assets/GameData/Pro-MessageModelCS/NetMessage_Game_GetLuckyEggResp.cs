/*
 * Response with the player's eggs and, for each egg, a preview of the items it can yield.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 229001, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetLuckyEggResp : ResponseGameHead
{
    /// <summary>
    /// Basic info for each egg; the previews below describe their possible rewards.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<EggBasicInfo> eggList;

    // 彩蛋对应的奖励物品,杂货箱位置为物品可能随机到的位置
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<Egg_Preview_Info> eggPreviewInfoList;
}
