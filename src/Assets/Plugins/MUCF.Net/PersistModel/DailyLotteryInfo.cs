/*
 * DailyLottery holds freeNum as a byte, the current draw count, the diamond cost, a list of
 * scrolling SimpleString messages and a list of DailyLotteryPrize entries, indexed 10 to 14. Each
 * prize gives goods id, name, icon, count and description, indexed 20 to 24.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class DailyLottery
{
	[JR_Field(fieldIndex = 10)]
	public byte freeNum;
	[JR_Field(fieldIndex = 11)]
	public int currentLotteryNum;
	[JR_Field(fieldIndex = 12)]
	public int costDiamond;
	[JR_Field(fieldIndex = 13)]
	public List<SimpleString> scrollMsgList;
	[JR_Field(fieldIndex = 14)]
	public List<DailyLotteryPrize> dailyLotteryPrizeList;
}

public class DailyLotteryPrize
{
	[JR_Field(fieldIndex = 20)]
	public int goodsRefId;
	[JR_Field(fieldIndex = 21)]
	public string goodsName;
	[JR_Field(fieldIndex = 22)]
	public short goodsIcon;
	[JR_Field(fieldIndex = 23)]
	public int goodsNum;
	[JR_Field(fieldIndex = 24)]
	public string goodsDesc;
}
