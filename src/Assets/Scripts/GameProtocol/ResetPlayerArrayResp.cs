/*
 * Reply with code 222002 that has no fields and, like its request, is marked for automatic retry.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 222002, encrypt = true, autoRetry = true, waitResponse = true)]
public class ResetPlayerArrayResp : ResponseGameHead
{
}
