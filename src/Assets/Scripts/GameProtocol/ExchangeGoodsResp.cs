/*
 * Encrypted response message that adds a list of GoodsInfo at field 20 to the game header fields.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221106, encrypt = true, autoRetry = false, waitResponse = true)]
public class ExchangeGoodsResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<GoodsInfo> goodsInfoList;

}
