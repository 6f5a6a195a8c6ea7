/*
 * Resets its menu group to item 0 on enable and on start; SetPayType stores the chosen pay index.
 */
using UnityEngine;

public class PlantSkillUpdateInfo : PlantBaseSkillInfo {

	public int m_payType;
	public MenuGroup m_group;
	public UILabel m_coinNum;
	public UILabel  m_diamondNum;
	void OnEnable()
	{
		m_group.SetNewSelectItem (0);
	}
	
	void Start()
	{
		m_group.SetNewSelectItem (0);
	}
	
	void SetPayType(int idx)
	{
		m_payType = idx;		
	}
}
