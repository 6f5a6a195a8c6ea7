/*
 * Request with no payload beyond the id and token header.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 120105, encrypt = true, autoRetry = false, waitResponse = true)]
public class FriendRequestListReq : RequestHead
{
}
