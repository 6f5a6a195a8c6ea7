/*
 * Request that sends a single nickname string at field 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 120102, encrypt = true, autoRetry = false, waitResponse = true)]
public class FindFriendReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public string nickName;

}
