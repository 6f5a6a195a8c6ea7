/*
 * Response holding the player's mystery cave state as a single object.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 221301, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetMysteryCaveResp : ResponseGameHead
{
    /// <summary>
    /// The cave state is one object, not a list.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 21)]
    public PlayerMysteryCaveInfo playerMysteryCaveInfo;
}
