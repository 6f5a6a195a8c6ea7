/*
 * Tracks the player's stage progress, stage star grades and the two formation lists (array and
 * property array), and answers which stages and property slots are open. Mode 1 progress is a
 * single line: GetMaxClearInstanceId and getMaxClearStageId read it from the mode-1 record. Stage
 * availability, property unlocks and main-line checks compare against that line, using
 * PersistenceGameData for each instance's stage list. Other modes keep one record per instance.
 * SetPlayerArrayAndProperty can push the lists to SpriteHouseData, and getPropertyIncomeValue
 * combines property slots with plant stats from it into stat bonuses.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Stat bonuses from property slots. getPropertyIncomeValue fills it with whole numbers, because
/// each value passes through an int first.
/// </summary>
public class PropertyIncomeValue
{
    public float hp;
    public float physicalAttack;
    public float magicAttack;
    public float physicalDefence;
    public float magicDefence;
}

public class UserInstanceData : AutoUpdateBase
{
    private static UserInstanceData m_instance = null;
    private List<PlayerArrayInfo> m_PlayerArrayInfoList;
    private List<InstancesStageInfo> m_PlayerInstanceStageInfo;
    private List<PlayerPropertyArray> m_PlayerPropertyArrayInfoList;
    private List<InstancesStageGrade> m_InstancesStageGradeList;

    /// <summary>
    /// Only the array list and the stage list are created here. The property list and the grade
    /// list stay null until SetPlayerArrayAndProperty and SetInstancesStageGradeList run, and the
    /// methods that scan them need that first.
    /// </summary>
    private UserInstanceData()
    {
        m_PlayerArrayInfoList = new List<PlayerArrayInfo>();
        m_PlayerInstanceStageInfo = new List<InstancesStageInfo>();
    }

    public static UserInstanceData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UserInstanceData();
        }

        return m_instance;
    }

    public static void Destroy()
    {
        if (m_instance == null)
        {
            return;
        }

        Debug.Log("UserInstanceData destroy");
        m_instance = null;
    }

    public void SetPlayerInstanceStageData(List<InstancesStageInfo> playerInstanceStageInfo)
    {
        m_PlayerInstanceStageInfo = playerInstanceStageInfo;
    }
  
    /// <summary>
    /// Stores both lists by reference. When refreshPlantArrayInfo is true, SpriteHouseData also
    /// recomputes each plant's isArray code from them.
    /// </summary>
    public void SetPlayerArrayAndProperty(List<PlayerArrayInfo> arrayList, List<PlayerPropertyArray> propertyList, bool refreshPlantArrayInfo)
    {
        m_PlayerArrayInfoList = arrayList;
        m_PlayerPropertyArrayInfoList = propertyList;
        if (refreshPlantArrayInfo)
        {
            SpriteHouseData.GetInstance().RefreshPlantStateInfo(m_PlayerArrayInfoList, m_PlayerPropertyArrayInfoList);
        }
    }

    public void SetInstancesStageGradeList(List<InstancesStageGrade> instancesStageGrade)
    {
        m_InstancesStageGradeList = instancesStageGrade;
    }

    /// <summary>
    /// Sets the star level on the grade matching instance, stage and mode, or appends a new grade
    /// if none matches. Ids, mode and stars are cast to byte, so they must fit in 0..255.
    /// </summary>
    public void SetInstancesStageGradeStar(int instanceId, int stageId, int starLevel, int mode)
    {
        for (int i = 0; i < m_InstancesStageGradeList.Count; i++)
        {
            if (m_InstancesStageGradeList[i].instancesStageInfo.instancesInfo.instancesId == instanceId && m_InstancesStageGradeList[i].instancesStageInfo.stageId == stageId
                && m_InstancesStageGradeList[i].instancesStageInfo.instancesInfo.instancesMode == mode)
            {
                m_InstancesStageGradeList[i].starLevel = (byte)starLevel;
                return;
            }
        }

        InstancesStageGrade instancesStageGrade = new InstancesStageGrade();
        instancesStageGrade.starLevel = (byte)starLevel;
        instancesStageGrade.instancesStageInfo = new InstancesStageInfo();
        instancesStageGrade.instancesStageInfo.stageId = (byte)stageId;
        instancesStageGrade.instancesStageInfo.instancesInfo = new InstancesInfo();
        instancesStageGrade.instancesStageInfo.instancesInfo.instancesId = (byte)instanceId;
        instancesStageGrade.instancesStageInfo.instancesInfo.instancesMode = (byte)mode;
        m_InstancesStageGradeList.Add(instancesStageGrade);
    }

    public List<InstancesStageGrade> GetInstancesStageGradeList()
    {
        return m_InstancesStageGradeList;
    }

    /// <summary>
    /// Records a clear without ever moving progress backwards.
    /// </summary>
    public void SetStageClear(int instanceId, int stageId, int mode)
    {
        bool set = false;
        // Mode 1 keeps one progress point. A higher instance replaces both ids, and a higher stage
        // in the same instance raises the stage. Example: with record (3, 12), clearing (3, 14)
        // gives (3, 14), clearing (4, 1) gives (4, 1), and clearing (2, 20) leaves it unchanged.
        if (mode == 1)
        {
            foreach (InstancesStageInfo info in m_PlayerInstanceStageInfo)
            {
                if (info.instancesInfo.instancesMode == 1)
                {
                    set = true;
                    if (info.instancesInfo.instancesId < instanceId)
                    {
                        info.instancesInfo.instancesId = (byte)instanceId;
                        info.stageId = (byte)stageId;
                    }
                    else if (info.instancesInfo.instancesId == instanceId && info.stageId < stageId)
                    {
                        info.stageId = (byte)stageId;
                    }
                }
            }
        }
        else
        {
            // Other modes keep a record per instance and only ever raise its stage.
            foreach (InstancesStageInfo info in m_PlayerInstanceStageInfo)
            {
                if (info.instancesInfo.instancesId == instanceId && info.instancesInfo.instancesMode == mode)
                {
                    set = true;
                    if (info.stageId < stageId)
                        info.stageId = (byte)stageId;
                }
            }
        }
        
        // With no matching record, the clear is appended as a new record.
        if (!set)
        {
            InstancesInfo newInstancesInfo = new InstancesInfo();
            newInstancesInfo.instancesId = (byte)instanceId;
            newInstancesInfo.instancesMode = (byte)mode;
            InstancesStageInfo newInstancesStageInfo = new InstancesStageInfo();
            newInstancesStageInfo.instancesInfo = newInstancesInfo;
            newInstancesStageInfo.stageId = (byte)stageId;
            m_PlayerInstanceStageInfo.Add(newInstancesStageInfo);
        }
    }

    public List<PlayerArrayInfo> GetPlayerArray()
    {
        return m_PlayerArrayInfoList;
    }

    public List<PlayerPropertyArray> GetPlayerProperty()
    {
        return m_PlayerPropertyArrayInfoList;
    }

    /// <summary>
    /// A stage can be played once it is cleared or when it is the very next one.
    /// </summary>
    public bool IsStageAvailable(int instanceId, int stageId, int mode)
    {
        if (IsStageCleared(instanceId, stageId, mode) || IsStageNext(instanceId, stageId, mode))
        {
            return true;
        }
        return false;
    }

    public bool IsStageCleared(int instanceId, int stageId, int mode)
    {
        if (mode == 1)//闯关是通过instanceId+stageId来判断的
        {
            // Any stage of an earlier instance counts as cleared; within the current instance,
            // stages up to the max stage do. Example: with progress (3, 12), (2, 40) and (3, 12)
            // are cleared, but (3, 13) is not.
            int maxClearInstanceId = GetInstance().GetMaxClearInstanceId();
            if (maxClearInstanceId > instanceId)
            {
                return true;
            }
            int maxClearStageId = GetInstance().getMaxClearStageId();
            if (maxClearInstanceId == instanceId && maxClearStageId >= stageId)
            {
                return true;
            }
            return false;
        }

        // For other modes, the instance's record must have reached at least stageId.
        foreach (InstancesStageInfo info in m_PlayerInstanceStageInfo)
        {
            if (info.instancesInfo.instancesId == instanceId && info.instancesInfo.instancesMode == mode && info.stageId >= stageId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether stageId is the one stage to play next.
    /// </summary>
    public bool IsStageNext(int instanceId, int stageId, int mode)
    {
        if (mode == 1)
        {
            int maxClearInstanceId = GetInstance().GetMaxClearInstanceId();
            int maxClearStageId = GetInstance().getMaxClearStageId();
            // Example: progress (3, 12) makes (3, 13) next.
            if (maxClearInstanceId == instanceId && maxClearStageId + 1 == stageId)
            {
                return true;
            }
            // Crossing into the next instance needs the last mode-1 stage of the current instance
            // cleared and stageId to be the first stage of the new one. Both stage lists must be
            // non-empty for these indexes.
            if (maxClearInstanceId + 1 == instanceId)
            {
                List<cap_instance_stage> stageInfo1 = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(maxClearInstanceId, 1);
                cap_instance_stage infoItem1 = stageInfo1[stageInfo1.Count - 1];
                List<cap_instance_stage> stageInfo2 = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instanceId, 1);
                cap_instance_stage infoItem2 = stageInfo2[0];
                if (infoItem1.stage_id == maxClearStageId && infoItem2.stage_id == stageId)
                {
                    return true;
                }
            }
            return false;
        }

        // The first record for this instance and mode decides alone: only the stage right after
        // its stage is next.
        foreach (InstancesStageInfo info in m_PlayerInstanceStageInfo)
        {
            if (info.instancesInfo.instancesId == instanceId && info.instancesInfo.instancesMode == mode)
            {
                if (info.stageId + 1 == stageId)
                {
                    return true;
                }
                return false;
            }
        }
        // 如果是这个副本第一次打，判断关卡id是否为副本第一关
        List<cap_instance_stage> stageInfo = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instanceId, mode);
        // Reaching here means no record exists for this instance and mode; the stage list must be
        // non-empty for index 0.
        cap_instance_stage infoItem = stageInfo[0];
        if (infoItem.stage_id == stageId)
        {
            // 判断前一个副本是否通过
            int maxClearInstanceId = GetInstance().GetMaxClearInstanceId();
            int maxClearStageId = GetInstance().getMaxClearStageId();
            // The first stage of another mode opens once mode-1 progress is past this instance, or
            // sits on the last mode-1 stage of this same instance.
            if (maxClearInstanceId > instanceId)
            {
                return true;
            }
            List<cap_instance_stage> stageInfo1 = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instanceId, 1);
            if (maxClearInstanceId == instanceId && maxClearStageId == stageInfo1[stageInfo1.Count - 1].stage_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tells whether instanceId is the mode-1 instance in progress. It is true when progress is
    /// inside it and some stage follows the max cleared stage, or when progress sits at the
    /// previous instance's last stage. A null stage list gives false.
    /// </summary>
    public bool IsDoingInstanceId(int instanceId)
    {
        int maxClearInstanceId = GetInstance().GetMaxClearInstanceId();
        int maxClearStageId = GetInstance().getMaxClearStageId();
        List<cap_instance_stage> stageInfo = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instanceId, 1);
        if (stageInfo == null)
        {
            return false;
        }
        for (int n = 0; n < stageInfo.Count; n++)
        {
            if (maxClearInstanceId == instanceId && maxClearStageId + 1 == stageInfo[n].stage_id)
            {
                return true;
            }
            if (maxClearInstanceId == instanceId - 1)
            {
                stageInfo = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instanceId - 1, 1);
                if (stageInfo == null)
                {
                    return false;
                }
                cap_instance_stage infoItem1 = stageInfo[stageInfo.Count - 1];
                if (maxClearStageId == infoItem1.stage_id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Instance id of the last mode-1 record, or 1 when there is none. Together with
    /// getMaxClearStageId's default of 0, a fresh player sits at (1, 0), so stage 1 of instance 1
    /// is next.
    /// </summary>
    public int GetMaxClearInstanceId()
    {
        int maxClearInstanceId = 1;
        foreach (InstancesStageInfo info in m_PlayerInstanceStageInfo)
        {
            if (info.instancesInfo.instancesMode == 1)
            {
                maxClearInstanceId = info.instancesInfo.instancesId;
            }
        }
        return maxClearInstanceId;
    }

    /// <summary>
    /// Stage id of the last mode-1 record, or 0 when there is none.
    /// </summary>
    public int getMaxClearStageId()
    {
        int stageId = 0;
        foreach (InstancesStageInfo info in m_PlayerInstanceStageInfo)
        {
            if (info.instancesInfo.instancesMode == 1)
            {
                stageId = info.stageId;
            }
        }
        return stageId;
    }

    /// <summary>
    /// Types 1 and 2 allow only slot 5; any other type allows slots 1 to 9.
    /// </summary>
    public List<int> GetCanUsedPlayerArray(int type)
    {
        List<int> retval = new List<int>();
        if (type == 1 || type == 2)//闯关
        {
            retval.Add(5);
        }
        else//其他都能使用全部9个卡片位
        {
            retval.Add(1);
            retval.Add(2);
            retval.Add(3);
            retval.Add(4);
            retval.Add(5);
            retval.Add(6);
            retval.Add(7);
            retval.Add(8);
            retval.Add(9);
        }
        return retval;
    }

    /// <summary>
    /// Property types 1 to 5 open with mode-1 progress: past the limit's property_instance, or at
    /// that instance with property_stage reached. The two tests use &gt; and ==, so an item is
    /// never added twice. Example: limit (3, 10) opens at (4, 1) or (3, 10), but not at (3, 9). The
    /// result holds property_id values.
    /// </summary>
    public List<int> GetOpenPlayerPropertyType()
    {
        List<int> retval = new List<int>();
        List<const_property_limit> propertyInfo = new List<const_property_limit>();
        for (int i = 1; i < 6; i++)
        {
            const_property_limit item = PersistenceGameData.GetInstance().GetPropertyLimitInfoByType(i);
            if (this.GetMaxClearInstanceId() > item.property_instance)
            {
                propertyInfo.Add(item);
            }
            if (this.GetMaxClearInstanceId() == item.property_instance && getMaxClearStageId() >= item.property_stage)
            {
                propertyInfo.Add(item);
            }
        }
        foreach (const_property_limit item in propertyInfo)
        {
            retval.Add(item.property_id);
        }
        return retval;
    }

    /// <summary>
    /// Compares type against the property_id list, which is rebuilt on each call.
    /// </summary>
    public bool propertyOpened(int type)
    {
        bool retval = false;
        List<int> openPropertyType = GetOpenPlayerPropertyType();
        foreach (int t in openPropertyType)
        {
            if (type == t)
            {
                retval = true;
            }
        }
        return retval;
    }

    /// <summary>
    /// Matches on the template plant_id of plants sitting in property slots, so any copy of that
    /// plant counts; slot ids with no owned plant drop out in the lookup.
    /// </summary>
    public bool plantInProperty(int plantId)
    {
        List<string> idList = new List<string>();
        foreach (PlayerPropertyArray property in m_PlayerPropertyArrayInfoList)
        {
            idList.Add(property.playerPlantId);
        }
        List<user_plant> arrayPlants = SpriteHouseData.GetInstance().GetPlayerPlantListByPlantIdList(idList);
        bool exist = false;
        foreach (user_plant plant in arrayPlants)
        {
            if (plantId == plant.plantDetail.plant_id)
            {
                exist = true;
            }
        }
        return exist;
    }

    /// <summary>
    /// Matches the exact per-player plant id instead.
    /// </summary>
    public bool playerPlantInProperty(string playerPlantId)
    {
        foreach (PlayerPropertyArray property in m_PlayerPropertyArrayInfoList)
        {
            if (property.playerPlantId == playerPlantId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds one bonus per property type, 1 to 5 in that order; a closed type gives 0.
    /// </summary>
    public PropertyIncomeValue getPropertyIncomeValue()
    {
        List<int> incomeList = new List<int>(5);
        for (int i = 1; i < 6; i++)
        {
            if (!GetInstance().propertyOpened(i))
            {
                incomeList.Add(0);
            }
            else
            {
                float income = 0;
                foreach (PlayerPropertyArray info in m_PlayerPropertyArrayInfoList)
                {
                    // Only slots of this type that hold a plant count. The bonus is the plant's
                    // stat times the up rate for the slot's level; type 2 counts only plants with
                    // attack_attibute 1, and type 3 only those with 2. A later matching slot
                    // overwrites income instead of adding to it.
                    if (i == info.arrayType && info.playerPlantId != null && info.playerPlantId != string.Empty)
                    {
                        float incomeRatio = (float)PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(info.arrayType, info.arrayLevel).array_property_up_rate;
                        user_plant plant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(info.playerPlantId);
                        if (i == 1)
                            income = (float)plant.plantInfo.plantPropertyInfo.plantHp * incomeRatio;
                        if (i == 2 && plant.plantDetail.attack_attibute == 1)
                            income = (float)plant.plantInfo.plantPropertyInfo.plantAttack * incomeRatio;
                        if (i == 3 && plant.plantDetail.attack_attibute == 2)
                            income = (float)plant.plantInfo.plantPropertyInfo.plantAttack * incomeRatio;
                        if (i == 4)
                            income = (float)plant.plantInfo.plantPropertyInfo.plantPhysicalDefence * incomeRatio;
                        if (i == 5)
                            income = (float)plant.plantInfo.plantPropertyInfo.plantMagicDefence * incomeRatio;
                    }
                }
                // Truncated toward zero: hp 1234 with rate 0.1 gives 123.4, stored as 123.
                incomeList.Add((int)income);
            }
        }
        // incomeList gets exactly one entry per loop pass, so indexes 0 to 4 all exist.
        PropertyIncomeValue value = new PropertyIncomeValue();
        value.hp = (float)incomeList[0];
        value.physicalAttack = (float)incomeList[1];
        value.magicAttack = (float)incomeList[2];
        value.physicalDefence = (float)incomeList[3];
        value.magicDefence = (float)incomeList[4];
        return value;
    }
}
