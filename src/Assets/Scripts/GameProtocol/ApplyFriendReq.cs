/*
 * Request 120103 naming the target player by dstPlayerInfoId; its reply code is 220103.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 120103, encrypt = true, autoRetry = false, waitResponse = true)]
public class ApplyFriendReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int dstPlayerInfoId;

}
