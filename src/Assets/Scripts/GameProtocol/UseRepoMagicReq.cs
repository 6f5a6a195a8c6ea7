/*
 * Request with code 121105 that sends one integer magicId as field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121105, encrypt = true, autoRetry = false, waitResponse = true)]
public class UseRepoMagicReq : RequestHead
{
	[JR_Field(fieldIndex = 21)]
	public int magicId;

}
