/*
 * Lazy singleton holding the player's learned skills as StudyedSkillDetailInfo entries, which are
 * looked up by skill id with a linear scan. The list stays null until SetStudyedSkillList or
 * AddSkillLevel first runs, and lookups return null until then.
 */
using System.Collections.Generic;
using UnityEngine;

public class StudySkillData
{
    private static StudySkillData m_instance;

	private List<StudyedSkillDetailInfo> m_skillList;
    public StudySkillData()
	{
	}

	public static StudySkillData getInstance()
	{
		if(m_instance == null)
		{
			m_instance = new StudySkillData();
		}
		return m_instance;
	}
	
	/// <summary>
	/// Returns null before any data has been set.
	/// </summary>
	public List<StudyedSkillDetailInfo> GetStudyedSkillList()
	{
		return m_skillList;
	}

	public StudyedSkillDetailInfo GetStudyedSkillInfoBySkillId(int skillId)
	{
		if(m_skillList == null)
		{
			return null;
		}

		foreach(StudyedSkillDetailInfo currentSkillInfo in m_skillList)
		{
			if(currentSkillInfo.m_plantSkill.skill_id == skillId)
			{
				return currentSkillInfo;
			}
		}

		return null;
	}

	/// <summary>
	/// Replaces the contents in place and keeps the same list object; an empty input leaves the
	/// list empty.
	/// </summary>
	public void SetStudyedSkillList(List<SkillInfo> skillList)
	{
		if(m_skillList == null)
		{
			m_skillList = new List<StudyedSkillDetailInfo>();
		}
		else if(m_skillList != null)
		{
			m_skillList.Clear();
		}

		foreach(SkillInfo item in skillList)
		{	
			StudyedSkillDetailInfo skillItem = new StudyedSkillDetailInfo();
			skillItem.SetSkillInfo(item);
			
			m_skillList.Add(skillItem);
		}
	}
	
	/// <summary>
	/// Raises the first matching skill's level by one, or adds the skill at level 1 if it is
	/// absent.
	/// </summary>
	public void AddSkillLevel(int skillId)
	{
		if(m_skillList == null)
		{
			m_skillList = new List<StudyedSkillDetailInfo>();
		}

		
		for(int i = 0; i < m_skillList.Count; i++)
		{
			if(m_skillList[i].m_plantSkill.skill_id == skillId)
			{
				m_skillList[i].m_skillInfo.skillLevel++;
				return ;
			}
		}
		
		SkillInfo item = new SkillInfo();
		item.skillId = skillId;
		item.skillLevel = 1;
		
		StudyedSkillDetailInfo skillItem = new StudyedSkillDetailInfo();
		skillItem.SetSkillInfo(item);
		
		m_skillList.Add(skillItem);
	}
}
