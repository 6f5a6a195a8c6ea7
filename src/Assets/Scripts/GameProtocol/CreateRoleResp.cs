/*
 * Response 221601 returning one PlayerInfo at index 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221601, encrypt = true, autoRetry = false, waitResponse = true)]
public class CreateRoleResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public PlayerInfo playerInfo;

}
