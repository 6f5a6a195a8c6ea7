/*
 * Request 121163 naming a cornucopia by cornucopiaId; its reply is 221163.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121163, encrypt = true, autoRetry = false, waitResponse = true)]
public class BuyCornucopiaReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int cornucopiaId;

}
