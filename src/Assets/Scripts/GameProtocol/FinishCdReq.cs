/*
 * Request that names a refId at field 20 and a one-byte type at field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121043, encrypt = true, autoRetry = false, waitResponse = true)]
public class FinishCdReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int refId;

	[JR_Field(fieldIndex = 21)]
	public byte type;

}
