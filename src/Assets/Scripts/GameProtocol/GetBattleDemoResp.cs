/*
 * Response that returns a single PKInfo at field 20 after the game header.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 222013, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetBattleDemoResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public PKInfo pkInfo;

}
