/*
 * Request that sends a zoneId at field 20 and a one-byte gender at field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121609, encrypt = true, autoRetry = false, waitResponse = true)]
public class GenNickNameReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int zoneId;

	[JR_Field(fieldIndex = 21)]
	public byte gender;

}
