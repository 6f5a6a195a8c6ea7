/*
 * Two-key ascending IComparer for SkillSortInfo entries.
 */
using System.Collections.Generic;

//技能按学习所需的玩家等级从低到高排序，同等级按技能id
public class PlantSkillComparer : IComparer<SkillSortInfo> {

	public int Compare(SkillSortInfo x, SkillSortInfo y)
	{
		if (x.minStudyPlayerLevel != y.minStudyPlayerLevel)
		{
			return x.minStudyPlayerLevel.CompareTo(y.minStudyPlayerLevel);
		}
		// Reached only when levels match; equal ids here as well give 0.
		return x.plantSkill.skill_id.CompareTo(y.plantSkill.skill_id);
	}
}
