/*
 * Shows one skill cell in the study grid. The icon is always set; a learned skill shows its level
 * with a background, while an unlearned skill hides the level and shows a lock only when
 * IsCanSkillStudyOrUpgrade returns false. The passed skill is kept in m_cap_plant_skill.
 */
using UnityEngine;

public class StudySkillItem : MonoBehaviour {

	public UILabel m_skillLevel;
	public UISprite m_lock;
	public UIIconManager m_skillIcon;
	public UISprite m_levelBg;
    public cap_plant_skill m_cap_plant_skill;

    public void SetInfo(cap_plant_skill cap_plant_skill)
	{
        m_cap_plant_skill = cap_plant_skill;
		StudyedSkillDetailInfo info = StudySkillData.getInstance().GetStudyedSkillInfoBySkillId(cap_plant_skill.skill_id);
		if(info == null)
		{
			m_skillLevel.text = string.Empty;
			m_levelBg.gameObject.SetActive(false);
			bool isLock = SkillManager.getInstance().IsCanSkillStudyOrUpgrade(cap_plant_skill.skill_id);
			if(isLock)
			{
				m_lock.gameObject.SetActive(false);
			}
			else
			{
				m_lock.gameObject.SetActive(true);
			}
		}
		else
		{
			m_levelBg.gameObject.SetActive(true);
			m_skillLevel.text = "" + info.m_skillInfo.skillLevel;
			m_lock.gameObject.SetActive(false);
		}
        m_skillIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, cap_plant_skill.skill_icon);
	}

}
