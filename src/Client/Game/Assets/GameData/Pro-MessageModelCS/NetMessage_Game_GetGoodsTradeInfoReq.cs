/*
 * Request for the details of one trade, looked up by the string tradeId.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 120110, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetGoodsTradeInfoReq : RequestHead
{
    // 交易ID
    [JR_FieldAttribute(fieldIndex = 20)]
    public string tradeId;
}
