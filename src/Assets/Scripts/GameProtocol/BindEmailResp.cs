/*
 * Response 200007, in its own namespace, with no fields beyond JR_BaseResponseHead.
 */
using TaltaNex.Network;

namespace TaltaNex.Protocol.Response.UserInfo.Response
{
	[JR_Message(messageCode = 200007, encrypt = true, autoRetry = false, waitResponse = true)]
	public class BindEmailResp : JR_BaseResponseHead
	{
	}
}
