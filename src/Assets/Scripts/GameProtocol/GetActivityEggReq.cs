/*
 * Request with an empty payload, so only the header fields are sent.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 128001, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetActivityEggReq : RequestHead
{
}
