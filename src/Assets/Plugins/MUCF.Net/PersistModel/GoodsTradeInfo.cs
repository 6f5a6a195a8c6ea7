/*
 * GoodsTradeInfo describes one trade listing by string trade id, seller id and nickname, goods
 * count and name, and diamond cost. GoodsTradeRankInfo is a ranking row of player id, level,
 * nickname, head icon, tradeNum and VIP level. Both are indexed 20 to 25.
 */
using TaltaNex.Network;

public class GoodsTradeInfo
{
	[JR_Field(fieldIndex = 20)]
	public string tradeId;
	[JR_Field(fieldIndex = 21)]
	public int srcPlayerId;
	[JR_Field(fieldIndex = 22)]
	public string nickName;
	[JR_Field(fieldIndex = 23)]
	public int goodsNum;
	[JR_Field(fieldIndex = 24)]
	public string goodsName;
	[JR_Field(fieldIndex = 25)]
	public int costDiamond;
}

public class GoodsTradeRankInfo
{
	[JR_Field(fieldIndex = 20)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 21)]
	public short playerLevel;
	[JR_Field(fieldIndex = 22)]
	public string nickName;
	[JR_Field(fieldIndex = 23)]
	public short headIcon;
	[JR_Field(fieldIndex = 24)]
	public int tradeNum;
	[JR_Field(fieldIndex = 25)]
	public short vipLevel;
}
