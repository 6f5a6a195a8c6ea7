/*
 * One ore slot with id, name, icon and level, the player levels that gate opening it and each
 * upgrade step, a status byte, and the cooldown left held as a long.
 */
using TaltaNex.Network;

public class GoldOreInfo
{
	[JR_Field(fieldIndex = 1)]
	public byte oreId;
	[JR_Field(fieldIndex = 2)]
	public string oreName;
	[JR_Field(fieldIndex = 3)]
	public int oreIconId;
	[JR_Field(fieldIndex = 4)]
	public byte oreLevel;
	[JR_Field(fieldIndex = 5)]
	public short openOrePlayerLevelLimit;
	[JR_Field(fieldIndex = 6)]
	public short upgradeOrePlayerLevelStepLimit;
	[JR_Field(fieldIndex = 7)]
	public byte oreStatus;
	[JR_Field(fieldIndex = 8)]
	public long oreCdLeftTime;
}
