/*
 * Adds unlock cost labels and pay-type objects to the base skill panel.
 */
using UnityEngine;

public class PlantSkillUnlockInfo : PlantBaseSkillInfo {

	/// <summary>
	/// 解锁菜单所需钻石
	/// </summary>
	public UILabel m_diamondNum;
	public UILabel m_consumeSkillBookInfo;
	public GameObject[] m_payType;
	
}
