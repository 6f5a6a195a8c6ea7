/*
 * Request 121141 sending packageId and packageNum as two ints; it is answered by 221141.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121141, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchOpenGiftPackageReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int packageId;

	[JR_Field(fieldIndex = 21)]
	public int packageNum;

}
