/*
 * Request 127015 naming a boss by bossId; its reply is 227015.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 127015, encrypt = true, autoRetry = false, waitResponse = true)]
public class BattleCryReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int bossId;

}
