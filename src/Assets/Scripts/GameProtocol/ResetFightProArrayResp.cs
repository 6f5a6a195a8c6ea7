/*
 * Reply with code 221148 that adds no fields to ResponseGameHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221148, encrypt = true, autoRetry = false, waitResponse = true)]
public class ResetFightProArrayResp : ResponseGameHead
{
}
