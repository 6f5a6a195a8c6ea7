/*
 * Request 120114 with the same shape as 120113: one SimpleString list of trade ids.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 120114, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchRefusedTradeGoodsReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public List<SimpleString> tradeIdList;

}
