/*
 * Request with no payload beyond the id and token header.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 122013, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetBattleDemoReq : RequestHead
{
}
