/*
 * Materiallnfo holds a material id, its sell price and a short icon id.
 */
using TaltaNex.Network;

public class Materiallnfo
{
	[JR_Field (fieldIndex = 0)]
	public int materialId;
	[JR_Field (fieldIndex = 1)]
	public int materialSellPrice;
	[JR_Field (fieldIndex = 2)]
	public short materialIconId;
}
