/*
 * Request 121142 declaring no fields beyond RequestHead; its reply code is 221142.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121142, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchReceiveTempGoodsReq : RequestHead
{
}
