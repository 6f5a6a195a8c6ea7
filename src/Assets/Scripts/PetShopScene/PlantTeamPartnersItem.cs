/*
 * Fills one row of the partner popup with the partner group's name and description and up to six
 * partner plant names. Each non-zero partner id is looked up in the plant table and its name is
 * written to the matching child of m_plantNameList. The name is coloured green when the player
 * counts as having that plant, and grey otherwise. The two IsPlantShowGreen overloads make that
 * check: given a lineup or property manager they ask that object, and given null they fall back to
 * the player's global data.
 */
using System.Collections.Generic;
using TaltaNex;
using UnityEngine;

public class PlantTeamPartnersItem : MonoBehaviour
{
    public UILabel m_PartnersName;
    /// <summary>
    /// Needs at least six children, each with a UILabel, a UIPartnerNameClickItem and a
    /// BoxCollider; child k shows partner slot k+1.
    /// </summary>
    public Transform m_plantNameList;

    // 判断是否上阵是否开启装备
    private bool IsPlantShowGreen(ManagePlantArrayEx managerPlantArrayEx, int plantId)
    {
        if (managerPlantArrayEx == null)
        {
            if(SpriteHouseData.GetInstance().IsPlantExist(plantId))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        List<PlayerArrayInfo> playerArrayInfoList = managerPlantArrayEx.getPlantArrayInfo();
        foreach (PlayerArrayInfo info1 in playerArrayInfoList)
        {
            user_plant playerplant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(info1.player_plant_id);
            if (playerplant.plantInfo.plantId == plantId)
            {
                return true;
            }
        }

        return false;
    }

    // 判断上阵是否开启装备   
    private bool IsPlantShowGreen(ManageArrayAndProperty manageArrayAndProperty, int plantId)
    {
        // With no manager, UserInstanceData answers whether the plant is in property; otherwise
        // the given manager answers.
        if (manageArrayAndProperty == null)
        {
            return UserInstanceData.GetInstance().plantInProperty(plantId);
        }
        else
        {
            return manageArrayAndProperty.plantInProperty(plantId);
        }
    }

    /// <summary>
    /// Either manager may be null. PlantTeamPartnersLayer passes null for both, so the colours then
    /// depend only on ownership and UserInstanceData. The overload called is fixed by the parameter
    /// types, not by the values.
    /// </summary>
    public void SetInfo(bool isMaxLevel, cap_plant_partner_info info, ManagePlantArrayEx managerPlantArrayEx,ManageArrayAndProperty manageArrayAndProperty)
    {
        bool isHave = true;//伙伴是否全部拥有
        // Name and description are joined by five spaces.
        this.m_PartnersName.text = info.partner_name + "     " + info.partner_desc;

        if (IsPlantShowGreen(managerPlantArrayEx, info.plant_id) 
            || IsPlantShowGreen(manageArrayAndProperty, info.plant_id))
        {
        }
        else
        {
            isHave = false;
        }

        // A partner id of 0 marks an empty slot: its collider is disabled so the name can't be
        // clicked, and its label text is left unchanged.
        if (info.partner_plant_id_1 != 0)
        {
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(info.partner_plant_id_1);
            // The name is grey unless either check passes; because the test is an OR, a plant
            // counted by the lineup check or by the property check turns green.
            Color32 fontColor = new Color32(200, 200, 200, 255);
            if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_1) 
                || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_1))
            {
                fontColor = new Color32(0, 255, 0, 255);
            }
            else
            {
                isHave = false;
            }
            this.m_plantNameList.GetChild(0).GetComponent<UILabel>().color = fontColor;
            this.m_plantNameList.GetChild(0).GetComponent<UILabel>().text = plant.plant_name;
            // Gives the label's click handler the partner's plant id.
            this.m_plantNameList.GetChild(0).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_1;
        }
        else
        {
            this.m_plantNameList.GetChild(0).GetComponent<BoxCollider>().enabled = false;
        }

        // Slots 2 to 6 follow the same rules as slot 1, on children 1 to 5.
        if (info.partner_plant_id_2 != 0)
        {
            Color32 fontColor = new Color32(200, 200, 200, 255);
            if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_2) 
                || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_2))
            {
                fontColor = new Color32(0, 255, 0, 255);
            }
            else
            {
                isHave = false;
            }
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(info.partner_plant_id_2);
            this.m_plantNameList.GetChild(1).GetComponent<UILabel>().text = plant.plant_name;
            this.m_plantNameList.GetChild(1).GetComponent<UILabel>().color = fontColor;
            this.m_plantNameList.GetChild(1).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_2;
        }
        else
        {
            this.m_plantNameList.GetChild(1).GetComponent<BoxCollider>().enabled = false;
        }

        if (info.partner_plant_id_3 != 0)
        {
            Color32 fontColor = new Color32(200, 200, 200, 255);
            if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_3) 
                || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_3))
            {
                fontColor = new Color32(0, 255, 0, 255);
            }
            else
            {
                isHave = false;
            }
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(info.partner_plant_id_3);
            this.m_plantNameList.GetChild(2).GetComponent<UILabel>().text = plant.plant_name;
            this.m_plantNameList.GetChild(2).GetComponent<UILabel>().color = fontColor;
            this.m_plantNameList.GetChild(2).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_3;
        }
        else
        {
            this.m_plantNameList.GetChild(2).GetComponent<BoxCollider>().enabled = false;
        }

        if (info.partner_plant_id_4 != 0)
        {
            Color32 fontColor = new Color32(200, 200, 200, 255);
            if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_4) 
                || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_4))
            {
                fontColor = new Color32(0, 255, 0, 255);
            }
            else
            {
                isHave = false;
            }
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(info.partner_plant_id_4);
            this.m_plantNameList.GetChild(3).GetComponent<UILabel>().text = plant.plant_name;
            this.m_plantNameList.GetChild(3).GetComponent<UILabel>().color = fontColor;
            this.m_plantNameList.GetChild(3).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_4;
        }
        else
        {
            this.m_plantNameList.GetChild(3).GetComponent<BoxCollider>().enabled = false;
        }

        if (info.partner_plant_id_5 != 0)
        {
            Color32 fontColor = new Color32(200, 200, 200, 255);
            if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_5) 
                || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_5))
            {
                fontColor = new Color32(0, 255, 0, 255);
            }
            else
            {
                isHave = false;
            }
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(info.partner_plant_id_5);
            this.m_plantNameList.GetChild(4).GetComponent<UILabel>().text = plant.plant_name;
            this.m_plantNameList.GetChild(4).GetComponent<UILabel>().color = fontColor;
            this.m_plantNameList.GetChild(4).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_5;
        }
        else
        {
            this.m_plantNameList.GetChild(4).GetComponent<BoxCollider>().enabled = false;
        }

        if (info.partner_plant_id_6 != 0)
        {
            Color32 fontColor = new Color32(200, 200, 200, 255);
            if (IsPlantShowGreen(managerPlantArrayEx, info.partner_plant_id_6) 
                || IsPlantShowGreen(manageArrayAndProperty, info.partner_plant_id_6))
            {
                fontColor = new Color32(0, 255, 0, 255);
            }
            else
            {
                isHave = false;
            }
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(info.partner_plant_id_6);
            this.m_plantNameList.GetChild(5).GetComponent<UILabel>().text = plant.plant_name;
            this.m_plantNameList.GetChild(5).GetComponent<UILabel>().color = fontColor;
            this.m_plantNameList.GetChild(5).GetComponent<UIPartnerNameClickItem>().m_plantId = info.partner_plant_id_6;
        }
        else
        {
            this.m_plantNameList.GetChild(5).GetComponent<BoxCollider>().enabled = false;
        }

        if (!isMaxLevel)
        {
            isHave = false;
        }
    }
}
