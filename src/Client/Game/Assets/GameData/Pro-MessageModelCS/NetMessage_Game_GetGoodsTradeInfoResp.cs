/*
 * Response to the trade info request; it declares no fields beyond its base head.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 220110, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetGoodsTradeInfoResp : JR_BaseResponseHead
{

}
