/*
 * Runs the screen where gems are put into a plant's slots. It shows a scrolling list of the
 * player's free gems, a row of plant slots and a gem detail panel. Free gems are read from
 * UICutGemDataManager into m_PlayerGemInfoList, and equip or unequip actions change that list and
 * the slots' m_UserGemInfo locally, setting m_IsChange. The server sees nothing until
 * SendEquipRequest posts each slot's gem with its 1-based position, and a successful reply writes
 * those positions back into the manager. Upgrading and leaving the scene first go through
 * OnSaveGemEquipInfo, and a separate request spends a material to open the sixth slot.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class UIPlantEquipGemLayer : MonoBehaviour {
	public UIPlantEquipGemBasicPlantInfo m_UIPlantEquipGemBasicPlantInfo;
	public UIGrid m_GemItemParent;
	private MenuGroup m_menuGroup;
	public MenuGroup m_SlotMenuGroup;
	
	/// <summary>
	/// Local working list of gems that are not in any slot and are not EXP gems. It is edited by
	/// equip and unequip until saved, and null means GetPlayerGemInfoList reloads it from the
	/// manager on its next call.
	/// </summary>
	private List<UserGemInfo> m_PlayerGemInfoList;

	public List<UIPlantGemSlot> m_UIPlantGemSlotList;
	
	public UIGemDetailInfo m_UIPlantEquipGemGemInfo;

	private user_plant m_CurrentUserPlant;

	public UIDraggablePanel m_UIDraggablePanel;

	/// <summary>
	/// Slot picked by Equip as the one to receive the selected gem after the player confirms.
	/// RealEquip reads it, so Equip must set it first.
	/// </summary>
	private UIPlantGemSlot m_EquipUIPlantGemSlot;

	/// <summary>
	/// Last upgrade layer created by UpgradeGem. Once it is non-null, ShowSlotGemInfo redraws the
	/// chosen slot from manager data.
	/// </summary>
	private UIUpgradeGemLayer m_UIUpgradeGemLayer;

	/// <summary>
	/// True while local slot edits have not been saved. Successful save and CancelSave clear it.
	/// </summary>
	private bool m_IsChange = false;

	void Awake () 
	{
		m_menuGroup = m_GemItemParent.GetComponent<MenuGroup>();
		m_SlotMenuGroup.m_sameSendMessage = true;
	}
	
	void OnEnable () 
	{
		// The notify is added here and removed in OnDisable, so a disabled layer never rebuilds
		// its list from manager changes.
		UICutGemDataManager.GetInstance().AddNotify(ShowGemListNotify);
	}

	void OnDisable ()
	{
		UICutGemDataManager.GetInstance().RemoveNotify(ShowGemListNotify);
	}
	
	void ShowPlantGemSlotList(user_plant userPlant)
	{
		for (int i = 0; i < m_UIPlantGemSlotList.Count; i++) 
		{
			m_UIPlantGemSlotList[i].SetInfo(userPlant, this);
		}
	}

	/// <summary>
	/// Keeps only gems with an empty playerPlantId (not placed in any plant) that are not of
	/// GEM_TYPE_EXP.
	/// </summary>
	List<UserGemInfo> GetAvailableGemInfoList(List<UserGemInfo> realPlayerGemInfoList)
	{
		List<UserGemInfo> availableGemInfoList = new List<UserGemInfo>();

		foreach (UserGemInfo gemInfo in realPlayerGemInfoList) {
			if (gemInfo.m_PlayerGemstoneDetailInfo.playerPlantId == string.Empty
			    && gemInfo.m_PlayerGemstoneDetailInfo.gemType != UICutGemDataManager.GEM_TYPE_EXP) {
				availableGemInfoList.Add(gemInfo);
			}
		}

		return availableGemInfoList;
	}

	/// <summary>
	/// The bag limit counts both the free list and EXP gems. For example, 95 listed plus 4 EXP gems
	/// gives 99, which counts as full and blocks unequipping.
	/// </summary>
	bool IsGemListLimitExceeded() {
		if (m_PlayerGemInfoList.Count + UICutGemDataManager.GetInstance().GetExpGemCount() >= 99) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Returns the cached list when there is one. Otherwise it builds a separate list from the
	/// manager's filtered gems, so local Add and Remove calls change only this screen's list.
	/// </summary>
	private List<UserGemInfo> GetPlayerGemInfoList() 
	{
		if (m_PlayerGemInfoList == null) {
			List<UserGemInfo> realPlayerGemInfoList = UICutGemDataManager.GetInstance().GetPlayerGemInfoList();
			List<UserGemInfo> availableGemInfoList = GetAvailableGemInfoList(realPlayerGemInfoList);
			List<UserGemInfo> copyAllGemInfoList = new List<UserGemInfo>();
			
			for ( int i = 0; i < availableGemInfoList.Count; i++) {
				copyAllGemInfoList.Add(availableGemInfoList[i]);
			}
			return copyAllGemInfoList;
		} else {			
			return m_PlayerGemInfoList;
		}
	}

	/// <summary>
	/// Called by the manager's notify. It drops the cache, rebuilds the list and then restores the
	/// detail panel: the selected slot's gem if a slot is selected, otherwise the first listed gem,
	/// or with an empty list the first occupied usable slot.
	/// </summary>
	void ShowGemListNotify()
	{
		ShowGemList(false, true);
		int slotIdx = m_SlotMenuGroup.GetSelectItem();
		if (slotIdx != -1) {
			ShowSlotGemInfo(slotIdx);
		} else {
			ShowGemDetailInfo(-1);
		}
	}

	void ShowGemList(bool init)
	{
		ShowGemList(init, false);
	}

	/// <summary>
	/// Rebuilds every list item from scratch. When isNotify is set, the cache is cleared so fresh
	/// manager data is read.
	/// </summary>
	void ShowGemList(bool init, bool isNotify)
	{
		Transform itemParentTrans = m_GemItemParent.transform;
		m_menuGroup.DelAllItem();
		CommonFunc.DestroyAllChild(itemParentTrans);

		if (isNotify) {
			m_PlayerGemInfoList = null;
		}
		m_PlayerGemInfoList = GetPlayerGemInfoList();
		// Sorting happens before items are created, so each menu index i added below matches
		// m_PlayerGemInfoList[i] in the sorted order. Selection indices read later rely on this.
		m_PlayerGemInfoList.Sort(new UserGemInfoDescComparer());

		if(m_PlayerGemInfoList != null)
		{
			for (int i = 0; i < m_PlayerGemInfoList.Count; i++) 
			{
				GameObject newObj = CommonFunc.CreateGameObjectByPath ("Prefab/CutGem/UICutGemItem", itemParentTrans, new Vector3(0f, 0f, -2f));
				UICutGemItem gemItem = newObj.GetComponent <UICutGemItem>();
				gemItem.SetInfo( m_PlayerGemInfoList[i]);
				m_menuGroup.AddMenuGroupItemByIdx(newObj, i);
			}
		}

		m_GemItemParent.Reposition();

		// A first build (init) keeps the scroll position, and later rebuilds reset it to the
		// origin.
		if(!init) {
			m_UIDraggablePanel.ResetPositionByOrigiPosition();
		}
	}

	/// <summary>
	/// Discards local edits. It reloads the free list from the manager, redraws slots from
	/// PlantGemSlotManager data and reselects a detail gem.
	/// </summary>
	void CancelSave() {
		m_IsChange = false;
		m_PlayerGemInfoList = null;
		ShowGemList(false);
		ShowPlantGemSlotList(m_CurrentUserPlant);
		ShowInitGemDetailInfo();
	}

	/// <summary>
	/// Returns true when a save/discard dialog was shown, so callers stop their own action. OK
	/// calls SendEquipRequest and Back calls CancelSave, both looked up by the method-name strings,
	/// so renaming those methods breaks the dialog.
	/// </summary>
	public bool OnSaveGemEquipInfo()
	{
		if (m_IsChange) {
			string contentMsg = "您是否确认装备这些宝石?";
			DialogBtnDefine outBtnDefine = new DialogBtnDefine();
			outBtnDefine.BtnText = StringInfo.getString(StringInfo.STR_BACK);
			outBtnDefine.ClickBtnListener = gameObject;
			outBtnDefine.closeDialog = true;
			outBtnDefine.ClickFuncName = "CancelSave";
			DialogBtnDefine leftButtonDefine = new DialogBtnDefine();
			leftButtonDefine.BtnText = StringInfo.getString(StringInfo.STR_OK);
			leftButtonDefine.ClickBtnListener = gameObject;
			leftButtonDefine.ClickFuncName = "SendEquipRequest";
			leftButtonDefine.closeDialog = true;

			DialogManager.showTwoBtnTextCommonDialog(contentMsg, leftButtonDefine, outBtnDefine, outBtnDefine);
			return true;
		}

		return false;
	}

	/// <summary>
	/// With -1, the first slot that both holds a gem and is usable gets selected, or the panel
	/// hides if none does. Either way the list selection is cleared, so only one of the two menu
	/// groups stays selected.
	/// </summary>
	void ShowSlotGemInfo(int idx)
	{
		if (idx == -1) {	
			//Show first use slot
			for (int i = 0; i < m_UIPlantGemSlotList.Count; i++) {
				if(m_UIPlantGemSlotList[i].m_UserGemInfo != null && m_UIPlantGemSlotList[i].isCanUsed) {
					m_UIPlantEquipGemGemInfo.SetCurrentGem(m_UIPlantGemSlotList[i].m_UserGemInfo, true);
					m_SlotMenuGroup.SetNewSelectItem(i);
					m_menuGroup.SetNewSelectItem(-1);
					return;
				}
			}
			m_UIPlantEquipGemGemInfo.HideInfo();
			return;
		}
		
		m_UIPlantEquipGemGemInfo.SetCurrentGem(m_UIPlantGemSlotList[idx].m_UserGemInfo, true);

		if (m_UIUpgradeGemLayer != null) {
			m_UIPlantGemSlotList[idx].SetInfo(m_CurrentUserPlant, this);
		}

		m_SlotMenuGroup.SetNewSelectItem(idx);
		m_menuGroup.SetNewSelectItem(-1);

	}


	/// <summary>
	/// Selects and shows the first listed gem. With an empty list it falls back to the first
	/// occupied slot.
	/// </summary>
	void ShowInitGemDetailInfo()
	{
		if(m_PlayerGemInfoList.Count <= 0) {
			ShowSlotGemInfo(-1);
		} else {
			m_UIPlantEquipGemGemInfo.SetCurrentGem(m_PlayerGemInfoList[0], false);
			m_menuGroup.SetNewSelectItem(0);
			OnGemClick(0);
		}
	}

	void ShowGemDetailInfo(int slotIdx)
	{
		if(m_PlayerGemInfoList.Count <= 0) {
			ShowSlotGemInfo(slotIdx);
		} else {
			m_UIPlantEquipGemGemInfo.SetCurrentGem(m_PlayerGemInfoList[0], false);
			m_menuGroup.SetNewSelectItem(0);
			OnGemClick(0);
		}
	}
	
	/// <summary>
	/// The gem list is built only when the grid has no children. The free-gem list does not depend
	/// on the plant, so switching plants just redraws the slots.
	/// </summary>
	public void OnPlantClick(user_plant userPlant)
	{
		m_CurrentUserPlant = userPlant;
		m_UIPlantEquipGemBasicPlantInfo.SetInfo(userPlant);
		ShowPlantGemSlotList(userPlant);

		if (m_GemItemParent.transform.childCount <= 0) {
			ShowGemList(true);
		}
		
		ShowInitGemDetailInfo();
	}
	
	/// <summary>
	/// Sends the equip request straight away, with no confirmation dialog.
	/// </summary>
	void Save(GameObject item)
	{
		SendEquipRequest();
	}
	
	void OnGemClick(int idx)
	{
		
		m_SlotMenuGroup.SetNewSelectItem(-1);

		m_UIPlantEquipGemGemInfo.SetCurrentGem(m_PlayerGemInfoList[idx], false);
		
	}
	
	/// <summary>
	/// A selected list gem takes priority over a selected slot. EXP gems are refused, and pending
	/// edits must be saved or discarded before the upgrade layer opens, because OnSaveGemEquipInfo
	/// returning true aborts here.
	/// </summary>
	void UpgradeGem(GameObject item)
	{
		int idx = m_menuGroup.GetSelectItem();
		
		if(idx != -1) {
			if(m_PlayerGemInfoList[idx].m_PlayerGemstoneDetailInfo.gemType == UICutGemDataManager.GEM_TYPE_EXP) {
				Toast.showToast("经验宝石无法升级!", ToastConfig.ToastShowLength.minddleLen);
			} else {

				if(OnSaveGemEquipInfo())
					return;

				GameObject upgradeGemLayerGO =  CommonFunc.CreateGameObjectByPath ("Prefab/CutGem/UIUpgradeGemLayer", null, Vector3.one);
				m_UIUpgradeGemLayer = upgradeGemLayerGO.GetComponent <UIUpgradeGemLayer>();
				m_UIUpgradeGemLayer.InitGemList(m_PlayerGemInfoList[idx]);
			}
		} else {
			int slotIdx = m_SlotMenuGroup.GetSelectItem();

			if(slotIdx != -1 && m_UIPlantGemSlotList[slotIdx].m_UserGemInfo != null && m_UIPlantGemSlotList[slotIdx].isCanUsed) {
				if(OnSaveGemEquipInfo())
					return;

				GameObject upgradeGemLayerGO =  CommonFunc.CreateGameObjectByPath ("Prefab/CutGem/UIUpgradeGemLayer", null, Vector3.one);
				m_UIUpgradeGemLayer = upgradeGemLayerGO.GetComponent <UIUpgradeGemLayer>();
				m_UIUpgradeGemLayer.InitGemList(m_UIPlantGemSlotList[slotIdx].m_UserGemInfo);
			}
		}
	}

	/// <summary>
	/// The material-opened slot is entry 5 of the open-info list (the sixth slot), so fewer than
	/// six entries is logged and ignored.
	/// </summary>
	void GetMaterialOpen() {
		List<cap_gemstone_grid_open> plantGemSlotOpenInfoProtobufList = PlantGemSlotManager.GetInstance().GetGemSlotOpenInfoList();
	
		if (plantGemSlotOpenInfoProtobufList.Count < 6) {
			Debug.LogError("Grid Must >= 6");
			return;
		}
		
		int materialId = plantGemSlotOpenInfoProtobufList[5].material_id;
		user_material ownMaterialInfo = WarehouseMaterialData.GetInstance().GetMaterialInfoByMaterialId(materialId);
		
		// When no material of this id is owned, its name comes from the static material table
		// instead of the warehouse record.
		if (ownMaterialInfo == null) {
			cap_material needMaterialInfo = PersistenceGameData.GetInstance().GetMaterialById(materialId);
			string hintStr = "需要使用" + plantGemSlotOpenInfoProtobufList[5].material_num + "个”" + needMaterialInfo.material_name 
				+ "“才能开启该插槽，" + needMaterialInfo.material_name + "可在商城道具处购买。";
			
			Toast.showToast(hintStr, ToastConfig.ToastShowLength.minddleLen);
		} else {
			// An owned count below material_num shows a hint and stops, so the confirmation dialog
			// appears only when enough material is held.
			if (ownMaterialInfo.materialInfo.materialNum < plantGemSlotOpenInfoProtobufList[5].material_num) {
				string hintStr = "您还需要" + plantGemSlotOpenInfoProtobufList[5].material_num + "个”" + ownMaterialInfo.materialDetail.material_name 
					+ "“才能开启该插槽，" + ownMaterialInfo.materialDetail.material_name + "可在商城道具处购买。";
				
				Toast.showToast(hintStr, ToastConfig.ToastShowLength.minddleLen);
				return;
			}
			
			string contentMsg = "确认使用" + plantGemSlotOpenInfoProtobufList[5].material_num + "个" + ownMaterialInfo.materialDetail.material_name + "开启?";
			
			DialogBtnDefine outBtnDefine = new DialogBtnDefine();
			outBtnDefine.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
			outBtnDefine.closeDialog = true;
			
			DialogBtnDefine leftButtonDefine = new DialogBtnDefine();
			leftButtonDefine.BtnText = StringInfo.getString(StringInfo.STR_OK);
			leftButtonDefine.ClickBtnListener = gameObject;
			leftButtonDefine.ClickFuncName = "SendOpenPlantGemGridReq";
			leftButtonDefine.closeDialog = true;
			
			DialogManager.showTwoBtnTextCommonDialog(contentMsg, leftButtonDefine, outBtnDefine);
		}
	}
	
	/// <summary>
	/// Asks to open one more grid on the current plant. The reply is handled in OnNetworkResponse,
	/// which routes on the message's head code because this request and the equip request share the
	/// same send id.
	/// </summary>
	void SendOpenPlantGemGridReq() {
		OpenPlantGemGridReq netObj = new OpenPlantGemGridReq();
		netObj.id = UserData.GetInstance().GetPlayerInfoId();
		netObj.token = UserData.GetInstance().GetPlayerInfoToken();
		netObj.gridNum = 1;
		netObj.playerPlantId = m_CurrentUserPlant.plantInfo.playerPlantId;
		NetWorkManager.getInstance().sendRequest (
			20, 
			netObj, OnNetworkResponse);
		
		Waiting.ShowWaiting();
	}

	/// <summary>
	/// Clears the list selection and shows the tapped slot's gem. A slot locked only for material
	/// (m_IsMaterialOpen) still takes clicks and starts the open flow here.
	/// </summary>
	void OnSlotChange(int idx)
	{
		//Clear Equip Select Icon
		m_menuGroup.SetNewSelectItem(-1);
		UIPlantGemSlot UIPlantGemSlot = m_UIPlantGemSlotList[idx].GetComponent<UIPlantGemSlot>();
		m_UIPlantEquipGemGemInfo.SetCurrentGem(UIPlantGemSlot.m_UserGemInfo, true);

		if(UIPlantGemSlot.m_IsMaterialOpen) {
			GetMaterialOpen();
		}
	}
	
	/// <summary>
	/// Sends the whole slot layout at once, not a diff. Each filled slot at list index i is sent
	/// with equipPos i+1, so the first slot is position 1, and empty slots are omitted.
	/// </summary>
	void SendEquipRequest() 
	{
		MosaictPlayerGemReq netObj = new MosaictPlayerGemReq();
		netObj.id = UserData.GetInstance().GetPlayerInfoId();
		netObj.token = UserData.GetInstance().GetPlayerInfoToken();
		netObj.playerPlantEquipList = new PlayerPlantEquipArray();
		netObj.playerPlantEquipList.playerPlantId = m_CurrentUserPlant.plantInfo.playerPlantId;
		netObj.playerPlantEquipList.refType = (int)Globe.EquipType.EQUIP_TYPE_GEM;
		netObj.playerPlantEquipList.PlayerPlantEquipList = new List<PlayerPlantEquipInfo>();

		for (int i = 0; i < m_UIPlantGemSlotList.Count; i++) {
			if(m_UIPlantGemSlotList[i].m_UserGemInfo != null) {
				PlayerPlantEquipInfo playerPlantEquipInfo = new PlayerPlantEquipInfo();
				playerPlantEquipInfo.refId = m_UIPlantGemSlotList[i].m_UserGemInfo.m_PlayerGemstoneDetailInfo.playerGemId;
				playerPlantEquipInfo.equipPos = (byte)(i + 1);
				netObj.playerPlantEquipList.PlayerPlantEquipList.Add(playerPlantEquipInfo);
			}
		}
		
		NetWorkManager.getInstance().sendRequest(
			20, 
			netObj, OnNetworkResponse);

		Waiting.ShowWaiting();
	}
	
	void OnNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) 
	{		
		if(JR_NetContants.MessageError.Success == errorType) //servererror = 0
		{
			Waiting.HideWaiting ();
			
			// On a successful equip, the same 1-based positions are written into each slotted gem
			// before the manager is reset with them. SetInfo later finds gems by this pos.
			if(msg.head.code == (int)ZaldaRa.GameConfig.RoleServiceCmds.role_send_equip_gem) {
				MosaictPlayerGemResp netObj = (MosaictPlayerGemResp)msg.message;

				if(netObj.errorCode == (int)ZaldaRa.GameConfig.ERROR_CODE.SUCCESS) {
					
					List<PlayerGemstoneDetailInfo> protobufList = new List<PlayerGemstoneDetailInfo>();
					for (int i = 0; i < m_UIPlantGemSlotList.Count; i++) {
						if(m_UIPlantGemSlotList[i].m_UserGemInfo != null) {
							m_UIPlantGemSlotList[i].m_UserGemInfo.m_PlayerGemstoneDetailInfo.pos = (byte)(i + 1);
							protobufList.Add(m_UIPlantGemSlotList[i].m_UserGemInfo.m_PlayerGemstoneDetailInfo);
						}
					}

					UICutGemDataManager.GetInstance().ResetEquip(m_CurrentUserPlant.plantInfo.playerPlantId, protobufList);
					Toast.showToast("保存成功", ToastConfig.ToastShowLength.shortLen);
					m_IsChange = false;
				} else {
					Toast.showToast(netObj.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}

			} else if (msg.head.code == (int)ZaldaRa.GameConfig.RoleServiceCmds.role_open_plant_gem_grid) {
				OpenPlantGemGridResp netObj = (OpenPlantGemGridResp)msg.message;
				
				if(netObj.errorCode == (int)ZaldaRa.GameConfig.ERROR_CODE.SUCCESS) {
					SpriteHouseData.GetInstance().ChangeGridNumByPlayerPlantId(m_CurrentUserPlant.plantInfo.playerPlantId);
					// Only slot list index 5 is redrawn, after the plant's grid count is changed
					// in SpriteHouseData, so that it unlocks.
					m_UIPlantGemSlotList[5].SetInfo(m_CurrentUserPlant, this);
					Toast.showToast("解除封印，开启插槽成功！", ToastConfig.ToastShowLength.longLen);
					UserData.GetInstance().ChangeUserBalance(netObj.balanceInfoList);
				} else {
					Toast.showToast(netObj.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
			}
		}
	}

	/// <summary>
	/// Confirmed replacement started from Equip. The gem is captured by reference before the list
	/// changes, because Add, Remove and the re-sort in ShowGemList shift the indices, and the
	/// slot's previous gem goes back into the free list.
	/// </summary>
	void RealEquip()
	{
		m_IsChange = true;
		int idx = m_menuGroup.GetSelectItem();
		UserGemInfo equipGemInfo = m_PlayerGemInfoList[idx];
		
		UserGemInfo returnGemInfo = m_EquipUIPlantGemSlot.m_UserGemInfo;
		m_PlayerGemInfoList.Add(returnGemInfo);
		m_PlayerGemInfoList.Remove(equipGemInfo);
		ShowGemList(false);
		m_EquipUIPlantGemSlot.Equip(equipGemInfo);
		MenuGroupItem menuGroupItem = m_EquipUIPlantGemSlot.GetComponent<MenuGroupItem>();
		ShowGemDetailInfo(menuGroupItem.getIndex());
		
		Toast.showToast("装备成功.", ToastConfig.ToastShowLength.minddleLen);
	}

	/// <summary>
	/// With no list gem selected, this unequips the selected slot's gem into the list, unless the
	/// bag is full. With a list gem selected, it equips that gem.
	/// </summary>
	void Equip(GameObject item) {
		if(m_menuGroup.GetSelectItem() == -1) {
			if(IsGemListLimitExceeded()) {
				Toast.showToast("你的宝石背包已满，不可卸下宝石！", ToastConfig.ToastShowLength.minddleLen);
			} else {

				int slotIdx = m_SlotMenuGroup.GetSelectItem();
				UIPlantGemSlot selectUIPlantGemSlot = m_UIPlantGemSlotList[slotIdx].GetComponent<UIPlantGemSlot>();
				UserGemInfo unEquipGemInfo = selectUIPlantGemSlot.m_UserGemInfo;

				m_PlayerGemInfoList.Add(unEquipGemInfo);
				ShowGemList(false);
				selectUIPlantGemSlot.UnEquip();
				m_UIPlantEquipGemGemInfo.SetCurrentGem(m_PlayerGemInfoList[0], false);
				m_IsChange = true;
			}
		} else { 

			int idx = m_menuGroup.GetSelectItem();
			UserGemInfo selectGemInfo = m_PlayerGemInfoList[idx];

			if(selectGemInfo.m_PlayerGemstoneDetailInfo.gemType == UICutGemDataManager.GEM_TYPE_EXP) {
				Toast.showToast("经验宝石无法装备", ToastConfig.ToastShowLength.minddleLen);
				return;
			}

			bool equipType = false;
			bool needDontKnow = false;
			UserGemInfo equipedGemInfo = null;
			// Looks for a slot already holding the same gemType. needDontKnow marks that one
			// exists. equipType marks that the slotted gem is better, by higher quality or by
			// equal quality and higher level, which needs confirmation through RealEquip.
			foreach (UIPlantGemSlot uiPlantGemSlot in m_UIPlantGemSlotList)
			{
				if(uiPlantGemSlot.m_UserGemInfo != null && uiPlantGemSlot.m_UserGemInfo.m_PlayerGemstoneDetailInfo.gemType == selectGemInfo.m_PlayerGemstoneDetailInfo.gemType) 
				{
					needDontKnow = true;
					m_EquipUIPlantGemSlot = uiPlantGemSlot;

					if(uiPlantGemSlot.m_UserGemInfo.m_GemStone.gem_quality > selectGemInfo.m_GemStone.gem_quality) {
						equipedGemInfo = uiPlantGemSlot.m_UserGemInfo;
						equipType = true;
						m_EquipUIPlantGemSlot = uiPlantGemSlot;
						break;
					} else if(uiPlantGemSlot.m_UserGemInfo.m_GemStone.gem_quality == selectGemInfo.m_GemStone.gem_quality 
					          && uiPlantGemSlot.m_UserGemInfo.m_PlayerGemstoneDetailInfo.gemLevel > selectGemInfo.m_PlayerGemstoneDetailInfo.gemLevel) {
						equipedGemInfo = uiPlantGemSlot.m_UserGemInfo;
						equipType = true;
						m_EquipUIPlantGemSlot = uiPlantGemSlot;
						break;
					} 
				}
			}

			string hintInfoStr = string.Empty;
			// For example, slotted quality 3 against selected quality 2 gives the quality-based
			// question, and equal quality with slotted level 5 against selected level 3 gives the
			// level-based question.
			if(needDontKnow) {
				if(equipType) {
					if(equipedGemInfo.m_GemStone.gem_quality > selectGemInfo.m_GemStone.gem_quality) {
						hintInfoStr = "你确定要将" + selectGemInfo.m_GemStone.gem_name + "替换已装备的" + equipedGemInfo.m_GemStone.gem_name+"?";
					} else {
						hintInfoStr = "你确定要将" + selectGemInfo.m_PlayerGemstoneDetailInfo.gemLevel + "级"
							+ selectGemInfo.m_GemStone.gem_name + "替换已装备的"
								+ equipedGemInfo.m_PlayerGemstoneDetailInfo.gemLevel + "级" 
									+ equipedGemInfo.m_GemStone.gem_name;
					}

					string contentMsg = hintInfoStr;

					DialogBtnDefine outBtnDefine = new DialogBtnDefine();
					outBtnDefine.BtnText = StringInfo.getString(StringInfo.STR_BACK);
					outBtnDefine.ClickBtnListener = gameObject;
					outBtnDefine.closeDialog = true;
					DialogBtnDefine leftButtonDefine = new DialogBtnDefine();
					leftButtonDefine.BtnText = StringInfo.getString(StringInfo.STR_OK);
					leftButtonDefine.ClickBtnListener = gameObject;
					leftButtonDefine.ClickFuncName = "RealEquip";
					leftButtonDefine.closeDialog = true;
					
					DialogManager.showTwoBtnTextCommonDialog(contentMsg, leftButtonDefine, outBtnDefine);
				} else {
						// The slotted gem is not better, so the two swap immediately: the old gem
						// returns to the list and the new one leaves it by id. If several slots
						// matched without a break, m_EquipUIPlantGemSlot is the last one scanned.
						m_PlayerGemInfoList.Add(m_EquipUIPlantGemSlot.m_UserGemInfo);
						m_EquipUIPlantGemSlot.Equip(selectGemInfo);
						RemoveByPlayerGemId(selectGemInfo.m_PlayerGemstoneDetailInfo.playerGemId);
						m_IsChange = true;
						ShowGemList(false);
						MenuGroupItem menuGroupItem = m_EquipUIPlantGemSlot.GetComponent<MenuGroupItem>();
						ShowGemDetailInfo(menuGroupItem.getIndex());
						Toast.showToast("装备成功.", ToastConfig.ToastShowLength.minddleLen);
				}
			} else {
				// No slot holds this type, so the gem goes into the first empty usable slot. A
				// toast reports that the slots are full when there is none.
				foreach (UIPlantGemSlot uiPlantGemSlot in m_UIPlantGemSlotList)
				{
					if(uiPlantGemSlot.m_UserGemInfo == null && uiPlantGemSlot.isCanUsed) 
					{
						RemoveByPlayerGemId(selectGemInfo.m_PlayerGemstoneDetailInfo.playerGemId);
						uiPlantGemSlot.Equip(selectGemInfo);
						m_IsChange = true;
						ShowGemList(false);
						MenuGroupItem menuGroupItem = uiPlantGemSlot.GetComponent<MenuGroupItem>();
						ShowGemDetailInfo(menuGroupItem.getIndex());
						Toast.showToast("装备成功.", ToastConfig.ToastShowLength.minddleLen);
						return;
					}
				}
				Toast.showToast("宠物插槽已满，请先卸下宝石再装备。", ToastConfig.ToastShowLength.minddleLen);
			}
		}
	}

	/// <summary>
	/// Removes only the first entry with a matching id and does nothing if none matches.
	/// </summary>
	private void RemoveByPlayerGemId(string playerGemId) {
		for(int i = 0; i < m_PlayerGemInfoList.Count; i++) {
			if(m_PlayerGemInfoList[i].m_PlayerGemstoneDetailInfo.playerGemId 
			   == playerGemId) {
				m_PlayerGemInfoList.RemoveAt(i);
				return;
			}
		}
		
	}
	
	/// <summary>
	/// Pending edits must be saved or discarded before the scene changes.
	/// </summary>
	void GoToGemScene(GameObject item) {
		if(OnSaveGemEquipInfo())
			return;

		CommonFunc.LoadNewLevel("GemScene");
	}
}
