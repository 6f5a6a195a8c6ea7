/*
 * Request with no payload beyond the id and token header.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 122014, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivityInstancesReq : RequestHead
{
}
