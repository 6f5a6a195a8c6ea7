/*
 * Response with a novice reward description, the reward items and the player's gemstones.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221165, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGameInitialAddInfoResp : ResponseGameHead
{
    /// <summary>
    /// Text describing the novice reward.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public string awardDesc;
    /// <summary>
    /// Items granted as the novice reward.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<NoviceAwardGoods> awardList;
    /// <summary>
    /// Same list type as GetPlayerGemResp, but here at fieldIndex 22 instead of 21.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList;
}
