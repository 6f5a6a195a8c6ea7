/*
 * Drives the plant screen. PlantScene waits until SpriteHouseData is no longer DIRTY. It then
 * sorts the player's plants, turns each one into a PlantNodeInfo row for the shared ListManager
 * list, and shows the selected plant through the current tab's manager. PlantBaseInfo fills the
 * common header (model, level, exp, family, stars) and owns the lock toggle: it asks for
 * confirmation, sends a lock request and, on success, updates PlayerPlantLockedData and calls back
 * into PlantScene to rebuild the list. State shared across calls is m_UserPlantList plus the
 * m_plantIndex and m_tabIndex that point into it, along with a one-shot start tab and start plant
 * that are read from PlantSceneStartTabInfo and then reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

/// <summary>
/// One row of the plant list, holding only what the row displays; PlantScene.initPlantList builds
/// these from the sorted user plants.
/// </summary>
public class PlantNodeInfo : ListNode
{
	public int			family;
	public int 			level;
	/// <summary>
	/// These flags are derived in PlantScene.initPlantList from plantInfo.isArray and from
	/// PlayerPlantLockedData; isArray 4 sets both inArray and inMatch.
	/// </summary>
	public bool inArray;
	public bool inMatch;
	public bool inProperty;
	public bool locked;

	//for copy
	public PlantNodeInfo()
	{
	}
	
	/// <summary>
	/// Copies the inherited iconId and all six display fields, so the copy renders the same row.
	/// </summary>
	public PlantNodeInfo(PlantNodeInfo info)
	{
		iconId 				= info.iconId;
		family 				= info.family;
		level  				= info.level;
		inArray 			= info.inArray;
		inMatch 			= info.inMatch;
		inProperty 			= info.inProperty;
		locked 				= info.locked;
	}

	public override GameObject CreateNewItem(Transform parent, Vector3 localPosition, int idx, MenuGroup menuGroup)
	{
		// When creation yields nothing, the wiring is skipped and the empty result is returned as
		// is.
		GameObject gameObject = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/UIPlantListItem",parent, localPosition);
		if(gameObject){
			// Attaches the row to the menu group at position idx so that a click reports this
			// index, then pushes the display data; ShowInfo takes locked before inProperty and
			// inMatch, unlike the field order.
			UIPlantListItem uiListItem = gameObject.GetComponent<UIPlantListItem>();
			uiListItem.GetComponent<MenuGroupItem>().m_menuGroup = menuGroup;
			uiListItem.GetComponent<MenuGroupItem>().m_index = idx;
			uiListItem.GetComponent<MenuGroupItem>().mShowSelectAnimation = true;
			
			//UIPlantListItem
			uiListItem.GetComponent<UIPlantListItem>().ShowInfo(iconId, family, level, inArray, locked, inProperty, inMatch);
		}
		return gameObject;
	}
	
	public override void ShowInfo(GameObject item)
	{
		// Redraws an already created row with this node's data, using the same argument order as
		// CreateNewItem.
		item.GetComponent<UIPlantListItem>().ShowInfo(iconId, family, level, inArray, locked, inProperty, inMatch);
	}
}

/// <summary>
/// Screen controller. It registers with BackDealManager and LayerManager in Start and leaves
/// BackDealManager in OnDestroy; the back key loads MainMenuScene.
/// </summary>
public class PlantScene : BackDeal
{
	public PlantBaseInfo plantBaseInfoManager;

	public ManagePlantRename PlantRenameManager;

	public ManagePlantDetailInfo plantDetailInfoManager;
	
	public ManagePlantMix plantMixManager;
	
	public ManagePlantEvolution plantEvolutionManager;
	public UIPlantEquipGemLayer m_PlantEquipGemLayer;

	public MenuGroup tabManager;
	
	/// <summary>
	/// Tab indices as tabManager numbers them; GetStartTab maps the requested start tab onto these
	/// same numbers.
	/// </summary>
	private const int tab_detailInfo = 0;
	private const int tab_mix = 1;
	private const int tab_evolution = 2;
	private const int tab_gem = 3;
	/// <summary>
	/// True while Update must keep polling because SpriteHouseData was still DIRTY.
	/// </summary>
	private bool isWaiting_spriteHouse = false;
	public List<Camera> m_cameraList;

	/// <summary>
	/// Sorted by UserPlantComparer in initPlantList; m_plantIndex and the list rows both follow
	/// this sorted order.
	/// </summary>
	private List<user_plant> m_UserPlantList;
	private int m_plantIndex;
	private int m_tabIndex;

	void Start()
	{
		// The same before-change check is also passed to ListManager for list clicks; OnDestroy
		// unsubscribes it here.
		tabManager.m_OnChangeBefore += OnPlantClickBeforeDeal;
		//back
		BackDealManager.getInstance().Add(this);
		
		//use for main scene and start back
		LayerManager.getInstance().addLayer(this.gameObject);
		
		//request
		Waiting.ShowWaiting();
		// The waiting overlay is shown first. If the data is already clean, the scene is built
		// right here and the overlay is hidden; otherwise Update keeps polling.
		observeSpriteHouseDataState();
	}
	
	//***************************************************************
	// START TAB BEGIN
	//***************************************************************
	
	private void GetStartTab()
	{
		// Mix maps to 1, evolution to 2, detailInfo to 0, and any other value to 3, the gem tab.
		// The result is applied to tabManager both as the selected item and as the new selection.
		if(PlantSceneStartTabInfo.getInstance().getPlantSceneStartTabInfo() == PlantSceneStartTab.mix)
		{
			m_tabIndex = 1;
		}else if (PlantSceneStartTabInfo.getInstance().getPlantSceneStartTabInfo() == PlantSceneStartTab.evolution)
		{
			m_tabIndex = 2;
		}else if (PlantSceneStartTabInfo.getInstance().getPlantSceneStartTabInfo() == PlantSceneStartTab.detailInfo)
		{
			m_tabIndex = 0;
		}
		else
		{
			m_tabIndex = 3;
		}
		
		//select menu
		tabManager.SelectItem(m_tabIndex);
		tabManager.SetNewSelectItem(m_tabIndex);	
	}
	
	private void ResetStartTab()
	{
		// Overwrites the requested start tab with poperty so that a later visit does not reopen on
		// it.
		PlantSceneStartTabInfo.getInstance().setPlantSceneStartTabInfo(PlantSceneStartTab.poperty);
	}
	
	//***************************************************************
	// START TAB END
	//***************************************************************	
	
	//***************************************************************
	// START PLANT BEGIN
	//***************************************************************
	private void GetStartPlantIndex()
	{
		// Zero means no start plant was requested, and m_plantIndex keeps its value. If several
		// plants share the plant_id, the last match wins because the loop never stops early.
		int startPlanId = PlantSceneStartTabInfo.getInstance().getStartPlantId();
		if(startPlanId != 0)
		{
			for(int i = 0; i < m_UserPlantList.Count; i++)
			{
				if(m_UserPlantList[i].plantDetail.plant_id == startPlanId)
				{
					m_plantIndex = i;
				}
			}
		}
	}

	private void ResetStartPlant()
	{
		// Clears the one-shot start plant id after it has been read.
		PlantSceneStartTabInfo.getInstance().setStartPlantId(0);
	}
	
	//***************************************************************
	// START PLANT END
	//***************************************************************	
	
	public override void DealBackKey()
	{
		OnExit();
	}

	void OnDestroy()
	{
		tabManager.m_OnChangeBefore -= OnPlantClickBeforeDeal;
		BackDealManager.getInstance().Del(this);
	}
	
	private void Update()
	{
		// Polls each frame only while waiting. observeSpriteHouseDataState clears the flag once
		// the data is ready, so initPlantScene runs once per wait.
		if(isWaiting_spriteHouse)
		{
			observeSpriteHouseDataState();
		}
	}

	private void observeSpriteHouseDataState()
	{
		if(SpriteHouseData.GetInstance().GetDataStat() == DataConfig.DATA_STATE.DIRTY)
		{
			isWaiting_spriteHouse = true;
		}
		else
		{
			isWaiting_spriteHouse = false;
			// The overlay is hidden after initPlantScene whether or not it found plants, so an
			// empty plant list does not leave the overlay showing.
			initPlantScene();
			
			Waiting.HideWaiting();
		}
	}
	
	private void initPlantScene()
	{
		//plantList
		m_UserPlantList = SpriteHouseData.GetInstance().GetPlantList();
		
		//data check
		if(m_UserPlantList == null || m_UserPlantList.Count <= 0)
		{
			// With no plants nothing is built: the list, the tabs and the info panels stay as they
			// were.
			Debug.LogError("userPlantList_No_Data");
			return;
		}

		// Order matters here. The start index must be set before initPlantList so the list opens
		// with that row selected and scrolled to, and the id is cleared right after so it is used
		// only once.
		GetStartPlantIndex();
		ResetStartPlant();
		initPlantList(false, string.Empty);
		
		// For detailInfo the plant is shown directly, and m_tabIndex is not changed here. Any
		// other start tab goes through GetStartTab, which selects the tab in tabManager, and the
		// start tab is then reset.
		if(PlantSceneStartTabInfo.getInstance().getPlantSceneStartTabInfo() != PlantSceneStartTab.detailInfo)
		{
			GetStartTab();
			ResetStartTab();
		}
		else
		{
			OnPlantSelected(m_plantIndex);
		}
	}
	
	private void initPlantList(bool replace, string playerPlantId)
	{
		// Sorting comes first, so every index below, including m_plantIndex and the ListManager
		// row numbers, refers to the sorted order.
		m_UserPlantList.Sort(new UserPlantComparer());
		
		// With replace, the plant is found again by playerPlantId because sorting can move it;
		// without replace, m_plantIndex is kept as given.
		if(replace)
		{
			for(int i = 0; i < m_UserPlantList.Count; i++)
			{
				if(playerPlantId == m_UserPlantList[i].plantInfo.playerPlantId)
				{
					m_plantIndex = i;
				}
			}
		}
		//generate plant list
		List<PlantNodeInfo> nodes = new List<PlantNodeInfo>();
		for(int i = 0; i < m_UserPlantList.Count; i++)
		{
			PlantNodeInfo node = new PlantNodeInfo();
			node.iconId = m_UserPlantList[i].plantInfo.plantIconId;
			node.family = m_UserPlantList[i].plantDetail.family;
			node.level = m_UserPlantList[i].plantInfo.plantLevel;
			
			// isArray codes: 4 sets both inArray and inMatch, 1 sets inArray, 2 sets inMatch and 3
			// sets inProperty; any other value leaves all three false.
			if(m_UserPlantList[i].plantInfo.isArray == 4)
			{
				node.inArray = true;
				node.inMatch = true;
			}else
			{
				if(m_UserPlantList[i].plantInfo.isArray == 1)
				{
					node.inArray = true;
				}
				else
				{
					node.inArray = false;
				}
				
				if(m_UserPlantList[i].plantInfo.isArray == 2)
				{
					node.inMatch = true;
				}
				else
				{
					node.inMatch = false;
				}
			}
			
			if(m_UserPlantList[i].plantInfo.isArray == 3)
			{
				node.inProperty = true;
			}else
			{
				node.inProperty = false;
			}


			// Lock state comes from the local PlayerPlantLockedData, which PlantBaseInfo updates
			// after a successful lock request.
			if(PlayerPlantLockedData.getInstance().plantBeLocked(m_UserPlantList[i].plantInfo.playerPlantId))
			{
				node.locked = true;
			}else
			{
				node.locked = false;
			}
			
			nodes.Add(node);	
		}
		
		// ShowList receives the rows, the method name OnPlantSelected, the row m_plantIndex to
		// select, and the before-click check.
		ListManager.getInstance().ShowList(nodes, this.gameObject, "OnPlantSelected", true, m_plantIndex, OnPlantClickBeforeDeal);
		ListManager.getInstance().resetDragPanel();
		
		int maxIndex = m_UserPlantList.Count - 1;
		// Scrolls only when the selection is past the ninth row, at 80 per row, with the offset
		// capped at row maxIndex - 8. With 20 plants (maxIndex 19) and index 15 the offset is
		// min(15, 11) * 80 = 880; with index 10 it is 800. Because an index above 8 needs at least
		// 10 plants, the cap is never below 1.
		if(m_plantIndex > 8)
		{
			int listIndex = Mathf.Min(m_plantIndex, maxIndex - 8);
			ListManager.getInstance().moveDragPanel(listIndex * 80);
		}
	}
	
	private void OnTabSelected(int idx)
	{
		// The gem tab hands the current plant to m_PlantEquipGemLayer and hides the shared base
		// info panel; every other tab reactivates that panel and redraws it through showPlantInfo.
		m_tabIndex = idx;
		if (m_tabIndex == tab_gem)
		{
			m_PlantEquipGemLayer.OnPlantClick(m_UserPlantList[m_plantIndex]);
			plantBaseInfoManager.gameObject.SetActive(false);
		}
		else
		{
			plantBaseInfoManager.gameObject.SetActive(true);
			showPlantInfo();
		}
	}
	
	/// <summary>
	/// Returns false when there is no gem layer, and otherwise whatever OnSaveGemEquipInfo reports;
	/// it runs before both tab changes and list clicks.
	/// </summary>
	private bool OnPlantClickBeforeDeal()
	{
		if(m_PlantEquipGemLayer == null)
		{
			return false;
		}
		return m_PlantEquipGemLayer.OnSaveGemEquipInfo();
	}
	
	private void OnPlantSelected(int idx)
	{
		// The index is stored before anything is shown, because both showPlantInfo and the gem
		// layer read the plant from it.
		m_plantIndex = idx;
		//idx
		if(m_UserPlantList.Count > 0)
		{
			// Publishes the chosen plant's id and max_plant_process into static fields of
			// UIPartnerListLayer.
			UIPartnerListLayer.m_plantId = m_UserPlantList[m_plantIndex].plantDetail.plant_id;
			UIPartnerListLayer.max_plant_process = m_UserPlantList[m_plantIndex].plantDetail.max_plant_process;
		}
		if(m_tabIndex == tab_gem)
		{
			m_PlantEquipGemLayer.OnPlantClick(m_UserPlantList[m_plantIndex]);
		}
		else
		{
			showPlantInfo();
		}

		// The mix tab is skipped here because showPlantInfo's mix branch adds the list camera and
		// calls AddStep itself.
		if (m_tabIndex != tab_mix)
		{
			GuideManager.getInstance().AddStep(m_cameraList); 
		}
	}
	
	/// <summary>
	/// Sets the new index before rebuilding so that ShowList selects it; when needRefreshPlantList
	/// is false, the index is kept and only the info is redrawn.
	/// </summary>
	public void refreshPlantInfo(bool needRefreshPlantList, int newPlantIndex)
	{
		//refresh plantList if needed
		if(needRefreshPlantList)
		{
			m_plantIndex = newPlantIndex;
			initPlantList(false, string.Empty);
		}
		
		//refresh plant
		showPlantInfo();
	}
	
	//for rename
	public void refreshPlantInfo(string playerPlantId)
	{
		//refresh plantList
		initPlantList(true, playerPlantId);
		
		//refresh plant
		showPlantInfo();
	}
	
	//after plant rename 
	public void refreshPlantName(string nickname)
	{
		// Updates only the name label; the list rows are not rebuilt.
		plantBaseInfoManager.plantName.text = nickname;
	}
	
	private void showPlantInfo()
	{
		// An out-of-range index, which includes every index on an empty list, logs an error and
		// shows nothing.
		if(m_plantIndex < 0 || m_plantIndex >= m_UserPlantList.Count)
		{
			Debug.LogError("plantIndex_Error");
			return;
		}
		
		user_plant plant = m_UserPlantList[m_plantIndex];
		
		// Gives PlantBaseInfo a way back, so that a successful lock change can call
		// refreshPlantInfo(playerPlantId).
		plantBaseInfoManager.plantSceneManager = this;
		
		//info
		switch(m_tabIndex)
		{
		//detailInfo
		case tab_detailInfo:
			//baseInfo
			plantBaseInfoManager.initPlantBaseInfo(PlantBaseInfo.plantBaseInfoType.ForDetailInfo, plant, 10000, string.Empty);
			
			//detail
			plantDetailInfoManager.initPlantDetailInfo(plant);
			break;
		//mix
		case tab_mix:
			//baseInfo
			plantBaseInfoManager.initPlantBaseInfo(PlantBaseInfo.plantBaseInfoType.ForMix, plant, 10000, string.Empty);
			
			//mix
			plantMixManager.initPlantMix(m_UserPlantList, m_plantIndex);
			// Adds the list camera to m_cameraList before AddStep, so the guide on this tab also
			// receives the list's camera.
			m_cameraList.Add(ListManager.getInstance().GetListCamera());
			GuideManager.getInstance().AddStep(m_cameraList);
			break;
		// There is no case for tab_gem: that tab is drawn by the gem layer in OnTabSelected and
		// OnPlantSelected, so nothing happens here for it.
		case tab_evolution:
			//baseInfo
			plantBaseInfoManager.initPlantBaseInfo(PlantBaseInfo.plantBaseInfoType.ForEvolution, plant, 10000, "进化前");
			
			//evolution
			plantEvolutionManager.initPlantEvolution(plant, m_plantIndex);
			GuideManager.getInstance().AddStep(m_cameraList);
			break;
		}
	}
	
	private void OnRename()
	{
		PlantRenameManager.initPlantRename(m_UserPlantList[m_plantIndex].plantInfo);
	}
	
	private void OnExit()
	{
		CommonFunc.LoadNewLevel("MainMenuScene");
	}
}

/// <summary>
/// Header panel for a single plant, shared by several tabs. initPlantBaseInfo lays it out according
/// to plantBaseInfoType and fills it, and the lock button flow lives here too.
/// </summary>
public class PlantBaseInfo : MonoBehaviour
{
	[HideInInspector]
	public enum plantBaseInfoType
	{
		ForDetailInfo,
		ForMix,
		ForEvolution,
		ForEvolutionMap
	};
	public ManagePlantModel modelManager;

	public UITexture modelBg;
	
	public UILabel plantExpIcon;
	public UILabel plantExp;
	public UILabel plantExpMax;
	public UISlider plantExpBar;

	public UILabel plantLv;
	public UILabel plantName;
	public UISprite familyIcon;
	public UILabel familyName;
	public UISprite attackTypeIcon;
	public UILabel attackTypeName;
	public UILabel plantDesc;
	public Transform starParent;

	public UIButton renameButton;


	public UISprite bg;
	public UILabel title;

	public Transform titleView;
	public Transform expView;
	public GameObject lockButton;

	/// <summary>
	/// The lock request to send next. 1 means the plant is currently unlocked and the button will
	/// lock it; 0 means the reverse. It is set by setLockState and read by the dialog text, the
	/// request and the response.
	/// </summary>
	private byte lockType = 1;
	private string plantId = string.Empty;
	/// <summary>
	/// Set by PlantScene.showPlantInfo. Where it stays null, a lock change only updates the local
	/// data and shows a toast.
	/// </summary>
	[HideInInspector]
	public PlantScene plantSceneManager = null;

	public void initPlantBaseInfo(plantBaseInfoType type, user_plant plant, float modelLocalPositionX,
	                              string titleStr, float modelCameraDepth,
	                              Camera viewPortCamera,
	                              Transform leftMaxTrans, Transform rightMaxTrans)
	{
		// Configures the model view before delegating, so these settings are already in place when
		// the shorter overload calls initPlantModel.
		modelManager.playIdleOnly = true;
		modelManager.aUICamera = viewPortCamera;
		modelManager.cameraDepth = modelCameraDepth;
		modelManager.setRestrictFrame(leftMaxTrans, rightMaxTrans);
		initPlantBaseInfo(type, plant, modelLocalPositionX, titleStr);
	}
	
	public void initPlantBaseInfo(plantBaseInfoType type, user_plant plant, float modelLocalPositionX, string titleStr)
	{
		// plantId is stored first because setLockState, called inside the switch, and the later
		// lock request both read it.
		plantId = plant.plantInfo.playerPlantId;
		switch (type)
		{
		case plantBaseInfoType.ForDetailInfo:
			titleView.gameObject.SetActive(false);
			expView.localPosition = Vector3.zero;
			
			renameButton.gameObject.SetActive(true);
			plantDesc.gameObject.SetActive(true);

			lockButton.SetActive(true);
			lockButton.transform.localPosition = new Vector3(-83, 116, 0);
			setLockState();
			break;
		case plantBaseInfoType.ForMix:
			titleView.gameObject.SetActive(false);
			expView.localPosition = Vector3.zero;
			
			renameButton.gameObject.SetActive(false);
			plantDesc.gameObject.SetActive(false);

			lockButton.SetActive(true);
			lockButton.transform.localPosition = new Vector3(-83, 116, 0);
			setLockState();
			break;
		case plantBaseInfoType.ForEvolution:
			titleView.gameObject.SetActive(true);
			expView.localPosition = Vector3.zero + new Vector3(0, -18, 0);
			
			renameButton.gameObject.SetActive(false);
			plantDesc.gameObject.SetActive(false);

			lockButton.SetActive(true);
			lockButton.transform.localPosition = new Vector3(-83, 98f, 0);
			setLockState();
			break;
		// The evolution map layout hides the lock button and skips setLockState, so lockType keeps
		// its previous value.
		case plantBaseInfoType.ForEvolutionMap:
			titleView.gameObject.SetActive(false);
			expView.gameObject.SetActive(false);
			renameButton.gameObject.SetActive(false);
			
			bg.transform.localScale = new Vector3(210, 170, 1);
			plantDesc.gameObject.SetActive(true);
			plantDesc.color = Color.yellow;
			plantDesc.pivot = UIWidget.Pivot.Center;
			plantDesc.transform.localScale = new Vector3(20, 20, 1);
			plantDesc.transform.localPosition = new Vector3(0, -140, 0);
			lockButton.SetActive(false);
			break;
		}
		//modelHidden
		modelManager.hideModelShadow = true;
		
		modelManager.initPlantModel(plant.plantInfo.plantId, modelLocalPositionX);
		//bg
		ResourceLoader.GetInstance().GetPlantModelBgById(CommonFunc.getPlantModelBg(plant.plantDetail.attack_attibute), modelBg);

		title.text = titleStr;

		// Exp display has three outcomes. At max level the cap message is shown and the bar
		// hidden. A nonzero expGap shows a percentage. An expGap of 0 below max level leaves the
		// labels and bar as they were.
		if(plant.plantInfo.isReachMaxLevel == 1)
		{
			plantExpMax.text = "等级已达上限";
			plantExpIcon.text = string.Empty;
			plantExp.text = string.Empty;
			plantExpBar.foreground.gameObject.SetActive(false);
		}else if(plant.plantInfo.expGap != 0)
		{
			plantExpMax.text = string.Empty;
			plantExpIcon.text = "EXP";

			if(plant.plantInfo.effortExp != 0)
			{
				// The ratio is rounded to three decimals through ToString and Parse, then shown
				// with one decimal. For example, effortExp 1234 over expGap 5000 gives 0.2468,
				// rounded to 0.247, shown as 24.7% with the slider at 0.247.
				float barValue = (float)plant.plantInfo.effortExp / (float)plant.plantInfo.expGap;
				barValue = float.Parse(barValue.ToString("0.000"));
				plantExp.text = (barValue * 100).ToString("0.0") + "%";
				plantExpBar.foreground.gameObject.SetActive(true);
				plantExpBar.sliderValue = barValue;
			}
			else
			{
				// Zero progress shows 0% and hides the bar foreground.
				plantExp.text = "0%";
				plantExpBar.foreground.gameObject.SetActive(false);
			}
		}
		
		plantLv.text = plant.plantInfo.plantLevel.ToString();
		plantName.text = plant.GetPlantName();
		familyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(plant.plantDetail.family, plant.GetAdvanceNum());
		familyName.text = CommonFunc.GetPlantFamilyTextByFamily(plant.plantDetail.family);
		attackTypeIcon.spriteName = CommonFunc.GetAttackTypeIcon(plant.plantDetail.attact_type);
		attackTypeName.text = CommonFunc.GetPlantAttackTypeTextByAttackType(plant.plantDetail.attact_type);
		plantDesc.text = plant.plantDetail.plant_desc;
		
		//star
		CommonFunc.DestroyAllChild(starParent);
		// Stars are drawn for every type except ForDetailInfo, centred by shifting left by half
		// the row at 25 per star; max_plant_process 5 gives x = -(4/2)*25 = -50.
		if(type != plantBaseInfoType.ForDetailInfo)
		PlantStarManager.GetInstance().ShowPlantStar(plant.plantDetail, starParent, new Vector3(-((float)(plant.plantDetail.max_plant_process-1)/2)*25f, 0f, 0f));
	}

	void setLockState()
	{
		// lockType holds the opposite of the current state: locked sets 0, so the next request
		// unlocks, and unlocked sets 1.
		if (PlayerPlantLockedData.getInstance().plantBeLocked(plantId))
		{
			lockButton.transform.GetComponentInChildren<UISprite>().spriteName = "Pet_Lock";
			lockButton.transform.GetChild(0).localScale = new Vector3(34, 49, 1);
			lockType = 0;
		}
		else
		{
			lockButton.transform.GetComponentInChildren<UISprite>().spriteName = "Pet_Unlock";
			lockButton.transform.GetChild(0).localScale = new Vector3(34, 52, 1);
			lockType = 1;
		}
	}
	
	void OnLock()
	{
		lockPlantConfirm();
	}

	/// <summary>
	/// Builds a two-button dialog. The confirm button is given request_PlantLockedReq as its click
	/// function on this GameObject and closes the dialog; the cancel button has no function and
	/// only closes it. Message and button text follow lockType.
	/// </summary>
	void lockPlantConfirm()
	{
		string confirmMessage = string.Empty;
		DialogBtnDefine confirmButton = new DialogBtnDefine();
		confirmButton.ClickBtnListener = gameObject;
		confirmButton.ClickFuncName = "request_PlantLockedReq";
		confirmButton.closeDialog = true;
		
		DialogBtnDefine cancelButton = new DialogBtnDefine();
		cancelButton.BtnText = StringInfo.getString(StringInfo.STR_BACK);
		cancelButton.ClickBtnListener = gameObject;
		cancelButton.ClickFuncName = null;
		cancelButton.closeDialog = true;
		
		if(lockType == 1)
		{
			confirmMessage = StringInfo.getString(StringInfo.STR_LOCK_TIP);
			confirmButton.BtnText = StringInfo.getString(StringInfo.STR_LOCK_BUTTON_TEXT);
		}else
		{
			confirmMessage = StringInfo.getString(StringInfo.STR_UNLOCK_TIP);
			confirmButton.BtnText = StringInfo.getString(StringInfo.STR_UNLOCK_BUTTON_TEXT);
		}
		DialogManager.showTwoBtnTextCommonDialog(confirmMessage, confirmButton, cancelButton);
	}

	private void request_PlantLockedReq()
	{
		PlantLockedReq req = new PlantLockedReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.playerPlantId = plantId;
		req.locked_type = lockType;
		// Sends message id 20 and shows the overlay; both branches of response_PlantLockedResp
		// hide it again.
		NetWorkManager.getInstance().sendRequest(20, req, response_PlantLockedResp);
		Waiting.ShowWaiting();
	}
	private void response_PlantLockedResp(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		if(JR_NetContants.MessageError.OK == errorType)
		{
			Waiting.HideWaiting();
			PlantLockedResp resp = (PlantLockedResp)msg.message;
			// Only errorCode 0 applies the change. Local lock data is updated according to
			// lockType, then PlantScene rebuilds its list by playerPlantId. On the detail, mix and
			// evolution tabs this redraws the panel, so setLockState runs and lockType flips.
			if (resp.errorCode == 0)
			{
				//toast
				if(lockType == 1)
				{
					Toast.showToast("宠物已被锁定", ToastConfig.ToastShowLength.minddleLen);
					PlayerPlantLockedData.getInstance().setPlantLocked(plantId);
				}else
				{
					Toast.showToast("宠物已被解锁", ToastConfig.ToastShowLength.minddleLen);
					PlayerPlantLockedData.getInstance().setPlantUnlocked(plantId);
				}

				if(plantSceneManager != null)
				{
					plantSceneManager.refreshPlantInfo(plantId);
				}

			}
			else
			{
				// A server error only shows its message; the lock data and lockType stay
				// unchanged.
				Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
			}
		}
		else
		{
			Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
			Waiting.HideWaiting();
		}
	}
	
	public void setBgColor(Color bgColor)
	{
		bg.color = bgColor;
	}
	
	public void showSelf(bool showPlantModelOnly)
	{
		// The model camera is always enabled here; the panel's own GameObject is shown only when
		// the flag is false, and hideSelf mirrors this.
		modelManager.setModelCameraEnable(true);
		//show self
		if(!showPlantModelOnly)
		{
			this.gameObject.SetActive(true);
		}
	}	
	
	public void hideSelf(bool hidePlantModelOnly)
	{
		modelManager.setModelCameraEnable(false);
		//hide self
		if(!hidePlantModelOnly)
		{
			this.gameObject.SetActive(false);
		}
	}
}
