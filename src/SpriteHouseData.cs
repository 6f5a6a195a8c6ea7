/*
 * Keeps the player's owned plants in memory as one shared object, along with per-plant advance
 * records, VIP plant info and two bonus ratios. SetPlayerPlantList builds the plant list from
 * server detail records. Later calls look plants up by playerPlantId, patch level, gem grid and
 * array status in place, or delete them. RefreshPlantStateInfo is called from
 * UserInstanceData.SetPlayerArrayAndProperty to recompute each plant's isArray code from the
 * current array and property lists. Getters return the stored lists themselves, so changes callers
 * make to them show up here.
 */
using System.Collections.Generic;

using UnityEngine;

public class SpriteHouseData : AutoUpdateBase
{
    /// <summary>
    /// Created lazily by GetInstance and dropped by Destroy; the next GetInstance after Destroy
    /// starts with empty lists and zero ratios.
    /// </summary>
    private static SpriteHouseData m_instance = null;
    /// <summary>
    /// Owned plants. SetPlayerPlantList replaces this list as a whole; everything else edits it in
    /// place, and most lookups scan it linearly by plantInfo.playerPlantId.
    /// </summary>
    private List<user_plant> m_PlantList = new List<user_plant>();
    private List<PlayerPlantVipInfo> m_vipPlantList = new List<PlayerPlantVipInfo>();
    private List<PlayerPlantAdvanceInfo> m_playerPlantAdvanceInfoList = new List<PlayerPlantAdvanceInfo>();
    /// <summary>
    /// Both ratios stay 0 until SetPlantBonusRatio runs.
    /// </summary>
    private float m_diffPlantBonusRatio = 0;
    private float m_samePlantBonusRatio = 0;
    //Constructor
    private SpriteHouseData()
    {
    }

    /// <summary>
    /// Updates this plant's advance record if one exists, otherwise appends a new one. A new record
    /// starts at advanceNum 1 with an empty SkillInfo, not at the advanceNum passed in; only an
    /// existing record takes advanceNum, cast to byte.
    /// </summary>
    public void SetNewAdvanceInfo(user_plant userPlant, int advanceNum, float additionProperty)
    {
        bool exist = false;
        // The break stops at the first record with this id, so any later record with the same id
        // stays untouched.
        foreach (PlayerPlantAdvanceInfo one in m_playerPlantAdvanceInfoList)
        {
            if(one.playerPlantId == userPlant.plantInfo.playerPlantId)
            {
                one.advanceNum = (byte)advanceNum;
                one.additionProperty = additionProperty;
                exist = true;
                break;
            }
        }
        if(exist == false)
        {
            PlayerPlantAdvanceInfo playerPlantAdvanceInfo = new PlayerPlantAdvanceInfo();
            playerPlantAdvanceInfo.additionProperty = additionProperty;
            playerPlantAdvanceInfo.advanceNum = 1;
            playerPlantAdvanceInfo.playerPlantId = userPlant.plantInfo.playerPlantId;
            playerPlantAdvanceInfo.skillInfo = new SkillInfo();
            m_playerPlantAdvanceInfoList.Add(playerPlantAdvanceInfo);
        }
    }

    /// <summary>
    /// Creates the object on first use; no locking guards the creation.
    /// </summary>
    public static SpriteHouseData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SpriteHouseData();
        }

        return m_instance;
    }

    /// <summary>
    /// Clears the shared reference so the next GetInstance builds a fresh object; when nothing
    /// exists it returns without logging.
    /// </summary>
    public static void Destroy()
    {
        if (m_instance == null)
        {
            return;
        }

        Debug.Log("SpriteHouseData destroy");
        m_instance = null;
    }

    /// <summary>
    /// Discards the old list and wraps each detail record in a user_plant, passing the whole gem
    /// grid list to every constructor; the order of infoList is kept. Lists obtained earlier
    /// through GetPlantList still point at the old list.
    /// </summary>
    public void SetPlayerPlantList(List<PlayerPlantDetailInfo> infoList, List<PlayerPlantGemGridInfo> playerPlantGemGridInfoList)
    {
        m_PlantList = new List<user_plant>();
        foreach (PlayerPlantDetailInfo plant in infoList)
        {
            user_plant userPlant = new user_plant(plant, playerPlantGemGridInfoList);
            m_PlantList.Add(userPlant);
        }
    }

    /// <summary>
    /// Returns plants in the order of plantIdList, taking the first plant that matches each id. Ids
    /// with no plant are skipped, and a repeated id yields the same plant again. Example: ids [b,
    /// x, a] with plants a and b stored gives [b, a]. Cost is ids times plants.
    /// </summary>
    public List<user_plant> GetPlayerPlantListByPlantIdList(List<string> plantIdList)
    {
        List<user_plant> retval = new List<user_plant>();
        for (int i = 0; i < plantIdList.Count; i++)
        {
            foreach (user_plant userPlant in m_PlantList)
            {
                if (userPlant.plantInfo.playerPlantId == plantIdList[i])
                {
                    retval.Add(userPlant);
                    break;
                }
            }
        }
        return retval;
    }

    /// <summary>
    /// Sets m_gemGridNum to 6 on every plant with this id; an unknown id changes nothing.
    /// </summary>
    public void ChangeGridNumByPlayerPlantId(string playerPlantId)
    {
        foreach (user_plant userPlant in m_PlantList)
        {
            if (userPlant.plantInfo.playerPlantId == playerPlantId)
            {
                userPlant.m_gemGridNum = 6;
            }
        }
    }

    /// <summary>
    /// Same matching as the string overload, reading playerPlantId from each IllegalPlantInfo.
    /// </summary>
    public List<user_plant> GetPlayerPlantListByPlantIdList(List<IllegalPlantInfo> plantIdList)
    {
        List<user_plant> retval = new List<user_plant>();
        for (int i = 0; i < plantIdList.Count; i++)
        {
            foreach (user_plant userPlant in m_PlantList)
            {
                if (userPlant.plantInfo.playerPlantId == plantIdList[i].playerPlantId)
                {
                    retval.Add(userPlant);
                    break;
                }
            }
        }
        return retval;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public List<user_plant> GetPlantList()
    {
        return m_PlantList;
    }

    /// <summary>
    /// Replaces the slot at idx and returns the live list; an idx outside 0..Count-1 throws
    /// ArgumentOutOfRangeException from the List indexer.
    /// </summary>
    public List<user_plant> SetUserPlantByIdx(int idx, user_plant plant)
    {
        m_PlantList[idx] = plant;
        return m_PlantList;
    }

    /// <summary>
    /// Returns the first plant with this id, or null when none matches, so callers must check the
    /// result.
    /// </summary>
    public user_plant GetUserPlantByPlayerPlantId(string playerPlantId)
    {
        foreach (user_plant userPlant in m_PlantList)
        {
            if (userPlant.plantInfo.playerPlantId == playerPlantId)
            {
                return userPlant;
            }
        }
        return null;
    }

    /// <summary>
    /// Copies exp, exp gap, effort exp and level onto every plant whose id matches an entry.
    /// Entries with no matching plant are ignored, and a later entry for the same id overwrites an
    /// earlier one.
    /// </summary>
    public void UpdatePlantsInfo(List<PlayerPlantUpgradeInfo> levelInfo)
    {
        for (int i = 0; i < levelInfo.Count; i++)
        {
            PlayerPlantUpgradeInfo level = levelInfo[i];
            foreach (user_plant userPlant in m_PlantList)
            {
                if (userPlant.plantInfo.playerPlantId == level.playerPlantId)
                {
                    userPlant.plantInfo.plantExp = level.exp;
                    userPlant.plantInfo.expGap = level.expGap;
                    userPlant.plantInfo.effortExp = level.effortExp;
                    userPlant.plantInfo.plantLevel = level.level;
                }
            }
        }
    }

    /// <summary>
    /// Same update as the overload above, from property-array exp records whose level field is
    /// plantLevel.
    /// </summary>
    public void UpdatePlantsInfo(List<PlayerPropertyArrayPlantExpInfo> detailInfo)
    {
        for (int i = 0; i < detailInfo.Count; i++)
        {
            PlayerPropertyArrayPlantExpInfo detail = detailInfo[i];
            foreach (user_plant userPlant in m_PlantList)
            {
                if (userPlant.plantInfo.playerPlantId == detail.playerPlantId)
                {
                    userPlant.plantInfo.plantExp = detail.plantExp;
                    userPlant.plantInfo.expGap = detail.expGap;
                    userPlant.plantInfo.effortExp = detail.effortExp;
                    userPlant.plantInfo.plantLevel = detail.plantLevel;
                }
            }
        }
    }

    /// <summary>
    /// Matches on the template plant_id from plantDetail, not the per-player playerPlantId, so it
    /// answers whether the player owns any copy of that plant.
    /// </summary>
    public bool IsPlantExist(int plantId)
    {
        foreach (user_plant userPlant in m_PlantList)
        {
            if (userPlant.plantDetail.plant_id == plantId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Recomputes every plant's isArray code in two passes from the array and property lists that
    /// UserInstanceData has just stored.
    /// </summary>
    public void RefreshPlantStateInfo(List<PlayerArrayInfo> arrayList, List<PlayerPropertyArray> propertyList)
    {
        // First pass: a plant in either match state is set to PLANT_STUTAS_IN_MATCH alone, and
        // every other plant is reset to 0, so membership from the previous lists does not carry
        // over.
        for (int n = 0; n < m_PlantList.Count; n++)
        {
            if (m_PlantList[n].plantInfo.isArray == user_plant.PLANT_STUTAS_IN_MATCH || m_PlantList[n].plantInfo.isArray == user_plant.PLANT_STUTAS_IN_PLANT_ARRAY_AND_IN_PLANT_MATCH)
            {
                m_PlantList[n].plantInfo.isArray = (byte)user_plant.PLANT_STUTAS_IN_MATCH;
            }
            else
            {
                m_PlantList[n].plantInfo.isArray = 0;
            }
        }

        // Second pass: a plant found in arrayList becomes 4 if its code is 2 and 1 otherwise; a
        // plant found in propertyList then becomes 3. The property check runs last, so 3 wins: a
        // plant with code 2 that is in both lists ends at 3, not 4.
        for (int i = 0; i < m_PlantList.Count; i++)
        {
            foreach (PlayerArrayInfo info1 in arrayList)
            {
                if (m_PlantList[i].plantInfo.playerPlantId == info1.player_plant_id)
                {
                    if (m_PlantList[i].plantInfo.isArray == 2)
                    {
                        m_PlantList[i].plantInfo.isArray = 4;
                    }
                    else
                    {
                        m_PlantList[i].plantInfo.isArray = 1;
                    }
                }
            }
            foreach (PlayerPropertyArray info2 in propertyList)
            {
                if (m_PlantList[i].plantInfo.playerPlantId == info2.playerPlantId)
                {
                    m_PlantList[i].plantInfo.isArray = 3;
                }
            }
        }
    }

    /// <summary>
    /// VIP卡片信息
    /// </summary>
    /// <returns></returns>
    public List<PlayerPlantVipInfo> getVipPlantList()
    {
        return this.m_vipPlantList;
    }
    /// <summary>
    /// Stores the caller's list by reference.
    /// </summary>
    public void setVipPlantList(List<PlayerPlantVipInfo> vipPlantList)
    {
        this.m_vipPlantList = vipPlantList;
    }

    /// <summary>
    /// Sets the skill info on the first advance record with this id. Nothing happens if no record
    /// exists, so SetNewAdvanceInfo or setPlayerPlantAdvanceInfoList must have added one first.
    /// </summary>
    public void setPlayerPlantAdvanceInfoListByPlayerPlantIdAndSkillInfo(string playerPlantId, SkillInfo skillInfo)
    {
        foreach (PlayerPlantAdvanceInfo info in m_playerPlantAdvanceInfoList)
        {
            if (info.playerPlantId == playerPlantId)
            {
                info.skillInfo = skillInfo;
                break;
            }
        }
    }

    /// <summary>
    /// Replaces the advance records by reference; a later SetNewAdvanceInfo appends to this same
    /// list.
    /// </summary>
    public void setPlayerPlantAdvanceInfoList(List<PlayerPlantAdvanceInfo> playerPlantAdvanceInfoList)
    {
        this.m_playerPlantAdvanceInfoList = playerPlantAdvanceInfoList;
    }

    /// <summary>
    /// Argument order is same first, diff second, the reverse of the field order above.
    /// </summary>
    public void SetPlantBonusRatio(float same, float diff)
    {
        m_diffPlantBonusRatio = diff;
        m_samePlantBonusRatio = same;
    }

    public float GetDiffPlantBonusRatio()
    {
        return m_diffPlantBonusRatio;
    }

    public float GetSamePlantBonusRatio()
    {
        return m_samePlantBonusRatio;
    }

    /// <summary>
    /// 获得玩家的上阵的进阶卡片情况
    /// </summary>
    /// <returns></returns>
    public List<PlayerPlantAdvanceInfo> getPlayerPlantAdvanceInfoList()
    {
        return this.m_playerPlantAdvanceInfoList;
    }

    /// <summary>
    /// Returns the other plants of the given family whose max_plant_process is at least 6; the
    /// plant with playerPlantId is left out even when it qualifies.
    /// </summary>
    public List<user_plant> getPlantByFamilyAndMaxProcess(int family, string playerPlantId)
    {
        List<user_plant> retval = new List<user_plant>();
        foreach (user_plant userPlant in m_PlantList)
        {
            if (userPlant.plantInfo.playerPlantId == playerPlantId)
            {
                continue;
            }
            if (family == userPlant.plantDetail.family && userPlant.plantDetail.max_plant_process >= 6)
            {
                retval.Add(userPlant);
            }
        }
        return retval;
    }

    /// <summary>
    /// Walks the list backwards so RemoveAt only shifts items that were already checked. Every
    /// plant whose id is in the list is removed, and unknown ids are ignored.
    /// </summary>
    public void DelPlantByPlayerPlantIdList(List<string> playerPlantIdList)
    {
        for (int i = m_PlantList.Count - 1; i >= 0; i--)
        {
            foreach (string playerPlantId in playerPlantIdList)
            {
                if (m_PlantList[i].plantInfo.playerPlantId == playerPlantId)
                {
                    m_PlantList.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
