/*
 * SettleInfo ties a player id and one NPC's id, type and position to a list of DeltaAffect
 * changes.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class SettleInfo
{
	[JR_Field(fieldIndex = 1)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 2)]
	public int npcId;
	[JR_Field(fieldIndex = 3)]
	public byte npcType;
	[JR_Field(fieldIndex = 4)]
	public byte npcPos;
	[JR_Field(fieldIndex = 5)]
	public List<DeltaAffect> deltaAffectList;
}
