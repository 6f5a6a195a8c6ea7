/*
 * Request with an empty payload, so only the header is sent.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121167, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivityProductListReq : RequestHead
{
}
