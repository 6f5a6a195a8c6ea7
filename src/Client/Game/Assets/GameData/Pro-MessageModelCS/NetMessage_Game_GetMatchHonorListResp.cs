/*
 * Response listing the arena honor entries for the player.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 227004, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMatchHonorListResp : ResponseGameHead
{
    // 竞技场信息列表，距离为正数，表示可复仇对手，仅排名高的可以进攻排名低的
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<PlayerMatchHornorInfo> playerMatchHonorInfoList;
}
