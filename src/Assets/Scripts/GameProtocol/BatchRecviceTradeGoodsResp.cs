/*
 * Response 220113 built on JR_BaseResponseHead, carrying a BalanceInfo list, goodsFreeNum as a
 * short and rewardNB as an int at indexes 20–22.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 220113, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchRecviceTradeGoodsResp : JR_BaseResponseHead
{
	[JR_Field(fieldIndex = 20)]
	public List<BalanceInfo> balanceInfoList;

	[JR_Field(fieldIndex = 21)]
	public short goodsFreeNum;

	[JR_Field(fieldIndex = 22)]
	public int rewardNB;

}
