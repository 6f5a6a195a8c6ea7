/*
 * Tracks which player plants are locked as a list of PlayerPlantLockedInfo entries in one shared
 * instance. The list can be replaced whole through the property, and callers check, add and remove
 * entries by their playerPlantId string.
 */
using System.Collections.Generic;

public class PlayerPlantLockedData
{
	private static PlayerPlantLockedData m_instance = null;
	private List<PlayerPlantLockedInfo> m_playerLockedPlantList;
	
	public PlayerPlantLockedData()
	{
	}

	public static PlayerPlantLockedData getInstance()
	{
		if (m_instance == null)
		{
			m_instance = new PlayerPlantLockedData();
		}
		
		return m_instance;
	}

	public List<PlayerPlantLockedInfo> PlayerLockedPlantList
	{
		get
		{
			return m_playerLockedPlantList;
		}
		set
		{
			m_playerLockedPlantList = value;
		}
	}
	
	public bool plantBeLocked(string playerPlantId)
	{
		// A null list means no plant is locked.
		if (m_playerLockedPlantList != null)
		{
			foreach (PlayerPlantLockedInfo info in m_playerLockedPlantList)
			{
				if (playerPlantId == info.playerPlantId)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public void setPlantLocked(string playerPlantId)
	{
		PlayerPlantLockedInfo info = new PlayerPlantLockedInfo();
		info.playerPlantId = playerPlantId;
		info.locked = 1;
		if (m_playerLockedPlantList == null)
		{
			m_playerLockedPlantList = new List<PlayerPlantLockedInfo>();
		}
		// There is no duplicate check, so locking an already locked id adds a second entry.
		m_playerLockedPlantList.Add(info);
	}
	
	public void setPlantUnlocked(string playerPlantId)
	{
		if (m_playerLockedPlantList != null)
		{
			for (int i = 0; i < m_playerLockedPlantList.Count; i++)
			{
				if (playerPlantId == m_playerLockedPlantList[i].playerPlantId)
				{
					m_playerLockedPlantList.Remove(m_playerLockedPlantList[i]);
					// Steps back so the element that shifted into slot i is checked too; every
					// entry with the id is removed, duplicates included.
					i--;
				}
			}
		}	
	}
	

}
