/*
 * Skill detail panel that fills its labels from a plant skill through SkillManager and sets up the
 * study or upgrade button. It subscribes to warehouse material changes for its lifetime, so the
 * upgrade cost text is recomputed for the skill last passed to SetInfo.
 */
using UnityEngine;

public class UIStudySkillDetailInfo : MonoBehaviour
{
    //技能等级 now
    public UILabel m_skillLevel;
    //技能描述
    public UILabel m_skillDesc;
    //下一级
    public UILabel m_skillNextLevel;
    //下一级描述
    public UILabel m_skillNextLevelDesc;        
    //技能名字
    public UILabel m_skillName;
    //升级消耗
    public UILabel m_updateDesc;
    //技能类型，主动或者被动
    public UILabel m_skillNature;
    //技能伤害类型，物理或者魔法
    public UILabel m_skillDamageType;
    
    public UIButton m_upgrade;
    
    public UILabel m_studyOrUpgrade;
    
    public UISprite m_titleBg;
    
    /// <summary>
    /// Holds the skill last passed to SetInfo; null means there is nothing to refresh.
    /// </summary>
    private cap_plant_skill m_plantSkill;    
    
    void Start ()
    {
        WarehouseMaterialData.GetInstance().AddNotify(ReflashUpdateDes);
    }
    
    void OnDestroy ()
    {
        WarehouseMaterialData.GetInstance().RemoveNotify(ReflashUpdateDes);
    }   
    
    public void ReflashUpdateDes()
    {
        // Material changes that arrive before any skill is set are ignored.
        if (m_plantSkill != null) {
            m_updateDesc.text = SkillManager.getInstance().GetSkillConsume(m_plantSkill);
        }        
    }
    
    public void DealStudyOrUpgradeBtn (int skillId, bool canShow) 
    {
    	if (SkillManager.getInstance().IsSkillStudyed (skillId)) {
    		m_studyOrUpgrade.text = "升  级";
    	} else {
    		m_studyOrUpgrade.text = "学  习";
    	}
    	
    	// When canShow is true, the button is enabled only if SkillManager allows study or
    	// upgrade. When canShow is false, the whole button is hidden.
    	if (canShow) {
    		m_upgrade.isEnabled = SkillManager.getInstance ().IsCanSkillStudyOrUpgrade (skillId);
    	} else {
    		m_upgrade.gameObject.SetActive (false);
    	}    	
    }
    
    public void SetInfo(cap_plant_skill plantSkill)
    {
    	this.m_plantSkill = plantSkill;
        // A null skill blanks every label, and the title background keeps its previous width.
        if (plantSkill == null)
        {
            this.m_skillLevel.text = string.Empty;
            this.m_skillDesc.text = string.Empty;
            this.m_skillNextLevel.text = string.Empty;
            this.m_skillNextLevelDesc.text = string.Empty;
            this.m_skillName.text = string.Empty;
            this.m_updateDesc.text = string.Empty;
            this.m_skillNature.text = string.Empty;
            this.m_skillDamageType.text = string.Empty;
        }
        else
        {
            this.m_skillLevel.text = SkillManager.getInstance().GetSkillLeveDescription(plantSkill);
			this.m_skillDesc.text = SkillManager.getInstance().GetSkillDescriptionBySkillId(plantSkill.skill_id);            
			this.m_skillNextLevel.text = SkillManager.getInstance().GetSkillNextLevelDescription(plantSkill);            
			this.m_skillNextLevelDesc.text = SkillManager.getInstance().GetSkillNextLevelDescriptionBySkillId(plantSkill.skill_id);
			this.m_skillName.text = plantSkill.skill_name;
            
           // Color markup is stripped so the measured width matches the plain name. The background
           // is then that width plus 69, so a name 100 wide gives a 169 by 35 background.
           m_skillName.text = CommonFunc.RemoveColorInfo (m_skillName.text);
           m_titleBg.transform.localScale = new Vector3 (CommonFunc.GetLabelXLength (m_skillName) + 69, 35, 1);  

           this.m_updateDesc.text = SkillManager.getInstance().GetSkillConsume(plantSkill);                           
            // Nature 1 shows STR_INITIATIVE_SKILL and any other value shows STR_UNACTIVE_SKILL,
            // both in the same highlight color.
            if (plantSkill.skill_nature == 1)
            {
                this.m_skillNature.text = "[f4d501]" + StringInfo.getString(StringInfo.STR_INITIATIVE_SKILL) + "[-]";
            }
            else
            {
                this.m_skillNature.text = "[f4d501]" + StringInfo.getString(StringInfo.STR_UNACTIVE_SKILL) + "[-]";
            }
            
            this.m_skillDamageType.text = SkillManager.getInstance().GetSkillDamageType(plantSkill);
        }
    }
}
