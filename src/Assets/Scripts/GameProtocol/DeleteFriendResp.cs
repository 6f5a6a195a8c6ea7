/*
 * Response 220107 declaring no fields beyond JR_BaseResponseHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 220107, encrypt = true, autoRetry = false, waitResponse = true)]
public class DeleteFriendResp : JR_BaseResponseHead
{
}
