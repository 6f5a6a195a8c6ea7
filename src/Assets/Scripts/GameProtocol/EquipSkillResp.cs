/*
 * Response 221132 declaring no fields beyond ResponseGameHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221132, encrypt = true, autoRetry = false, waitResponse = true)]
public class EquipSkillResp : ResponseGameHead
{
}
