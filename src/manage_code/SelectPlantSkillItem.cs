/*
 * Fills one row of the skill selection list with the name, family plus damage type, description,
 * icon and an equipped label. It masks the row when the skill cannot be equipped, and
 * getUnavailableTip returns the matching tip.
 */
using UnityEngine;

public class SelectPlantSkillItem : MonoBehaviour
{
	public UILabel skillName;
	public UILabel skillFamily;
	public UILabel skillDes;
	public UISprite bgLight;
	public UISprite bgFrame;
	public Transform skillIconParent;
	public UIButtonMessage messageScript;
	
	public UILabel equipedFlag;
	
	public GameObject unavailableMaskView;
	public UISprite unavailableTip;

	private string tip;
	public void initPlantSkillItem(StudyedSkillDetailInfo skill, bool isEquiped, int tipId, GameObject targetGo)
	{
		messageScript.target = targetGo;
		
		skillName.text = skill.m_plantSkill.skill_name;
		skillFamily.text = CommonFunc.GetPlantFamilyTextByFamily(skill.m_plantSkill.family)
			+ CommonFunc.GetSkillDamageTypeName(skill.m_plantSkill.skill_damage_type);
		skillDes.text = skill.m_plantSkill.skill_desc;
		skillName.color = CommonFunc.GetPlantFamilyColor(skill.m_plantSkill.family);
		bgLight.color = CommonFunc.GetPlantFamilyColor(skill.m_plantSkill.family);
		
		// The label is written only when the skill is equipped; otherwise it keeps its prefab
		// text.
		if(isEquiped)
		{
			equipedFlag.text = "已装备";
		}
		
		// tipId 0 hides the mask; 1 selects the first sprite and tip, and any other value selects
		// the second.
		if(tipId == 0)
		{
			unavailableMaskView.SetActive(false);
		}else
		{
			//prefix
			unavailableTip.spriteName = tipId == 1 ? "Text_Skill_CantEquiped_1" : "Text_Skill_CantEquiped_2";
			tip = tipId == 1 ? "当前宠物无法装备物理技能" : "当前宠物无法装备魔法技能";
		}
		
		
		GameObject icon = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode", skillIconParent, Vector3.zero);
		icon.GetComponent<IconNode>().initIconNode(skill.m_plantSkill.skill_icon, skill.m_skillInfo.skillLevel, 0);
	}
	
	public void switchSelectEffect(bool isSelected)
	{
		bgFrame.color = isSelected ? Color.green : Color.white;
	}
	
	public string getUnavailableTip()
	{
		return tip;
	}
}
