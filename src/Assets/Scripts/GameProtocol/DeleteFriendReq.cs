/*
 * Request 120107 naming the player by dstPlayerInfoId; its reply is 220107.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 120107, encrypt = true, autoRetry = false, waitResponse = true)]
public class DeleteFriendReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int dstPlayerInfoId;

}
