using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221028, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetContinueLoginResp : ResponseGameHead
{
    // 当天是否可领取 1是 0否
    [JR_FieldAttribute(fieldIndex = 21)]
    public byte enableAward;

    // 当前连续登陆天数
    [JR_FieldAttribute(fieldIndex = 22)]
    public byte loginDays;

    // 奖励物品信息resourceType ：1、水晶石 2、魔法物品 3、形象物品 4、技能物品 15、经验 12、物质材料
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<ContinueLoginAwardInfo> awardPrize;
}
