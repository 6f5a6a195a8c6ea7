/*
 * Describes one gemstone by id, type byte, name and short icon id.
 */
using TaltaNex.Network;

public class GemstoneInfo
{
	[JR_Field(fieldIndex = 1)]
	public int gemId;
	[JR_Field(fieldIndex = 2)]
	public byte gemType;
	[JR_Field(fieldIndex = 3)]
	public string gemName;
	[JR_Field(fieldIndex = 4)]
	public short gemIcon;
}
