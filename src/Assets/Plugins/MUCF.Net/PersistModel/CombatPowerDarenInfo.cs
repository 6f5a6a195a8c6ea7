/*
 * One ranking row that pairs a player's id and nickname with one plant's id, name, icon and level,
 * plus fightingCapacity and a rank held as a short.
 */
using TaltaNex.Network;

public class CombatPowerDarenInfo
{
	//玩家信息
	[JR_Field(fieldIndex = 1)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 2)]
	public string nickName;
	//神兽信息
	[JR_Field(fieldIndex = 3)]
	public int plantId;
	[JR_Field(fieldIndex = 4)]
	public string plantName;
	[JR_Field(fieldIndex = 5)]
	public short plantIconId;
	[JR_Field(fieldIndex = 6)]
	public short plantLevel;
	[JR_Field(fieldIndex = 7)]
	public int fightingCapacity;
	[JR_Field(fieldIndex = 8)]
	public short rank;
}
