/*
 * Icon and level label references for one skill icon cell.
 */
using UnityEngine;

public class SkillIconItem : MonoBehaviour {
	
	public UIIconManager m_icon;
	public UILabel m_level;
	
}
