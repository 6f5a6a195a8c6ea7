/*
 * Message with no header base class that carries one FriendInfo and sets waitResponse false.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 320106, encrypt = true, autoRetry = false, waitResponse = false)]
public class FriendRequestHandleNotify
{
	[JR_Field(fieldIndex = 20)]
	public FriendInfo friendInfo;

}
