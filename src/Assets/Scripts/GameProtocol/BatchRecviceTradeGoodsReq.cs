/*
 * Request 120113 carrying trade ids as a SimpleString list, so several trades go in one message.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 120113, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchRecviceTradeGoodsReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public List<SimpleString> tradeIdList;

}
