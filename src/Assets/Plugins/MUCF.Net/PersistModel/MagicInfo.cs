/*
 * One magic item with id, icon id, type byte, sell price and buy balance, indexed 0 to 4.
 */
using TaltaNex.Network;

public class MagicInfo
{
	[JR_Field (fieldIndex = 0)]
	public int magicId;
	[JR_Field (fieldIndex = 1)]
	public short magicIconId;
	[JR_Field (fieldIndex = 2)]
	public byte magicType;
	[JR_Field (fieldIndex = 3)]
	public int magicSellPrice;
	[JR_Field (fieldIndex = 4)]
	public int magicBuyBalance;
}
