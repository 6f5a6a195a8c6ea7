/*
 * Response 220114 declaring no fields beyond JR_BaseResponseHead.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 220114, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchRefusedTradeGoodsResp : JR_BaseResponseHead
{
}
