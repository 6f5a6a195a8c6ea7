/*
 * One value change made of a byte type code, an int amount and two byte flags.
 */
using TaltaNex.Network;

public class DeltaAffect
{
	[JR_Field(fieldIndex = 1)]
	public byte deltaType;
	[JR_Field(fieldIndex = 2)]
	public int deltaValue;
	[JR_Field(fieldIndex = 3)]
	public byte isShow;
	[JR_Field(fieldIndex = 4)]
	public byte affectHpType;

}
