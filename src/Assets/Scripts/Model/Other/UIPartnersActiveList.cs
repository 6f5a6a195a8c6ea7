/*
 * Shows up to four partner indicators for a plant. SetInfo hides them all unless an array is
 * given, the plant is at max level, and it sits in the array or a property slot. Otherwise it
 * reads the plant's partner combinations and lights each indicator whose plants are all in the
 * array or a property slot. It then shifts the row to center the visible ones. The first flag
 * picks whether property membership comes from stored data or from the ManageArrayAndProperty
 * passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartnersActiveList : MonoBehaviour
{
    public List<UIPartnersStatus> m_PartnersStatusList;
    /// <summary>
    /// Set on every SetInfo call; IsInPlantProperty uses it when isFirst is false.
    /// </summary>
    ManageArrayAndProperty m_manageArrayAndProperty;
    void Start()
    {
    }

    bool IsInPlantProperty(int plantId, bool isFirst)
    {
        if (isFirst)
        {
            return UserInstanceData.GetInstance().plantInProperty(plantId);
        }
        else
        {
            return m_manageArrayAndProperty.plantInProperty(plantId);
        }
    }
    /// <summary>
    /// Each entry holds a player plant id, which is resolved to the owned plant and compared by
    /// plantInfo.plantId. The argument is therefore that id, not a player plant id.
    /// </summary>
    bool IsInPlantArray(int plantId, List<PlayerArrayInfo> plantArrays)
    {
        foreach (PlayerArrayInfo arrayInfo in plantArrays)
        {
            user_plant info = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(arrayInfo.player_plant_id);
            if (info.plantInfo.plantId == plantId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A combination is complete when every nonzero id among plant_id and partner_plant_id_1 to 6
    /// is in the array or a property slot. Zero ids are skipped, so an entry with all ids zero
    /// counts as complete.
    /// </summary>
    bool IsAllPartnerInPlantArray(cap_plant_partner_info partnerInfo, List<PlayerArrayInfo> plantArrays, bool isFirst)
    {
        if (partnerInfo.plant_id != 0)
        {
            if (!IsInPlantArray(partnerInfo.plant_id, plantArrays) && !IsInPlantProperty(partnerInfo.plant_id, isFirst))
            {
                return false;
            }
        }
        if (partnerInfo.partner_plant_id_1 != 0)
        {
            if (!IsInPlantArray(partnerInfo.partner_plant_id_1, plantArrays) && !IsInPlantProperty(partnerInfo.partner_plant_id_1, isFirst))
            {
                return false;
            }
        }
        if (partnerInfo.partner_plant_id_2 != 0)
        {
            if (!IsInPlantArray(partnerInfo.partner_plant_id_2, plantArrays) && !IsInPlantProperty(partnerInfo.partner_plant_id_2, isFirst))
            {
                return false;
            }
        }

        if (partnerInfo.partner_plant_id_3 != 0)
        {
            if (!IsInPlantArray(partnerInfo.partner_plant_id_3, plantArrays) && !IsInPlantProperty(partnerInfo.partner_plant_id_3, isFirst))
            {
                return false;
            }
        }
        if (partnerInfo.partner_plant_id_4 != 0)
        {
            if (!IsInPlantArray(partnerInfo.partner_plant_id_4, plantArrays) && !IsInPlantProperty(partnerInfo.partner_plant_id_4, isFirst))
            {
                return false;
            }
        }
        if (partnerInfo.partner_plant_id_5 != 0)
        {
            if (!IsInPlantArray(partnerInfo.partner_plant_id_5, plantArrays) && !IsInPlantProperty(partnerInfo.partner_plant_id_5, isFirst))
            {
                return false;
            }
        }
        if (partnerInfo.partner_plant_id_6 != 0)
        {
            if (!IsInPlantArray(partnerInfo.partner_plant_id_6, plantArrays) && !IsInPlantProperty(partnerInfo.partner_plant_id_6, isFirst))
            {
                return false;
            }
        }
        return true;
    }

    public void HideAllPartnersStatus()
    {
        // Touches exactly four entries, so the list needs at least four.
        for (int i = 0; i < 4; i++)
        {
            m_PartnersStatusList[i].gameObject.SetActive(false);
        }
    }

    public void SetInfo(int plantId, List<PlayerArrayInfo> plantArray, bool isMaxLevel, bool bIsInArrayOrProperty, ManageArrayAndProperty manageArrayAndProperty, bool first)
    {
        m_manageArrayAndProperty = manageArrayAndProperty;
        if (plantArray == null)
        {
            HideAllPartnersStatus();
            return;
        }

        if (!isMaxLevel)
        {
            HideAllPartnersStatus();
            return;
        }

        if (!bIsInArrayOrProperty)
        {
            HideAllPartnersStatus();
            return;
        }

        List<cap_plant_partner_info> partnerInfo = PersistenceGameData.GetInstance().GetPlantPartnerList(plantId);

        // Bounded by both counts. Unity's object check skips indicators that are destroyed or
        // unassigned.
        for (int i = 0; i < Mathf.Min(partnerInfo.Count, m_PartnersStatusList.Count); i++)
        {
            if (m_PartnersStatusList[i])
            {
                m_PartnersStatusList[i].gameObject.SetActive(true);
                if (IsAllPartnerInPlantArray(partnerInfo[i], plantArray, first) == true)
                {
                    m_PartnersStatusList[i].Select(true);
                }
                else
                {
                    m_PartnersStatusList[i].Select(false);
                }
            }
        }

        // Hides the indicators beyond the partner count; 2 combinations hide entries 2 and 3.
        if (partnerInfo.Count < 4)
        {
            for (int i = partnerInfo.Count; i < 4; i++)
            {
                m_PartnersStatusList[i].gameObject.SetActive(false);
            }
        }
        // Shifts x by 7 for each empty place, in integer math: 2 combinations give x 14, 1 gives
        // 21, and 4 or more give 0. Only x changes.
        int num = 4 - partnerInfo.Count;
        if (num < 0)
        {
            num = 0;
        }
        gameObject.transform.localPosition = new Vector3(num * 14 / 2, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
    }
}
