/*
 * Reply with code 221139 that reports costDiamond, diamondBegin and diamondEnd as integers,
 * followed by a SimpleString list, a BalanceInfo and a GoodsInfo, as fields 20 to 25.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221139, encrypt = true, autoRetry = false, waitResponse = true)]
public class ShakeDiamondResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public int costDiamond;

	[JR_Field(fieldIndex = 21)]
	public int diamondBegin;

	[JR_Field(fieldIndex = 22)]
	public int diamondEnd;

	[JR_Field(fieldIndex = 23)]
	public List<SimpleString> scrollMsgList;

	[JR_Field(fieldIndex = 24)]
	public BalanceInfo balanceInfo;

	[JR_Field(fieldIndex = 25)]
	public GoodsInfo goodsInfo;

}
