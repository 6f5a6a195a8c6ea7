/*
 * Response 229003 carrying a GoodsInfo list in the field named lotteryPlantIdList, then a process
 * string and one BalanceInfo.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 229003, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchLuckyEggLotteryResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public List<GoodsInfo> lotteryPlantIdList;

	[JR_Field(fieldIndex = 21)]
	public string process;

	[JR_Field(fieldIndex = 22)]
	public BalanceInfo balanceInfo;

}
