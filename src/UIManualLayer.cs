/*
 * Plant handbook screen. Start registers for the back key and with LayerManager, clears the title,
 * requests the player's handbook from the server and adds a guide step. When a reply with code
 * 221027 and error code 0 arrives, the collected plant list is stored and the list for family tab
 * 0 is built. Each build fills the grid with every plant of the tab's families, giving collected
 * plants their icon and others icon 0, then selects entry 0. That selection fills the detail
 * panel, the 3D model and the star row.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;


public class UIManualLayer : BackDeal
{
	public ManagePlantModel		m_model;
	public WallAndCloseAndTitle m_wallAndCloseAndTitle;
	public UIManualDetailInfo   m_uiManualDetailInfo;
	public UIManualStarList     m_manualStarList;
	private List<HandBookInfo>	m_handBookInfoList;
	public GameObject m_familyGridParent;
	public UIGrid               m_plantListGridParent;
	public Camera               guideCamera;


	// Use this for initialization
	void Start ()
	{
		BackDealManager.getInstance().Add (this);
		LayerManager.getInstance ().addLayer (gameObject);
		m_wallAndCloseAndTitle.SetTitle (string.Empty);
		getPlantHandbook();
		GuideManager.getInstance().AddStep(guideCamera);
	}

	private void getPlantHandbook()
	{
		GetPlantHandbookReq getHanBookPlatInfo = new GetPlantHandbookReq();
		getHanBookPlatInfo.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		getHanBookPlatInfo.token = UserData.GetInstance().GetPlayerInfoToken();
		// Every reply hides the waiting indicator shown after sending, success or failure.
		NetWorkManager.getInstance().sendRequest(20, getHanBookPlatInfo, onNetworkResponse);
		Waiting.ShowWaiting();
	}


	private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
	{
		if (errorType == JR_NetContants.MessageError.SUCCESS) 
		{
			Waiting.HideWaiting();
			// Other response codes are ignored, and the plant list is then not built.
			if (msg.head.code == 221027) 
			{
				GetPlantHandbookResp getPlatHandbooksResp = (GetPlantHandbookResp)msg.message;
				if (getPlatHandbooksResp.errorCode != 0) 
				{
					Toast.showToast( getPlatHandbooksResp.errorMessage, ToastConfig.ToastShowLength.longLen);
				}
				else
				{
					m_handBookInfoList = getPlatHandbooksResp.handBookplantIdList;
					CreateManualPlantList(0);
				}
			}
		}
		else
		{
			Waiting.HideWaiting();
		}
	}

	private void onNetworkFail(JR_Message sendData)
	{
	}


	private List<int> GetFamilyListByIdx(int idx)
	{
		List<int> res = new List<int>();
		// Maps a tab index to family ids: 0 → 1, 1 → 3, 2 → 2, and 3 → 4 and 5. Any other index
		// gives an empty list and so an empty grid.
		if (idx == 0) 
		{
			res.Add(1);
			return res;
		} 
		else if (idx == 1) 
		{
			res.Add(3);
			return res;
		} 
		else if (idx == 2) 
		{
			res.Add(2);
			return res;
		} 
		else if (idx == 3) 
		{
			res.Add(4);
			res.Add(5);
			return res;
		}
		return res;
		
	}

	private List<cap_plant> GetPlantListByIndex(int index)
	{
		List<cap_plant> res = new List<cap_plant>();
		List<int> familyList = GetFamilyListByIdx(index);
		// Plants are appended family by family, in the order of the mapped ids.
		for (int i = 0; i < familyList.Count; i ++) 
		{
			List<cap_plant> plantList = PersistenceGameData.GetInstance().getPlantListByFamilyId(familyList[i]);
			for (int j = 0; j < plantList.Count; j ++) 
			{
				res.Add(plantList[j]);
			}
		}
		return res;
	}

	private bool IsPlantCatched(int plantId)
	{
		// A linear scan over the handbook reply. It is only reached after the reply has set the
		// list.
		foreach (HandBookInfo item in m_handBookInfoList) 
		{
			if (item.plantId == plantId) 
			{
				return true;
			}
		}
		return false;
	}

	private void RealCreateManualPlantList(int index)
	{
		MenuGroup selectGroup = m_plantListGridParent.GetComponent<MenuGroup> ();
		// Both the MenuGroup entries and the grid children are cleared before the items are
		// rebuilt from index 0.
		selectGroup.DelAllItem();

		CommonFunc.DestroyAllChild(m_plantListGridParent.transform);
		
		List<cap_plant> userPlantList = GetPlantListByIndex (index);
		for (int i = 0; i < userPlantList.Count; i++) 
		{
			GameObject userItem = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/ManualLayer/UIManualListItem", m_plantListGridParent.transform, new Vector3(0.0f, 0.0f, 0.0f));
			MenuGroup groupComTemp = m_plantListGridParent.gameObject.GetComponent<MenuGroup>();
			groupComTemp.AddMenuGroupItemByIdx(userItem, i);
			UIManualItem userItemController = userItem.GetComponent<UIManualItem>();
			if (IsPlantCatched(userPlantList[i].plant_id)) 
			{
				userItemController.SetInfo( userPlantList[i].plant_icon, userPlantList[i] );
			} 
			else 
			{
				// Icon 0 marks an uncollected plant, and OnPlantClick then shows the default
				// model.
				userItemController.SetInfo( 0, userPlantList[i] );
			}
		}

		m_plantListGridParent.Reposition();

		UIDraggablePanel drag = m_plantListGridParent.GetComponent<UIDraggablePanel>();
		// Scrolls the list back to its start after the grid has been laid out.
		drag.ResetPosition ();
		if (userPlantList.Count > 0) 
		{
			if (m_uiManualDetailInfo.gameObject.activeSelf == false) 
			{
				m_uiManualDetailInfo.gameObject.SetActive(true);
			}
			OnPlantClick (0);
		} 
		else 
		{
			// With no plants the detail panel is hidden, because there is no entry to show.
			if( m_uiManualDetailInfo.gameObject.activeSelf == true )
			{
				m_uiManualDetailInfo.gameObject.SetActive(false);
			} 
		}
	}
	private void CreateManualPlantList(int index)
	{
		RealCreateManualPlantList (index);
	}

	void OnDestroy()
	{
		BackDealManager.getInstance().Del (this);
		LayerManager.removeLayer (gameObject);
	}

	// Update is called once per frame
	void Update () 
	{
	    
	}

	private void OnFamilySel(int idx)
	{
		MenuGroup selectGroup = m_familyGridParent.GetComponent<MenuGroup> ();
		// Reselecting the current tab does not rebuild the list.
		if (idx == selectGroup.GetOldSelectItem()) 
		{
			return;
		}
		CreateManualPlantList (idx);
	}

	private void OnPlantClick(int idx)
	{
		UIGrid tempGrid = m_plantListGridParent.gameObject.GetComponent<UIGrid> ();
		// Takes the plant data from the idx-th child of the grid.
		UIManualItem item = tempGrid.transform.GetChild (idx).gameObject.GetComponent<UIManualItem> ();
		cap_plant tempPlant = item.GetUserPlant ();
		m_uiManualDetailInfo.SetInfo (tempPlant.family, tempPlant.attact_type, tempPlant.plant_name, tempPlant.plant_id, item.m_icon, tempPlant.plant_process, tempPlant.max_plant_process, tempPlant.attack_attibute);
		if (item.m_icon == 0) 
		{
			m_model.initPlantModel(ManagePlantModel.DEFAULT_MODEL, m_uiManualDetailInfo.transform);
		} 
		else 
		{
			m_model.initPlantModel(tempPlant.plant_id, m_uiManualDetailInfo.transform);
		}
		m_manualStarList.SetInfo (tempPlant.plant_process, tempPlant.max_plant_process);
	}

	private void OnExitClicked(GameObject exitGo)
	{
		CommonFunc.LoadNewLevel ("MainMenuScene");
	}

	public override void DealBackKey()
	{
		OnExitClicked (null);
	}
}
