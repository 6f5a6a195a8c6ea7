/*
 * Holds values for one NPC target inside BattleInfo's list, with nested ShowSkill and DeltaAffect
 * lists; its JR_Field indexes run 1 to 8 rather than from 20.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class AffectTargetNpc
{
	[JR_Field(fieldIndex=1)]
	public int playerInfoId;
	[JR_Field(fieldIndex=2)]
	public int npcId;
	[JR_Field(fieldIndex=3)]
	public byte npcType;
	[JR_Field(fieldIndex=4)]
	public byte npcPos;
	[JR_Field(fieldIndex=5)]
	public byte is_crit;
	[JR_Field(fieldIndex=6)]
	public List<ShowSkill> showSkillList;
	[JR_Field(fieldIndex=7)]
	public byte triggerPhysicalOrMaigcParry;
	[JR_Field(fieldIndex=8)]
	public List<DeltaAffect> deltaAffectList;

	public AffectTargetNpc()
	{
	}
}
