/*
 * Response 221142 returning a TempGoodsInfo list at index 20.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221142, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchReceiveTempGoodsResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<TempGoodsInfo> goodsList;

}
