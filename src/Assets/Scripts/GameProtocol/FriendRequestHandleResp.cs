/*
 * Reply carrying one FriendInfo on the base response head, without ResponseGameHead's fields 12 to
 * 15.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 220106, encrypt = true, autoRetry = false, waitResponse = true)]
public class FriendRequestHandleResp : JR_BaseResponseHead
{
	[JR_Field(fieldIndex = 20)]
	public FriendInfo friendInfo;

}
