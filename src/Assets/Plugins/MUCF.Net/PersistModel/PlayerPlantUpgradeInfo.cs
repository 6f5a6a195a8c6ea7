/*
 * The result of exp gain for one plant in an NPC position. It holds exp and expGap, effort exp,
 * level, an upgrade byte and a full PlantPropertyInfo, then the byte at index 10 and deltaExp as a
 * short.
 */
using TaltaNex.Network;

public class PlayerPlantUpgradeInfo
{
	[JR_Field(fieldIndex = 1)]
	public string playerPlantId;
	[JR_Field(fieldIndex = 2)]
	public int npcId;
	[JR_Field(fieldIndex = 3)]
	public byte npcPos;
	[JR_Field(fieldIndex = 4)]
	public int exp;
	[JR_Field(fieldIndex = 5)]
	public int expGap;
	[JR_Field(fieldIndex = 6)]
	public int effortExp;
	[JR_Field(fieldIndex = 7)]
	public short level;
	[JR_Field(fieldIndex = 8)]
	public byte isUpGrade;
	[JR_Field(fieldIndex = 9)]
	public PlantPropertyInfo plantProperty;

	//是否达到最大等级
	[JR_Field(fieldIndex = 10)]
	public byte isReachMaxLevel;
	[JR_Field(fieldIndex = 11)]
	public short deltaExp;
}
