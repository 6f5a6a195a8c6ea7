/*
 * Pairs a skill record with the minimum player level needed to study it.
 */
using UnityEngine;

public class SkillSortInfo {
	
	public cap_plant_skill plantSkill;
	public int minStudyPlayerLevel;
}
