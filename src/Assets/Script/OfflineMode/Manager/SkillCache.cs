/*
 * Plain data holder pairing a skill id with its family.
 */
using UnityEngine;

public class TipedSkillInfo
{
	public TipedSkillInfo()
	{
		
	}
	//技能编号
	public int skillId;
	//职业归属
	public int family;
}
