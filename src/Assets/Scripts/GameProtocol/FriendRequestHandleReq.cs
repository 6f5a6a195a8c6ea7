/*
 * Request that names a target player id at field 20 and a one-byte oper_type at field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 120106, encrypt = true, autoRetry = false, waitResponse = true)]
public class FriendRequestHandleReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int dstPlayerInfoId;

	[JR_Field(fieldIndex = 21)]
	public byte oper_type;

}
