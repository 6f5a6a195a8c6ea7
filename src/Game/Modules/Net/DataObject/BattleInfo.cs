/*
 * Bundles an Attacker with lists of SkillBuffEffect and AffectTargetNpc entries, tagged 20 to 22.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class BattleInfo
{
	[JR_Field(fieldIndex=20)]
	public Attacker attacker;
	[JR_Field(fieldIndex=21)]
	public List<SkillBuffEffect> buffList;
	[JR_Field(fieldIndex=22)]
	public List<AffectTargetNpc> affectTargetNpcList;

	public BattleInfo()
	{
	}
}
