/*
 * Response listing the player's gemstones with their details.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221150, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGemResp : ResponseGameHead
{
    /// <summary>
    /// Same list type as the initial add-info response, where it sits at fieldIndex 22.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList;
}
