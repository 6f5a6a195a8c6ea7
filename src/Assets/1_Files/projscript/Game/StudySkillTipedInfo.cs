/*
 * Lazily created singleton that tracks which plant skills the player has already been told are
 * learnable, plus four per-family flags saying a new tip is pending. AddTipedSkillId takes all
 * skills, drops those already studied or already tipped, and records those whose study entry
 * allows the current level. The first call only records them; later calls also raise the family
 * flag that isNeedTip and isFamilyNeedTip read and clearFamilyTip lowers.
 */
using System.Collections.Generic;

public class StudySkillTipedInfo 
{
	/// <summary>
	/// Stays false until the first AddTipedSkillId call, which records skills without raising any
	/// family flag.
	/// </summary>
	private bool m_initd = false;
	
    private static StudySkillTipedInfo instance = null;
    private List<TipedSkillInfo> m_tipedStudySkillList = new List<TipedSkillInfo>();
    private List<cap_plant_skill_study> m_plantSkillStudyList = new List<cap_plant_skill_study>();
    /// <summary>
    /// Four flags indexed by family: family 1 uses slot 0, family 2 slot 1, family 3 slot 2, and
    /// any other family slot 3.
    /// </summary>
    private List<bool> m_tipFamilyList = new List<bool> ();
    
    public StudySkillTipedInfo() 
    {    	    	    	    	
    }

    public static StudySkillTipedInfo getInstance()
    {
        if(instance == null)
        {
            instance = new StudySkillTipedInfo();
            // Init writes through the instance field, so it must run after the assignment above.
            instance.Init();
        }        
        return instance;
    }
    
    private void Init()
    {    	
    	// Fills the four slots that every flag accessor indexes directly; with fewer entries those
    	// accessors would throw.
    	instance.m_tipFamilyList.Add (false);
    	instance.m_tipFamilyList.Add (false);
    	instance.m_tipFamilyList.Add (false);
    	instance.m_tipFamilyList.Add (false);
    	    	
    	// The study requirements are read once here, with argument 1, and reused by every
    	// AddTipedSkillId call.
    	m_plantSkillStudyList = PersistenceGameData.GetInstance ().getPlantSkillStudyListByLevel (1);
    } 
    
     public bool isTipedSkill (int skillId) 
     {
     	foreach (TipedSkillInfo info in m_tipedStudySkillList) {
     		if (info.skillId == skillId) {
     			return true;
     		}	
     	}
     	
     	return false; 	
     }
     
     public List<cap_plant_skill> GetUnStudyedSkillList()
     {
     	//未学习的技能
     	List<cap_plant_skill> plantSkillList = PersistenceGameData.GetInstance ().getAllPlantSkillList ();
     	// Walks backwards so RemoveAt does not shift entries still to be visited. Skills that have
     	// studied info are removed from the list the persistence layer returned.
     	for (int i = plantSkillList.Count - 1; i >= 0; i --) {
     		StudyedSkillDetailInfo skillInfo = StudySkillData.getInstance ().GetStudyedSkillInfoBySkillId (plantSkillList [i].skill_id);
     		if (skillInfo == null) {
     			continue;
     		}
     		plantSkillList.RemoveAt (i);
     	}
     	
     	return plantSkillList;
     }
     
     public List<cap_plant_skill> GetUnTipedSkillList (List<cap_plant_skill> plantSkillList)
     {
     	// returnList is the same list object as the argument, so these removals also change the
     	// caller's list.
     	List<cap_plant_skill> returnList = plantSkillList;
     	//未提示的技能
     	for (int i = plantSkillList.Count - 1; i >= 0; i --) {
     		if (isTipedSkill (plantSkillList [i].skill_id)) {
     			returnList.RemoveAt (i);
     		}
     	}	
     	
     	return returnList;
     }
     
     private void ClearFireFamilyTipFlag ()
     {
     	m_tipFamilyList [1] = false;
     }
     
     private void ClearWindFamilyTipFlag ()
     {
     	m_tipFamilyList [0] = false;
     }
     
     private void ClearWaterFamilyTipFlag ()
     {
     	m_tipFamilyList [2] = false;
     }
     
     private void ClearCommonFamilyTipFlag ()
     {
     	m_tipFamilyList [3] = false;
     }
          
     public bool isNeedTip ()
     {
     	for (int i = 0; i < m_tipFamilyList.Count; i ++) {
     		if (m_tipFamilyList [i]) {
     			return true;
     		}
     	}
     	return false;
     }
     
     
    public void clearFamilyTip (int family)
    {
    	// Example: family 3 clears slot 2, while family 0 or 7 both clear the shared slot 3.
    	if (family == 1) {
    		ClearWindFamilyTipFlag ();
    	} else if (family == 3) {
    		ClearWaterFamilyTipFlag ();
    	} else if (family == 2) {
    		ClearFireFamilyTipFlag ();
    	} else {
    		ClearCommonFamilyTipFlag ();
    	}
    }
    
    public bool isFamilyNeedTip (int family) 
    {
    	if (family == 1) {
    		return m_tipFamilyList [0];
    	} else if (family == 3) {
    		return m_tipFamilyList [2];
    	} else if (family == 2) {
    		return m_tipFamilyList [1];
    	} else {
    		return m_tipFamilyList [3];
    	}
    }
    
    public void AddTipedSkillId ()
    {      
    	List<cap_plant_skill> plantSkillList = GetUnStudyedSkillList ();   
    	plantSkillList = GetUnTipedSkillList (plantSkillList);
    	    	    	
    	int m_playerLevel = UserData.GetInstance ().GetPlayerInfo ().level;
    	
    	// Skills already tipped are filtered out above, so each pass only sees skills not yet
    	// recorded. The first pass records everything already learnable without raising any flag.
    	if (!m_initd) {
    		foreach(cap_plant_skill cap in plantSkillList) {
     			foreach (cap_plant_skill_study study in m_plantSkillStudyList) {     	
     				// A skill qualifies when a study entry with its id has a minimum level at or
     				// below the player's. For example, at player level 10 a minimum of 8 qualifies
     				// and a minimum of 12 does not.
     				if (cap.skill_id == study.skill_id && study.study_player_min_level <= m_playerLevel) {
     					TipedSkillInfo tipInfo = new TipedSkillInfo ();
     					tipInfo.family = cap.family;
     					tipInfo.skillId = cap.skill_id;
     					m_tipedStudySkillList.Add (tipInfo);
     				} 
     			}
     		}  
     		
     		m_initd = true; 		
    	} else {
    		foreach(cap_plant_skill cap in plantSkillList) {
     			foreach (cap_plant_skill_study study in m_plantSkillStudyList) {     	
     				if (cap.skill_id == study.skill_id && study.study_player_min_level <= m_playerLevel) {
     					TipedSkillInfo tipInfo = new TipedSkillInfo ();
     					tipInfo.family = cap.family;
     					tipInfo.skillId = cap.skill_id;
     					m_tipedStudySkillList.Add (tipInfo);
     					if (tipInfo.family == 1) {
     						m_tipFamilyList [0] = true;
     					} else if (tipInfo.family == 3) {
     						m_tipFamilyList [2] = true;
     					} else if (tipInfo.family == 2) {
     						m_tipFamilyList [1] = true;
     					} else {
     						m_tipFamilyList [3] = true;
     					}
     				} 
     			}
     		}  
    	}    	    
    	
    }  
    
}
