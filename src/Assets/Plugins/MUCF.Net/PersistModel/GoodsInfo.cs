/*
 * One goods entry with id, name, icon, count and an isShow byte, indexed 10 to 14.
 */
using TaltaNex.Network;

public class GoodsInfo
{
	[JR_Field(fieldIndex = 10)]
	public int goodsId;
	[JR_Field(fieldIndex = 11)]
	public string goodsName;
	[JR_Field(fieldIndex = 12)]
	public int goodsIcon;
	[JR_Field(fieldIndex = 13)]
	public int goodsNum;
	[JR_Field(fieldIndex = 14)]
	public byte isShow;
}
