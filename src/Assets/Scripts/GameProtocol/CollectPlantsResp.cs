/*
 * Response 221602 declaring no fields beyond ResponseGameHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221602, encrypt = true, autoRetry = false, waitResponse = true)]
public class CollectPlantsResp : ResponseGameHead
{
}
