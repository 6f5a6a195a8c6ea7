/*
 * Request with no payload beyond the id and token header fields.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121127, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivitiesInfoReq : RequestHead
{
}
