/*
 * Gives per-plant gem slot data from one shared instance. It loads the slot-opening table from
 * PersistenceGameData on the first request and caches it afterwards, and it answers "which gems
 * sit on this plant" by filtering UICutGemDataManager's shared gem list by plant id.
 */
using System.Collections.Generic;

public class PlantGemSlotManager
{
    static PlantGemSlotManager m_Instance;
    List<cap_gemstone_grid_open> m_GemSlotOpenInfoList;

    public static PlantGemSlotManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new PlantGemSlotManager();
        }

        return m_Instance;
    }

    public List<cap_gemstone_grid_open> GetGemSlotOpenInfoList()
    {
        // Loaded only once; later calls return the cached list even if the persisted data changes.
        if (m_GemSlotOpenInfoList == null)
        {
            m_GemSlotOpenInfoList = PersistenceGameData.GetInstance().GetGemSlotOpenInfoList();
        }

        return m_GemSlotOpenInfoList;
    }

    /// <summary>
    /// The returned list is new, but its UserGemInfo objects are the ones UICutGemDataManager
    /// holds, so changing them changes that manager's data.
    /// </summary>
    public List<UserGemInfo> GetPlayerGemstoneDetailInfoList(string playerPlantId)
    {
        List<UserGemInfo> list = new List<UserGemInfo>();

        List<UserGemInfo> userGemInfoList = UICutGemDataManager.GetInstance().GetPlayerGemInfoList();
        foreach (UserGemInfo info in userGemInfoList)
        {
            if (info.m_PlayerGemstoneDetailInfo.playerPlantId == playerPlantId)
            {
                list.Add(info);
            }
        }

        return list;
    }
}
