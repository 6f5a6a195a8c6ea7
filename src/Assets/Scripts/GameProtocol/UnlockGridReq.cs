/*
 * Request with code 121103 that sends a byte unlockNum and an integer repoType.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121103, encrypt = true, autoRetry = false, waitResponse = true)]
public class UnlockGridReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public byte unlockNum;

	[JR_Field(fieldIndex = 22)]
	public int repoType;

}
