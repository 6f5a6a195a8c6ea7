/*
 * Two-field data record tagged with JR_Field indices 20 and 21.
 */
using TaltaNex.Network;

public class BuffInfo
{
	[JR_Field(fieldIndex=20)]
	public byte buffType;
	[JR_Field(fieldIndex=21)]
	public short buffValue;

	public BuffInfo()
	{
	}
}
