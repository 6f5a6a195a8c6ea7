/*
 * Holds UI references plus the skill id and level for a skill detail panel; subclasses add unlock
 * or upgrade fields.
 */
using UnityEngine;

public class PlantBaseSkillInfo : MonoBehaviour {

	public UILabel m_skillName;
	public UILabel m_skillDesc;
	public UIIconManager m_icon;
	public UILabel m_tipInfo;
	public UILabel m_levelLabel;
	public int m_skillId;
	public int m_level;
	public GameObject[] m_skillOperateType;	
	public UILabel m_operatorTipInfo;
	public UILabel m_title;	

}
