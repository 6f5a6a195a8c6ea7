/*
 * Keeps one shared, in-memory copy of the player's gems and of the free cutting counts for each
 * cutting type, reached through GetInstance. Cutting results arrive through the
 * SetCurrentCutType... methods. These record the cut type, merge the incoming free-count entry and
 * put newly cut gems at the front of the gem list. A full load goes through SetPlayerGemstoneList.
 * Other code reads the same list back, filtered by plant, gem id or gem type, and changes entries
 * in place when gems are equipped or removed. Most writers end with OnDataChange, inherited from
 * AutoUpdateBase; ChangePlayerGemstone and ResetEquip change entries without calling it.
 */
using System.Collections.Generic;

public class UICutGemDataManager : AutoUpdateBase
{
    static UICutGemDataManager m_Instance;
    /// <summary>
    /// Gems in display order: cutting methods insert at index 0, so the newest cut gems come first.
    /// </summary>
    List<UserGemInfo> m_UserGemInfoList = new List<UserGemInfo>();
    /// <summary>
    /// One entry per cutting type is expected, matched on cutting_type; free_num is the count for
    /// that type.
    /// </summary>
    List<PlayerCuttingFreeTimes> m_PlayerCuttingFreeTimesList = new List<PlayerCuttingFreeTimes>();
    /// <summary>
    /// Gems of this type are skipped by the cutting paths and never reach m_UserGemInfoList through
    /// them.
    /// </summary>
    public static int GEM_TYPE_ABANDONED_MINE = 8;
    public static int GEM_TYPE_EXP = 7;
    public static int NORMAL_CUT = 1;
    public static int DIAMOND_CUT = 2;

    /// <summary>
    /// Static fields are initialised before any instance exists, so this default is
    /// CUT_TYPE_AGATE's value, 1.
    /// </summary>
    int m_CutOriginalGemType = CUT_TYPE_AGATE;
    public static int CUT_TYPE_AGATE = 1;
    public static int CUT_TYPE_JADITE = 2;
    public static int CUT_TYPE_CRYSTAL = 3;
    public static int CUT_TYPE_DIAMOND = 4;
    public static int CUT_TYPE_MAGIC = 5;

    /// <summary>
    /// Created on the first call and reused afterwards, so every caller shares the same lists.
    /// </summary>
    public static UICutGemDataManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new UICutGemDataManager();
        }

        return m_Instance;
    }

    /// <summary>
    /// Returns the live list, so changes a caller makes to it change this manager's state.
    /// </summary>
    public List<PlayerCuttingFreeTimes> GetFreeTime()
    {
        return m_PlayerCuttingFreeTimesList;
    }

    /// <summary>
    /// Returns free_num of the first NORMAL_CUT entry, or 0 when there is no such entry or the list
    /// is empty.
    /// </summary>
    public int GetCutGemFreeTime()
    {
        foreach (PlayerCuttingFreeTimes info in m_PlayerCuttingFreeTimesList)
        {
            if (info.cutting_type == NORMAL_CUT)
            {
                return info.free_num;
            }
        }

        return 0;
    }

    public int GetDiamondCutGemFreeTime()
    {
        foreach (PlayerCuttingFreeTimes info in m_PlayerCuttingFreeTimesList)
        {
            if (info.cutting_type == DIAMOND_CUT)
            {
                return info.free_num;
            }
        }

        return 0;
    }

    public int GetCurrentCutType()
    {
        return m_CutOriginalGemType;
    }

    /// <summary>
    /// Stores the caller's list itself, so the merge methods below later update that same list in
    /// place.
    /// </summary>
    public void SetCurrentCutTypeAndFreeTime(int cutType, List<PlayerCuttingFreeTimes> freeTimeList)
    {
        m_CutOriginalGemType = cutType;
        m_PlayerCuttingFreeTimesList = freeTimeList;
        OnDataChange();
    }

    /// <summary>
    /// Merges one entry: every entry with the same cutting_type gets the new free_num, and the
    /// entry is appended only when none matched. Example: with [{type 1, 3}], an incoming {type 1,
    /// 2} changes the 3 to 2, while an incoming {type 2, 5} is appended.
    /// </summary>
    public void SetCurrentCutTypeAndFreeTime(int cutType, PlayerCuttingFreeTimes playerCuttingFreeTimes)
    {
        m_CutOriginalGemType = cutType;
        bool flag = false;
        foreach (PlayerCuttingFreeTimes times in m_PlayerCuttingFreeTimesList)
        {
            if (times.cutting_type == playerCuttingFreeTimes.cutting_type)
            {
                times.free_num = playerCuttingFreeTimes.free_num;
                flag = true;
            }
        }

        if (!flag)
        {
            m_PlayerCuttingFreeTimesList.Add(playerCuttingFreeTimes);
        }
        OnDataChange();
    }

    /// <summary>
    /// Same merge as the overload above, plus the new gem is inserted at the front of the gem list
    /// unless it is an abandoned-mine gem.
    /// </summary>
    public void SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstone(int cutType, PlayerCuttingFreeTimes playerCuttingFreeTimes, PlayerGemstoneDetailInfo playerGemstoneDetailInfo)
    {
        m_CutOriginalGemType = cutType;
        bool flag = false;
        foreach (PlayerCuttingFreeTimes times in m_PlayerCuttingFreeTimesList)
        {
            if (times.cutting_type == playerCuttingFreeTimes.cutting_type)
            {
                times.free_num = playerCuttingFreeTimes.free_num;
                flag = true;
            }
        }

        if (!flag)
        {
            m_PlayerCuttingFreeTimesList.Add(playerCuttingFreeTimes);
        }

        if (playerGemstoneDetailInfo.gemType != GEM_TYPE_ABANDONED_MINE)
        {
            UserGemInfo info = new UserGemInfo(playerGemstoneDetailInfo);
            m_UserGemInfoList.Insert(0, info);            
        }

        OnDataChange();
    }

    /// <summary>
    /// Updates the free_num of matching entries, then appends the incoming entry, and puts the
    /// whole new batch of gems in front of the existing ones.
    /// </summary>
    public void SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstoneList(int cutType, PlayerCuttingFreeTimes playerCuttingFreeTimes, List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList)
    {
        m_CutOriginalGemType = cutType;
        foreach (PlayerCuttingFreeTimes times in m_PlayerCuttingFreeTimesList)
        {
            if (times.cutting_type == playerCuttingFreeTimes.cutting_type)
            {
                times.free_num = playerCuttingFreeTimes.free_num;
            }
        }
        m_PlayerCuttingFreeTimesList.Add(playerCuttingFreeTimes);
        AddPlayerGemstoneListToFront(playerGemstoneDetailInfoList);
        OnDataChange();
    }

    /// <summary>
    /// Walking backwards while inserting at index 0 keeps the batch's own order. Example: input [A,
    /// B, C] is inserted C, then B, then A, giving [A, B, C, older gems...]. Abandoned-mine gems
    /// are skipped.
    /// </summary>
    void AddPlayerGemstoneListToFront(List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList)
    {
        for (int i = playerGemstoneDetailInfoList.Count - 1; i >= 0; i--)
        {
            if (playerGemstoneDetailInfoList[i].gemType != GEM_TYPE_ABANDONED_MINE)
            {
                UserGemInfo info = new UserGemInfo(playerGemstoneDetailInfoList[i]);
                m_UserGemInfoList.Insert(0, info);
            }
        }
    }

    /// <summary>
    /// Appends in input order with no gem-type filter, so gems of every type are kept here.
    /// </summary>
    public void AddPlayerGemstoneList(List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList)
    {
        for (int i = 0; i < playerGemstoneDetailInfoList.Count; i++)
        {
            UserGemInfo userGemInfo = new UserGemInfo(playerGemstoneDetailInfoList[i]);
            m_UserGemInfoList.Add(userGemInfo);
        }
        OnDataChange();
    }

    /// <summary>
    /// Linear scan; the returned list is new, but it holds the same UserGemInfo objects as the
    /// stored list.
    /// </summary>
    public List<UserGemInfo> GetPlayerGemInfoListByPlayerPlantId(string playerPlantId)
    {
        List<UserGemInfo> list = new List<UserGemInfo>();

        foreach (UserGemInfo info in m_UserGemInfoList)
        {
            if (info.m_PlayerGemstoneDetailInfo.playerPlantId == playerPlantId)
            {
                list.Add(info);
            }
        }

        return list;
    }

    public int GetExpGemCount()
    {
        int count = 0;
        foreach (UserGemInfo info in m_UserGemInfoList)
        {
            if (info.m_PlayerGemstoneDetailInfo.gemType == GEM_TYPE_EXP)
            {
                count ++;
            }
        }

        return count ;
    }

    /// <summary>
    /// Returns the live list; PlantGemSlotManager reads and filters this same list.
    /// </summary>
    public List<UserGemInfo> GetPlayerGemInfoList()
    {      
        return m_UserGemInfoList;
    }

    /// <summary>
    /// Swaps in the new detail object for the first gem with the same playerGemId; an unknown id
    /// changes nothing, and no change notification is raised.
    /// </summary>
    public void ChangePlayerGemstone(PlayerGemstoneDetailInfo playerGemstoneDetailInfo)
    {
        foreach (UserGemInfo info in m_UserGemInfoList)
        {
            if (info.m_PlayerGemstoneDetailInfo.playerGemId == playerGemstoneDetailInfo.playerGemId)
            {
                info.m_PlayerGemstoneDetailInfo = playerGemstoneDetailInfo;
                return;
            }
        }
    }

    /// <summary>
    /// Removes only the first match. OnDataChange is still called when nothing matched.
    /// </summary>
    public void RemoveByPlayGemId(string playerGemId)
    {
        for (int i = 0; i < m_UserGemInfoList.Count; i++)
        {
            if (m_UserGemInfoList[i].m_PlayerGemstoneDetailInfo.playerGemId == playerGemId)
            {
                m_UserGemInfoList.RemoveAt(i);
                break;
            }
        }

        OnDataChange();
    }

    /// <summary>
    /// Each RemoveByPlayGemId call raises its own change notification, and one more is raised at
    /// the end.
    /// </summary>
    public void DelGemList(List<UserGemInfo> userGemInfoList)
    {
        for (int i = 0; i < userGemInfoList.Count; i++)
        {
            RemoveByPlayGemId(userGemInfoList[i].m_PlayerGemstoneDetailInfo.playerGemId);
        }

        OnDataChange();
    }

    /// <summary>
    /// AddPlayerGemstoneList already calls OnDataChange, so a full reload raises it twice.
    /// </summary>
    public void SetPlayerGemstoneList(List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList)
    {
        m_UserGemInfoList.Clear();
        AddPlayerGemstoneList(playerGemstoneDetailInfoList);
        OnDataChange();
    }

    /// <summary>
    /// A gem counts as equipped when its playerPlantId differs from string.Empty; an unknown id
    /// gives false.
    /// </summary>
    public bool IsGemEquip(string playerGemId)
    {
        foreach (UserGemInfo info in m_UserGemInfoList)
        {
            if (info.m_PlayerGemstoneDetailInfo.playerGemId == playerGemId)
            {
                return info.m_PlayerGemstoneDetailInfo.playerPlantId != string.Empty;
            }
        }

        return false;
    }

    /// <summary>
    /// Makes the given list the full set of gems on one plant. Gems listed there take this plant id
    /// and their listed pos; gems that were on this plant but are not listed get string.Empty and
    /// pos 0. Example: the plant holds g1 and g2, and the list is [g2 pos 3, g3 pos 1]. Then g2
    /// keeps the plant at pos 3, g3 moves to it at pos 1, and g1 is unequipped. No change
    /// notification is raised.
    /// </summary>
    public void ResetEquip(string playerPlantId, List<PlayerGemstoneDetailInfo> PlayerGemstoneDetailInfoList)
    {
        foreach (UserGemInfo info in m_UserGemInfoList)
        {
            bool flag = false;
            foreach (PlayerGemstoneDetailInfo infox in PlayerGemstoneDetailInfoList)
            {
                if (info.m_PlayerGemstoneDetailInfo.playerGemId == infox.playerGemId)
                {
                    info.m_PlayerGemstoneDetailInfo.playerPlantId = playerPlantId;
                    info.m_PlayerGemstoneDetailInfo.pos = infox.pos;
                    flag = true;
                }
            }

            if (!flag && info.m_PlayerGemstoneDetailInfo.playerPlantId == playerPlantId)
            {
                info.m_PlayerGemstoneDetailInfo.playerPlantId = string.Empty;
                info.m_PlayerGemstoneDetailInfo.pos = 0;
            }
        }
    }
}
