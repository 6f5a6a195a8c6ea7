/*
 * Request for the ranking of one arena, chosen by the string matchId.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 127003, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMatchRankListReq : RequestHead
{
    // 竞技场id
    [JR_FieldAttribute(fieldIndex = 20)]
    public string matchId;
}
