/*
 * Response 220103 to request 120103, with no fields beyond JR_BaseResponseHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 220103, encrypt = true, autoRetry = false, waitResponse = true)]
public class ApplyFriendResp : JR_BaseResponseHead
{
}
