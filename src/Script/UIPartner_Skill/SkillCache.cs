using UnityEngine;

public class SkillCacheContent {

	public cap_const_skill_affect plantSkillAffect;//store to draw skill view
	public cap_const_skill_affect plantNextSkillLevelAffect;//store to draw skill view
	public cap_plant_skill_study plantSkillStudy;//skill_book,coin,playerlevel
	
}

public class SkillCache {
	
	public static SkillCache m_instance;
	
	SkillCacheContent m_skillCacheContent = new SkillCacheContent();
	
	public int m_skillId;
	
	//if study skill success,need reflash
	public bool m_needReflash;
	
	public static SkillCache getInstance(){
		if(m_instance==null){
			m_instance = new SkillCache();
		}
		return m_instance;
	}
	
	//get data from db
	private void GetSkillCacheDataFromDB(int skillId){
		
		int studyedLevel = 0;
		StudyedSkillDetailInfo detailInfo = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(skillId);
		if(detailInfo==null){
			//not study this skill
			studyedLevel = 1;
		}else{
			//studyed,necessary get next level skill affect
			studyedLevel = detailInfo.m_skillInfo.skillLevel;
		}
		//get next level skill attribute affect 
		m_skillCacheContent.plantNextSkillLevelAffect = PersistenceGameData.GetInstance().getSkillAffect(skillId,studyedLevel+1);
		m_skillCacheContent.plantSkillAffect = PersistenceGameData.GetInstance().getSkillAffect (skillId, studyedLevel);


		
		if(detailInfo==null){
			//should get level is 1 because is the next
			m_skillCacheContent.plantSkillStudy = PersistenceGameData.GetInstance ().getPlantSkillStudyById (skillId, studyedLevel);
		}else{
			//if has studyed, will use next skill information.so should get the next studyed information
			m_skillCacheContent.plantSkillStudy = PersistenceGameData.GetInstance ().getPlantSkillStudyById (skillId, studyedLevel+1);
		}
	}

	public SkillCacheContent GetSkillCacheContent(int skillId){
		
		if(m_needReflash){
			m_needReflash = false;
			m_skillId = skillId;
			GetSkillCacheDataFromDB(m_skillId);
		}else{
			if(m_skillId!=skillId){
				m_skillId = skillId;
				GetSkillCacheDataFromDB(m_skillId);
			}
		}
		
		return m_skillCacheContent;
	}
	
	
}
