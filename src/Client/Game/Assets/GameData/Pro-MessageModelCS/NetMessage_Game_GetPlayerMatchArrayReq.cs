/*
 * Request for the player's lineup in one arena, chosen by matchId.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 127005, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerMatchArrayReq : RequestHead
{
    /// <summary>
    /// Arena id, as in the rank list request.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 20)]
    public string matchId;
}
