/*
 * Holds, in one lazily created shared instance, the role and attached-plant lists from the
 * merge-zone response, so the merge screen and its role and plant panels read the same data. The
 * lists stay null until they are set, and each set replaces the previous list reference.
 */
using System.Collections.Generic;

/// 合服数据管理
public class MergeZoneData
{
    public static MergeZoneData m_instance = null;

    /// 主服服务器列表
    private List<SimpleString> m_mergeZoneList = null;

    // 合服主角列表
    private List<MergePlayer> m_mergePlayerList = null;

    // 玩家宠物列表
    private List<PlayerAttachPlant> m_playerAttachPlantList = null;

    public List<SimpleString> MergeZoneList
    {
        get { return m_mergeZoneList; }
        set { m_mergeZoneList = value; }
    }

    public List<MergePlayer> MergePlayerList
    {
        get { return m_mergePlayerList; }
        set { m_mergePlayerList = value; }
    }

    public List<PlayerAttachPlant> PlayerAttachPlantList
    {
        get { return m_playerAttachPlantList; }
        set { m_playerAttachPlantList = value; }
    }

    public static MergeZoneData getInstance()
    {
        if(m_instance == null)
            m_instance = new MergeZoneData();
        return m_instance;
    }
}
