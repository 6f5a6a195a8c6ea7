/*
 * Coordinates two tabs of a plant management screen, a battle array and a property layout, along
 * with a side panel that shows either plant info or partner items. selectTab decides which list,
 * UIMove and position scheme each drag call uses. Pressing an owned plant adds its cell to the
 * current tab's list. PlantRelease later swaps, replaces, places or rejects that cell, then
 * refreshes the side panel, the partner status of every cell and the listeners of
 * m_plantArrayChange. m_tabIdx, set by TabChange, separately decides whether the side panel shows
 * plant info or partners for m_CurrentSelectPlant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManageArrayAndProperty : MonoBehaviour
{

    /// <summary>
    /// Subscribers receive the summed fight value of the array and a tip string. PlantRelease
    /// always passes an empty tip.
    /// </summary>
    public delegate void PlantArrayChange(int totalPowerNum, string tip);

    [SerializeField]
    public ManagePlantArrayEx m_managePlantArrayEx;
    [HideInInspector]
    public GameObject m_array;

    [SerializeField]
    public ManageOwnedPlant m_manageOwnedPlant;
    
    public ManagePlantProperty m_managePlantProperty;
    [HideInInspector]
    public GameObject m_bottomTip;

    /// <summary>
    /// This field routes almost every method, choosing between the array side (plantArrayList,
    /// 0-based slots) and the property side (plantPropertyList, 1-based slots).
    /// </summary>
    public SelectTab selectTab;

    public TeamPlantInfoManager plantInfoManager;

    /// <summary>
    /// The plant last passed to desplayPlantInfo; it may be null. The side panel is rebuilt from it
    /// after each tab change or drop.
    /// </summary>
    private user_plant m_CurrentSelectPlant;

    /// <summary>
    /// An index of 0 means the side panel shows plant info. Any other value means it shows the
    /// partner list.
    /// </summary>
    private int m_tabIdx;

    public UIGrid m_partnersParent;

    public GameObject plantCellPrefab;

    public Camera mCamera;
    
    public GameObject lockIconPrefab;

    public UILabel m_partnerTip;


    public event PlantArrayChange m_plantArrayChange;


    public Camera GetCamera()
    {
        return mCamera;
    }


    /// <summary>
    /// An index of 0 selects the array tab and 1 selects the property tab. Any other index leaves
    /// selectTab unchanged but still hides the selection animation and refreshes partner status.
    /// </summary>
    void OnTabSelect(int idx)
    {
        if (idx == 0)
        {
            selectTab = SelectTab.PLANTARRAY;
            m_array.SetActive(true);
            m_bottomTip.SetActive(true);
        }
        else if (idx == 1)
        {
			GuideManager.getInstance().AddStep();
            selectTab = SelectTab.PROPERTY;
            m_array.SetActive(false);
            m_bottomTip.SetActive(false);
            // The update-property button is disabled when a plant is selected or the current move
            // is parented under the array view, so the upgrade cannot be used in those states.
            if (m_manageOwnedPlant.m_selectAnimObject != null || GetMove().GetUISelectAnimManager().GetParentTransform() == m_managePlantArrayEx.transform)
            {
                m_managePlantProperty.setUpdatePropertyButtonEnable(false);
            }
        }
        if (m_manageOwnedPlant.m_selectAnimObject != null)
        {
            GetMove().HideAnim();
        }
		// This call runs after selectTab has changed, so partner markers are refreshed on the
		// cells of the newly shown tab.
		ReflashPartnersStatus(selectTab);
    }

    void TabChange(int idx)
    {
        m_tabIdx = idx;
        if (idx == 0)
        {
            plantInfoManager.InitPlantInfo(m_CurrentSelectPlant, m_managePlantArrayEx.getPlantArrayInfo(), m_managePlantArrayEx.m_manageArrayAndProperty);
        }
        else
        {
			// Partners are built only when a plant is selected. The flag is true when the plant's
			// process has reached its maximum, which is passed on to each partner item.
			if(m_CurrentSelectPlant != null)
				CreatePartnersList(m_CurrentSelectPlant.plantInfo.plantId, m_CurrentSelectPlant.plantDetail.max_plant_process == m_CurrentSelectPlant.plantDetail.plant_process);
			else
				CommonFunc.DestroyAllChild(m_partnersParent.transform);
        }
    }


	void ReflashPartnersStatus (SelectTab tab)
	{

		List<GameObject> cells = new List<GameObject>();
		if(tab == SelectTab.PLANTARRAY)
		{
			// The empty list is replaced by a reference to the tab's own list. Every cell in it
			// must carry a ManagePlantCell.
			cells = m_managePlantArrayEx.plantArrayList;
		}else
		{
			cells = m_managePlantProperty.plantPropertyList;
		}
	 	foreach (GameObject cellItem in cells)
        {
            ManagePlantCell cellInfo = cellItem.GetComponent<ManagePlantCell>();
			cellInfo.ReflashPartners(this);
		}
	}

    /// <summary>
    /// Returns a placed cell to the owned list: the owned entry at the cell's stored position is
    /// re-enabled, the cell is removed from the current tab's list, and the object is destroyed.
    /// </summary>
    void plant_resume(GameObject plantCell)
    {
        ManagePlantCell cellInfo = plantCell.GetComponent<ManagePlantCell>();
        int position = cellInfo.GetInOwnedPlantListPos();
        string plantId;
        if (selectTab == SelectTab.PLANTARRAY)
        {
            plantId = cellInfo.GetArrayInfo().player_plant_id;
        }
        else
        {
            plantId = cellInfo.GetPropertyInfo().playerPlantId;
        }
        m_manageOwnedPlant.enablePlant(plantId, position);

        if (selectTab == SelectTab.PLANTARRAY)
        {
            m_managePlantArrayEx.plantArrayList.Remove(plantCell);
        }
        else
        {
            m_managePlantProperty.plantPropertyList.Remove(plantCell);
        }
        Destroy(plantCell);
    }

    void updateOwnPlantStatusWhenRelease(GameObject movingCell)
    {
        int position_inList = movingCell.GetComponent<ManagePlantCell>().GetInOwnedPlantListPos();
        string playerPlantId;
        if (selectTab == SelectTab.PLANTARRAY)
        {
            playerPlantId = movingCell.GetComponent<ManagePlantCell>().GetArrayInfo().player_plant_id;
            // The owned entry for the moving cell is marked as used by the array or by the
            // property layout, depending on the tab.
            m_manageOwnedPlant.resetPlantUnableReason(playerPlantId, position_inList, user_plant.PLANT_STUTAS_IN_PLANT_ARRAY);
        }
        else
        {
            playerPlantId = movingCell.GetComponent<ManagePlantCell>().GetPropertyInfo().playerPlantId;
            m_manageOwnedPlant.resetPlantUnableReason(playerPlantId, position_inList, user_plant.PLANT_STUTAS_IN_PROPERTY);
        }
    }


    /// <summary>
    /// Property types 1 to 5 are checked in turn. For each type, the income shown comes from the
    /// plant placed in that property slot if there is one; otherwise it comes from the player's own
    /// entry for that type. needToCreate becomes true once a placed plant is found. One
    /// PlayerPropertyArray instance is reused for all five types.
    /// </summary>
    void updatePropertyUpRate()
    {
        PlayerPropertyArray player_property_up = new PlayerPropertyArray();
        for (int i = 1; i < 6; i++)
        {
            bool needToCreate = false;
            player_property_up.arrayType = (byte)i;
            foreach (PlayerPropertyArray player_property in UserInstanceData.GetInstance().GetPlayerProperty())
            {
                if (player_property_up.arrayType == player_property.arrayType)
                {
                    player_property_up.arrayLevel = player_property.arrayLevel;
                }
            }
            foreach (PlayerPropertyArray plant_property in m_managePlantProperty.getPlantPropertyInfo())
            {
                if (plant_property.arrayType == player_property_up.arrayType)
                {
                    needToCreate = true;
                    m_managePlantProperty.setPropertyIncome(plant_property);
                    break;
                }
            }
            if (!needToCreate)
            {
                m_managePlantProperty.setPropertyIncome(player_property_up);
            }
        }
    }

    /// <summary>
    /// Changes the background of the matching owned-list cell. shouldPrepare is passed straight to
    /// changePlantCellBg.
    /// </summary>
    public void plant_prepare_resume(GameObject plantCell, bool shouldPrepare)
    {
        ManagePlantCell cellInfo = plantCell.GetComponent<ManagePlantCell>();
        int position = cellInfo.GetInOwnedPlantListPos();
        string plantId = string.Empty;
        if (selectTab == SelectTab.PLANTARRAY)
        {
            plantId = cellInfo.GetArrayInfo().player_plant_id;
        }
        else
        {
            plantId = cellInfo.GetPropertyInfo().playerPlantId;
        }
        m_manageOwnedPlant.changePlantCellBg(plantId, position, shouldPrepare);
    }

    public UIMove GetMove()
    {
        if (selectTab == SelectTab.PLANTARRAY)
        {
            return m_managePlantArrayEx.m_UIMove;
        }
        else
        {
            return m_managePlantProperty.m_UIMove;
        }
    }


    /// <summary>
    /// The pressed cell joins the current tab's list before it is dropped. As a result, the list
    /// count already includes the plant being dragged when PlantRelease runs.
    /// </summary>
    public void ownedPlantPressed(GameObject plantCell)
    {
        GetMove().ownedPlantPressed(plantCell);
        if (selectTab == SelectTab.PLANTARRAY)
        {
            m_managePlantArrayEx.plantArrayList.Add(plantCell);
        }
        else
        {
            m_managePlantProperty.plantPropertyList.Add(plantCell);
        }
    }

    public void ownedPlantReleased()
    {
        GetMove().OnPlantReleased(null);
    }


    public void P_PlantArrayChange(int totalPowerNum, string tip)
    {
        if (m_plantArrayChange != null)
        {
            m_plantArrayChange(totalPowerNum, tip);
        }
    }

    /// <summary>
    /// Each array entry is resolved to its user_plant by player plant id before its fight value is
    /// added to the sum.
    /// </summary>
    public int getTotalFightValue()
    {
        int sum = 0;
        foreach (PlayerArrayInfo plantArray in m_managePlantArrayEx.getPlantArrayInfo())
        {
            user_plant plantInfo = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(plantArray.player_plant_id);
            sum += CommonFunc.GetPlantFightValue(plantInfo);
        }
        return sum;
    }

    /// <summary>
    /// Returns true if any plant placed on the property tab has this plant_id. Player plant ids are
    /// resolved to plant details first.
    /// </summary>
    public bool plantInProperty(int plantId)
    {
        List<string> player_plant_id = new List<string>();
        foreach (PlayerPropertyArray plantInfo in m_managePlantProperty.getPlantPropertyInfo())
        {
            player_plant_id.Add(plantInfo.playerPlantId);
        }
        List<user_plant> plantInfoList = SpriteHouseData.GetInstance().GetPlayerPlantListByPlantIdList(player_plant_id);
        bool isInProperty = false;
        foreach (user_plant plantItem in plantInfoList)
        {
            if (plantId == plantItem.plantDetail.plant_id)
            {
                isInProperty = true;
            }
        }
        return isInProperty;
    }

    /// <summary>
    /// positionTo is the slot the cell was dropped on, or null when it was dropped outside every
    /// slot. positionFrom is the slot it came from, or null when it was dragged in from the owned
    /// list.
    /// </summary>
    public void PlantRelease(Transform positionTo, GameObject movingCell, Transform positionFrom)
    {
        GameObject plantCellNeedToBeRemoved = null;
        ManagePlantCell movingCellInfo = movingCell.GetComponent<ManagePlantCell>();
        if (positionTo != null)
        {
            int arrayPosition_from;
            int arrayPosition_to;
            if (selectTab == SelectTab.PLANTARRAY)
            {
                arrayPosition_from = movingCellInfo.GetArrayPosition();
                arrayPosition_to = m_managePlantArrayEx.cellTransforms.IndexOf(positionTo);
            }
            else
            {
                arrayPosition_from = movingCellInfo.getPropertyPositionAndLevel()[0];
                arrayPosition_to = m_managePlantProperty.cellTransforms.IndexOf(positionTo) + 1;

            }

            bool plantCellInplantArrayPosition = false;
            if (selectTab == SelectTab.PLANTARRAY)
            {
                foreach (GameObject plantItem in m_managePlantArrayEx.plantArrayList)
                {
                    ManagePlantCell plantItemInfo = plantItem.GetComponent<ManagePlantCell>();
                    if (arrayPosition_to == plantItemInfo.GetArrayPosition())
                    {
                        // When the target slot is occupied and the drag began from another slot,
                        // the two swap. The occupant moves to the source slot's position, is
                        // pushed 20 units forward in local z so it draws in front, and takes the
                        // source position number.
                        plantCellInplantArrayPosition = true;
                        if (positionFrom != null)
                        {
                            ManagePlantCell fromPlantInfo = positionFrom.GetComponent<ManagePlantCell>();
                            plantItem.transform.position = m_managePlantArrayEx.cellTransforms[fromPlantInfo.GetArrayPosition()].position;
                            plantItem.transform.localPosition += new Vector3(0f, 0f, -20f);
                            plantItemInfo.SetArrayPosition(arrayPosition_from);
                        }
                        else
                        {
                            // When the target slot is occupied and the plant came from the owned
                            // list, the occupant is chosen for removal so the new plant replaces
                            // it.
                            plantCellNeedToBeRemoved = plantItem;
                            updateOwnPlantStatusWhenRelease(movingCell);
                        }
                    }
                }
            }
            else
            {
                foreach (GameObject plantItem in m_managePlantProperty.plantPropertyList)
                {
                    ManagePlantCell plantItemInfo = plantItem.GetComponent<ManagePlantCell>();
                    if (arrayPosition_to == plantItemInfo.getPropertyPositionAndLevel()[0])
                    {
                        plantCellInplantArrayPosition = true;
                        if (positionFrom != null)
                        {
                            ManagePlantCell fromPlantInfo = positionFrom.GetComponent<ManagePlantCell>();
                            plantItem.transform.position = m_managePlantProperty.cellTransforms[fromPlantInfo.getPropertyPositionAndLevel()[0] - 1].position;
                            plantItem.transform.localPosition += new Vector3(0f, 0f, -20f);
                            Debug.LogError("arrayPosition_from==" + arrayPosition_from);

                            plantItemInfo.SetPropertyPositionAndLevel(arrayPosition_from, m_managePlantProperty.getPropertyLevelByType(arrayPosition_from));
                        }
                        else
                        {
                            plantCellNeedToBeRemoved = plantItem;
                            updateOwnPlantStatusWhenRelease(movingCell);
                        }
                    }
                }
            }


            List<string> player_plant_id = new List<string>();
            List<PlayerPlantVipInfo> plants_not_unlocked = new List<PlayerPlantVipInfo>();
            player_plant_id.Add(movingCellInfo.GetPlantInfo().plantInfo.playerPlantId);
            // The count includes the dragged cell, so it exceeds the maximum only on an overfill.
            // With a maximum of 5 and five plants already placed, a sixth makes the count 6 > 5,
            // and the drop is rejected unless it replaced an occupant. The check reads
            // plantArrayList on either tab.
            if (!plantCellInplantArrayPosition && m_managePlantArrayEx.plantArrayList.Count > m_managePlantArrayEx.playerPlantMaxNum)
            {
                Toast.showToast(StringInfo.getString(StringInfo.STR_PLANT_BATTLE_TEAM_NUM_ARRIVE_MAX_1) + m_managePlantArrayEx.playerPlantMaxNum + StringInfo.getString(StringInfo.STR_PLANT_BATTLE_TEAM_NUM_ARRIVE_MAX_2), ToastConfig.ToastShowLength.longLen);
                plantCellNeedToBeRemoved = movingCell;
                GetMove().HideAnim();
                m_manageOwnedPlant.updateSelectedPlantCellBg(movingCellInfo.GetInOwnedPlantListPos());
            }
            else if (!CommonFunc.checkVipPlantCanBeUsed(player_plant_id, plants_not_unlocked))
            {
                List<VIPDialogType> inwhichpart = new List<VIPDialogType>();
                foreach (string player_id in player_plant_id)
                {
                    bool isInArray = false;
                    foreach (PlayerArrayInfo playerArray in m_managePlantArrayEx.getPlantArrayInfo())
                    {
                        if (playerArray.player_plant_id == player_id)
                        {
                            inwhichpart.Add(VIPDialogType.inArray);
                            isInArray = true;
                            break;
                        }
                    }
                    if (!isInArray)
                    {
                        foreach (PlayerPropertyArray playerProperty in m_managePlantProperty.getPlantPropertyInfo())
                        {
                            if (playerProperty.playerPlantId == player_id)
                            {
                                inwhichpart.Add(VIPDialogType.inProperty);
                                break;
                            }
                        }
                    }
                }
                CommonFunc.showVipPlantDialog(plants_not_unlocked, inwhichpart);
                plantCellNeedToBeRemoved = movingCell;
                GetMove().HideAnim();
                m_manageOwnedPlant.updateSelectedPlantCellBg(movingCellInfo.GetInOwnedPlantListPos());
            }
            else
            {
                // A drop that passes both checks is placed on the target slot with the same
                // forward z offset. Its slot number is stored, and on the property tab that
                // property is selected and its update button enabled.
                movingCell.transform.position = positionTo.position;
                movingCell.transform.localPosition += new Vector3(0f, 0f, -20f);
                if (selectTab == SelectTab.PLANTARRAY)
                {
                    movingCellInfo.SetArrayPosition(arrayPosition_to);
                }
                else
                {
                    movingCellInfo.SetPropertyPositionAndLevel(arrayPosition_to, m_managePlantProperty.getPropertyLevelByType(arrayPosition_to));
                    m_managePlantProperty.setUpdatePropertyButtonEnable(true);
                    m_managePlantProperty.setCurrentSelectProperty(arrayPosition_to);
                }
                updateOwnPlantStatusWhenRelease(movingCell);
            }
        }
        else
        {
            plantCellNeedToBeRemoved = movingCell;
            if (selectTab == SelectTab.PROPERTY)
            {
                m_managePlantProperty.setUpdatePropertyButtonEnable(false);
            }
        }
        // At most one cell is removed per release: a replaced occupant, a rejected plant, or a
        // cell dropped outside the slots.
        if (plantCellNeedToBeRemoved != null)
        {
            plant_resume(plantCellNeedToBeRemoved);
        }

        

        if (selectTab == SelectTab.PROPERTY)
        {
            updatePropertyUpRate();
        }
        movingCell = null;
        // The side panel is refreshed for the current tab. ReflashPartnersList reuses the existing
        // partner items instead of recreating them.
        if (m_tabIdx == 0)
        {
            plantInfoManager.InitPlantInfo(m_CurrentSelectPlant, m_managePlantArrayEx.getPlantArrayInfo(), m_managePlantArrayEx.m_manageArrayAndProperty);
        }
        else
        {
			if(m_CurrentSelectPlant != null)
				ReflashPartnersList(m_CurrentSelectPlant.plantInfo.plantId, m_CurrentSelectPlant.plantDetail.max_plant_process == m_CurrentSelectPlant.plantDetail.plant_process);
			else
				CommonFunc.DestroyAllChild(m_partnersParent.transform);
        }
		ReflashPartnersStatus(selectTab);
        // Listeners are always told the new total fight value after a release, whatever its
        // outcome.
        P_PlantArrayChange(getTotalFightValue(), string.Empty);
		// During the guide, a drop from the owned list advances the guide only when the array
		// holds exactly 2 plants. Any other count shows a toast asking for two.
		if(positionFrom == null && GuideManager.getInstance().IsGuidingState())
		{
			List<PlayerArrayInfo> playerArray = m_managePlantArrayEx.getPlantArrayInfo();
			if(playerArray.Count == 2)
			{
				GuideManager.getInstance().AddStep();
			}else
			{
				Toast.showToast("请出战2只宠物.",ToastConfig.ToastShowLength.minddleLen);
			}
		}
    }


    public void desplayPlantInfo(user_plant plantInfo)
    {
        m_CurrentSelectPlant = plantInfo;
        if (m_tabIdx == 0)
        {
            plantInfoManager.InitPlantInfo(plantInfo, m_managePlantArrayEx.getPlantArrayInfo(), m_managePlantArrayEx.m_manageArrayAndProperty);
        }
        else
        {
			if(plantInfo != null)
            	CreatePartnersList(plantInfo.plantInfo.plantId, plantInfo.plantDetail.plant_process == plantInfo.plantDetail.max_plant_process);
			else
				CommonFunc.DestroyAllChild(m_partnersParent.transform);
        }
    }

	/// <summary>
	/// Relies on the children created by CreatePartnersList for this same plant: child i is given
	/// partners[i], so the number of children must not exceed the number of partners.
	/// </summary>
	void ReflashPartnersList(int plantId, bool isMaxLevel)
	{
		Transform parent = m_partnersParent.transform;
		List<cap_plant_partner_info> partners = PersistenceGameData.GetInstance().GetPlantPartnerList(plantId);
		for (int i = 0; i < parent.childCount; ++i)
		{
			UITeamPartnersItem m_uiTeamPartnersItem = parent.GetChild(i).GetComponent<UITeamPartnersItem>();
			m_uiTeamPartnersItem.SetInfo(isMaxLevel, partners[i], m_managePlantArrayEx, this);
		}
	}


    void CreatePartnersList(int plantId, bool isMaxLevel)
    {
		// The old items are cleared first, so repeated calls do not stack partner items.
		CommonFunc.DestroyAllChild(m_partnersParent.transform);
        List<cap_plant_partner_info> partners = PersistenceGameData.GetInstance().GetPlantPartnerList(plantId);
        for (int i = 0; i < partners.Count; ++i)
        {
			GameObject itemGo = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/UITeamPartnersItem" , m_partnersParent.transform, new Vector3(0f , 0f , -2f));
			UITeamPartnersItem m_uiTeamPartnersItem = itemGo.GetComponent<UITeamPartnersItem>();
			m_uiTeamPartnersItem.SetInfo(isMaxLevel, partners[i], m_managePlantArrayEx, this);
        }
        cap_plant plantInfo = PersistenceGameData.GetInstance().GetPlantById(plantId);
        // A missing plant definition is only logged. The grid is still repositioned.
        if (plantInfo == null)
        {
            Debug.LogError("CreatePartnersList not find plantId Info" + plantId);
        }
        m_partnersParent.Reposition();
    }

    float GetRealInstance(float minValue)
    {
        // The width is scaled against 800 and never falls below minValue. With minValue 10, a
        // width of 1600 gives 20, while a width of 480 gives 6 and so returns 10.
        float value = minValue * Screen.width / 800;
        if (value < minValue)
        {
            return minValue;
        }
        return value;
    }


}
