/*
 * Builds the popup list of pets that can be chosen for an advancement slot. Each candidate is
 * classified as usable or blocked and spawned as an AdvancedPlantItem. Each item is named so that
 * the grid's name sort groups rows by category. A confirmed, usable pick is handed to
 * AdvancedLayer.addPlantToTip. While this object exists, the global UICameraConfig click delta is
 * set to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvancedSelectList : MonoBehaviour 
{
    public UILabel title;
    public UIGrid listGrid;
    private MenuGroup m_listMenuGroup;

    public UIDraggablePanel dragPanel;

    /// <summary>
    /// Layer that receives the chosen pet in OnOk.
    /// </summary>
    public AdvancedLayer advanceLayer;

    //被当前选择的item
    private GameObject currentSelectItem;

    /// <summary>
    /// Cached lazily because the MenuGroup sits on the grid object.
    /// </summary>
    int nowChoosePlant = -1;


    /// <summary>
    /// 获取列表的菜单组对象
    /// </summary>
    /// <returns></returns>
    MenuGroup GetMenuGroup()
    {
        if (m_listMenuGroup == null)
        {
            m_listMenuGroup = listGrid.GetComponent<MenuGroup>();
        }
        return m_listMenuGroup;
    }

    #region Engine_Function
    /// <summary>
    /// Sets the global click delta to 0 while the list exists; OnDestroy puts it back to 0.5.
    /// </summary>
    void Start()
    {
        UICameraConfig.m_onClickDelta = 0;
    }

    void OnDestroy()
    {
        UICameraConfig.m_onClickDelta = 0.5f;
    }
    #endregion
    /// <summary>
    /// 初始化可选择的副宠列表
    /// </summary>
    /// <param name="userPlantList">候选宠物列表</param>
    /// <param name="mainPlantFamily">主宠系别</param>
    public void initAdvancePlantCanSelectedList(List<user_plant> userPlantList, int mainPlantFamily)
    {
        // The old rows and menu entries are cleared before the panel is shown, so an empty or null
        // list still opens an empty panel.
        CommonFunc.DestroyAllChild(listGrid.transform);
        GetMenuGroup().DelAllItem();

        title.text = "选择副宠";

        showSelf();
        if (userPlantList == null)
        {
            Debug.LogError("initAdvancePlantCanSelectedList userPlantList is null");
            return;
        }

        if (userPlantList.Count == 0)
        {
            return;
        }

		// Base name for each category bucket, indexed by temp; each entry is incremented as rows
		// are added. Names are 10000 plus the entry, so the first same-family row is "10000", the
		// next "10001", and the first locked row "26000". All names are five digits, so the grid's
		// string sort equals numeric order.
		int[] nameindkes = { 0, 11000, 12000, 13000, 14000, 15000, 16000, 17000, 18000, 19000, 20000 };
		int temp = 0;

        for (int i = 0; i < userPlantList.Count; i++)
        {
			int value = 0;
			// VIP restriction is checked before anything else and puts the row in the last bucket.
			if(!CommonFunc.VipPlantCanUsed(userPlantList[i].plantInfo.playerPlantId))
			{
				value = user_plant.PLANT_VIP_LIMIT;
				temp = 10;
			}
			else
			{
				// isArray 0 means the pet is not placed anywhere; only such pets are checked for
				// the lock.
				if(userPlantList[i].plantInfo.isArray == 0 && 
				!PlayerPlantLockedData.getInstance().plantBeLocked(userPlantList[i].plantInfo.playerPlantId))
				{
					value = 0;
					// A 6-star pet goes in bucket 0 when it matches the main family, otherwise in
					// the bucket equal to its family number 1–5.
					if(userPlantList[i].plantDetail.plant_process == 6)
                    {
						if(userPlantList[i].plantDetail.family == mainPlantFamily)
						{
							temp = 0;
						}
						else if(userPlantList[i].plantDetail.family == 1)
						{
							temp = 1;
						}
						else if(userPlantList[i].plantDetail.family == 2)
						{
							temp = 2;
						}
						else if(userPlantList[i].plantDetail.family == 3)
						{
							temp = 3;
						}
						else if(userPlantList[i].plantDetail.family == 4)
						{
							temp = 4;
						}
						else if(userPlantList[i].plantDetail.family == 5)
						{
							temp = 5;
						}
					}
                    else
                    {
                        value = user_plant.PLANT_PROCESS_NOT_ARRIVE;
                        temp = 6;
                    }
				}
				else if(userPlantList[i].plantInfo.isArray == 0 && 
				PlayerPlantLockedData.getInstance().plantBeLocked(userPlantList[i].plantInfo.playerPlantId))
				{
					value =  user_plant.PLANT_STUTAS_LOCKED;
					temp = 6;
				}
				else if(userPlantList[i].plantInfo.isArray == 3)
				{
					value = user_plant.PLANT_STUTAS_IN_PROPERTY;
					temp = 7;
				}
				else if (userPlantList[i].plantInfo.isArray == 2)
                {
                    value = user_plant.PLANT_STUTAS_IN_MATCH;
					temp = 8;
				}
				else
				{
					value = user_plant.PLANT_STUTAS_IN_PLANT_ARRAY;
					temp = 9;
				}
			}
         
            //创建
            GameObject gameItem = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/AdvancedPlantItem", listGrid.transform, Vector3.zero);
			gameItem.name = (10000 + nameindkes[temp]).ToString();
            gameItem.GetComponent<AdvancedPlantItem>().initPlantMixItem(userPlantList[i], mainPlantFamily, this.gameObject, value);

            // The menu index is the position in userPlantList, not the sorted position, and
            // OnItemClicked receives it.
            GetMenuGroup().AddMenuGroupItemByIdx(gameItem, i);

			nameindkes[temp]++;
			// Rows in buckets 6–9 (star level, locked, property, match) are made unpressable.
			if (temp >= 6 && temp <= 9)
            {
				gameItem.GetComponent<MenuGroupItem>().mNoPress = true;
            }
            
        }
        // Sorting by name puts the buckets in order, and repositionNow lays the rows out on the
        // next update.
        listGrid.sorted = true;
        listGrid.repositionNow = true;
        // Starts with no row selected.
        GetMenuGroup().SetNewSelectItem(-1);
    }

    /// <summary>
    /// A row carrying a reason tip shows it as a toast and drops the selection, so OK then adds
    /// nothing.
    /// </summary>
    void OnItemClicked(int idx)
    {
        currentSelectItem = GetMenuGroup().m_MenuGroup[idx].gameObject;

        AdvancedPlantItem item = currentSelectItem.GetComponent<AdvancedPlantItem>();
        if (item.getUnavailableTip() != null)
        {
			Toast.showToast(item.getUnavailableTip(), ToastConfig.ToastShowLength.shortLen);
			currentSelectItem = null;
            return;
        }
    }

    user_plant GetSelectUserPlant()
    {
        if (currentSelectItem == null)
        {
            return null;
        }
        AdvancedPlantItem item = currentSelectItem.GetComponent<AdvancedPlantItem>();
        return item.GetComponent<AdvancedPlantItem>().m_userPlant;
    }

    /// <summary>
    /// With no valid selection the list just closes.
    /// </summary>
    void OnOk()
    {
        Debug.Log("onOk click~~~~~~~~~~~~~");
        user_plant u_plant =  GetSelectUserPlant();
        if (u_plant != null)
        {
            advanceLayer.addPlantToTip(u_plant);
        }
        hideSelf();//是隐藏列表
    }

    /// <summary>
    /// Closes without notifying the layer, so the layer keeps its remembered slot.
    /// </summary>
    void OnCancel()
    {
        hideSelf();
    }

    /// <summary>
    /// Clears the selection and scrolls the panel back to its original position whenever it is
    /// shown.
    /// </summary>
    void showSelf()
    {
        gameObject.SetActive(true);

        currentSelectItem = null;
        dragPanel.ResetPositionByOrigiPosition();
    }

    void hideSelf()
    {
        gameObject.SetActive(false);
    }

    
}
