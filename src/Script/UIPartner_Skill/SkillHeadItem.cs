/*
 * References for one skill head cell: level, lock marker, icon and skill id.
 */
using UnityEngine;

public class SkillHeadItem : MonoBehaviour {

	public GameObject m_levelBg;
	public UILabel m_level;
	public GameObject m_lock;
	public UIIconManager m_skillIcon;
	public bool m_isLock;
	public int m_skillId;
}
