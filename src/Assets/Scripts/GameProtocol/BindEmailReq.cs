/*
 * Request 100007, in a namespace of its own and built on JR_BaseRequestHead, sending userId, token
 * and email at indexes 20–22; its reply is 200007.
 */
using TaltaNex.Network;

namespace TaltaNex.Protocol.Request.UserInfo.Request
{
	[JR_Message(messageCode = 100007, encrypt = true, autoRetry = false, waitResponse = true)]
	public class BindEmailReq : JR_BaseRequestHead
	{
		[JR_Field(fieldIndex = 20)]
		public int userId;

		[JR_Field(fieldIndex = 21)]
		public string token;

		[JR_Field(fieldIndex = 22)]
		public string email;

	}
}
