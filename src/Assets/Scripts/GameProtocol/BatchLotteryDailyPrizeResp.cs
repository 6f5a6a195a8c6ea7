/*
 * Response 221172 returning a DailyLottery, a GoodsInfo list and a BalanceInfo list at indexes
 * 20–22.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 221172, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchLotteryDailyPrizeResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public DailyLottery dailyLottery;

	[JR_Field(fieldIndex = 21)]
	public List<GoodsInfo> goodsInfoList;

	[JR_Field(fieldIndex = 22)]
	public List<BalanceInfo> balanceInfoList;

}
