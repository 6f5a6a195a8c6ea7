/*
 * Response listing the player's gold ore entries.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221041, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGoldOreResp : ResponseGameHead
{
    /// <summary>
    /// One entry per gold ore.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<GoldOreInfo> golds;
}
