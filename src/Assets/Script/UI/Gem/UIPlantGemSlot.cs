/*
 * Draws one gem slot of a plant and holds the gem it currently shows. SetInfo resets the slot,
 * then locks it when the plant's level is below the requirement for this 1-based m_slotIdx, or,
 * for slot 6, while the plant still has five grids. Otherwise it shows the gem whose pos equals
 * m_slotIdx. Equip and UnEquip only change the display and m_UserGemInfo, and the owning layer
 * sends the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlantGemSlot : MonoBehaviour {
	[HideInInspector]
	public UIPlantEquipGemLayer m_UIPlantGemEquipGemLayer;
	/// <summary>
	/// 1-based position. SetInfo reads open-info entry m_slotIdx-1 and matches gems by pos ==
	/// m_slotIdx, so 0 would index -1.
	/// </summary>
	public int m_slotIdx;
	public UISprite m_lock;
	public UILabel m_needOpen;
	public UISprite m_bg;
	private BoxCollider m_BoxCollider;
	public UILabel m_GemQuality;
	public UILabel m_GemLevel;
	public UIIconManager m_GemIcon;
	public UISprite m_GemQualityBg;
	public GameObject m_GemInfo;
	public GameObject m_MaterialOpen;
	[HideInInspector]
	public UserGemInfo m_UserGemInfo;
	[HideInInspector]
	public bool isCanUsed = false;

	/// <summary>
	/// Set only by a non-level lock. It tells the layer that clicking this slot should start the
	/// material-open flow.
	/// </summary>
	public bool m_IsMaterialOpen = false;

	void Awake()
	{
		m_BoxCollider = gameObject.GetComponent<BoxCollider>();
	}
	
	/// <summary>
	/// A level lock disables the collider and shows "LV" plus the level, for example level 20 gives
	/// "LV20" followed by the suffix. Any other reason re-enables the collider so the locked slot
	/// can still be clicked to open it with material.
	/// </summary>
	void LockSlot(int reason, int level) {
		m_lock.gameObject.SetActive(true);
		m_BoxCollider.enabled = false;
		m_bg.spriteName = "Common_Frame_02";
		m_GemInfo.gameObject.SetActive(false);
		m_GemQualityBg.gameObject.SetActive(false);
		
		if(reason == (int)Globe.GRID_LOCKED_REASON.GRID_LOCKED_REASON_LEVEL) {
			m_needOpen.text = "LV" + level + "开启";
		} else {
			m_needOpen.text = string.Empty;
			
			if(m_MaterialOpen != null) {
				m_MaterialOpen.SetActive(true);
			}

			m_BoxCollider.enabled = true;
			m_IsMaterialOpen = true;
		}
	}
	
	UserGemInfo GetCurrentPosGemInfo(List<UserGemInfo> PlayerGemInfolist) {
		foreach (UserGemInfo userGemInfo in PlayerGemInfolist) {
			if(userGemInfo.m_PlayerGemstoneDetailInfo.pos == m_slotIdx) {
				return userGemInfo;
			}
		}
		
		return null;
	}

	public void UnEquip() {
		m_UserGemInfo = null;
		m_GemInfo.SetActive(false);
		isCanUsed = true;
	}

	public void Equip(UserGemInfo userGemInfo) {
		m_GemIcon.gameObject.SetActive(true);
		m_GemQualityBg.gameObject.SetActive(true);
		m_GemInfo.SetActive(true);
		m_UserGemInfo = userGemInfo;
		m_GemQuality.text = string.Empty + userGemInfo.m_GemStone.gem_quality;
		m_GemLevel.text = "LV." + userGemInfo.m_PlayerGemstoneDetailInfo.gemLevel;
		m_GemIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, userGemInfo.m_PlayerGemstoneDetailInfo.gemIcon);
		m_needOpen.text = string.Empty;
		m_lock.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Each call clears the previous gem and material flag before the lock checks, so redrawing a
	/// slot never keeps stale state. It returns false when the slot ends up locked.
	/// </summary>
	public bool SetInfo(user_plant userPlant, UIPlantEquipGemLayer UIPlantEquipGemLayer)
	{		
		m_IsMaterialOpen = false;
		if(m_MaterialOpen != null) {
			m_MaterialOpen.SetActive(false);
		}

		m_UserGemInfo = null;
		isCanUsed = true;

		m_UIPlantGemEquipGemLayer = UIPlantEquipGemLayer;
		m_bg.spriteName = "Common_Frame_01";
		List<cap_gemstone_grid_open> plantGemSlotOpenInfoProtobufList = PlantGemSlotManager.GetInstance().GetGemSlotOpenInfoList();
		cap_gemstone_grid_open plantGemSlotOpenInfoProtobuf = plantGemSlotOpenInfoProtobufList[m_slotIdx-1];
		
		if(m_slotIdx == 6) {
			if(plantGemSlotOpenInfoProtobuf.plant_level > userPlant.plantInfo.plantLevel) {
				LockSlot((int)Globe.GRID_LOCKED_REASON.GRID_LOCKED_REASON_LEVEL, plantGemSlotOpenInfoProtobuf.plant_level);
				isCanUsed = false;
				return false;
			} else if(userPlant.m_gemGridNum == 5) {
				LockSlot((int)Globe.GRID_LOCKED_REASON.GRID_LOCKED_REASON_NOT_OPEN, 0);
				isCanUsed = false;
				return false;
			} 
		} else {
			if(plantGemSlotOpenInfoProtobuf.plant_level > userPlant.plantInfo.plantLevel) {
				LockSlot((int)Globe.GRID_LOCKED_REASON.GRID_LOCKED_REASON_LEVEL, plantGemSlotOpenInfoProtobuf.plant_level);
				isCanUsed = false;
				return false;
			} 
		}

		List<UserGemInfo> PlayerGemInfolist = PlantGemSlotManager.GetInstance().GetPlayerGemstoneDetailInfoList(userPlant.plantInfo.playerPlantId);
		if(PlayerGemInfolist.Count > 0) 
		{
			UserGemInfo userGemInfo = GetCurrentPosGemInfo(PlayerGemInfolist);
			if(userGemInfo != null) 
			{
				m_GemInfo.SetActive(true);
				m_GemIcon.gameObject.SetActive(true);
				m_UserGemInfo = userGemInfo;
				m_GemQuality.text = string.Empty + userGemInfo.m_GemStone.gem_quality;
				m_GemLevel.text = "LV." + userGemInfo.m_PlayerGemstoneDetailInfo.gemLevel;
				m_GemIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, userGemInfo.m_PlayerGemstoneDetailInfo.gemIcon);
				m_needOpen.text = string.Empty;
				m_GemQualityBg.gameObject.SetActive(true);
				m_lock.gameObject.SetActive(false);
				m_BoxCollider.enabled = true;
			} else {
				SlotNull();
			}
		} else {
			SlotNull();
		}

		return true;
	}

	/// <summary>
	/// Shows an empty, unlocked and clickable slot.
	/// </summary>
	private void SlotNull() {
		m_GemQualityBg.gameObject.SetActive(false);
		m_GemQuality.text = string.Empty;
		m_GemLevel.text = string.Empty;
		m_GemIcon.gameObject.SetActive(false);
		m_needOpen.text = string.Empty;
		m_lock.gameObject.SetActive(false);
		m_BoxCollider.enabled = true;
	}
}
