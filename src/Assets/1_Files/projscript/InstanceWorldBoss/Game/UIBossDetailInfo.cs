/*
 * Boss panel that shows the boss icon, the boss name with a BOSS prefix, and a red state
 * description.
 */
using UnityEngine;

public class UIBossDetailInfo : MonoBehaviour {
	
	public UIIconManager m_bossIcon;
	
	public UILabel m_bossName;
	
	public UILabel m_bossState;
	
	//bossState 死亡不显示
	public string GetBossStateDes (int state)
	{		
		// States 1 to 4 map to four descriptions, and 0, negatives or anything above 4 fall
		// through to the dead text.
		if (state == 1) 
		{
			return "强壮";
		}
		else if (state == 2)
		{
			return "轻伤";
		}
		else if (state == 3)
		{
			return "重伤";
		}
		else if (state == 4)
		{
			return "濒危";
		}
		else 
		{
			return "已死";
		} 
	}
	
	public void SetInfo (string bossName, int bossState, int bossIconId)
	{
		m_bossName.text = bossName;					
		m_bossState.text = "当前状态：[ff0000]" + GetBossStateDes (bossState) + "[-]";
		m_bossName.text = "[ffd200]BOSS[-] " + bossName;

		m_bossIcon.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_ITEM, bossIconId);
	}
}
