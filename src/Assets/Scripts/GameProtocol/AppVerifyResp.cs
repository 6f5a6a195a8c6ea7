/*
 * Response 288402 to request 188402, declaring no fields beyond JR_BaseResponseHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 288402, encrypt = true, autoRetry = false, waitResponse = true)]
public class AppVerifyResp : JR_BaseResponseHead
{
}
