/*
 * Builds the announcement screen from the lists held by the AnnouncementData singleton. Start
 * registers the layer for back-key handling and the common layer stack, then reads the banner,
 * activity and update lists. It hands the banners to BannerLayer and creates one AnnouncementItem
 * row per announcement in two tables. It then shows the update flag, subscribes to flag changes
 * and marks every announcement as not to pop up. OnDestroy undoes the registrations, and
 * OnTabSelect switches which table the shared drag collider scrolls.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnouncementLayer : BackDeal {
	public List<AnnouncementBanner> m_bannerList;
	public List<Announcement> m_activityList;
	public List<Announcement> m_updateList;

	public GameObject	m_bannerObj;
	public UITable 	m_activityTable;
	public UITable 	m_updateTable;

	public UIDraggablePanel	m_activityDragPannel;
	public UIDraggablePanel	m_updateDragPannel;
	public UIDragPanelContents m_contentCollider;

	public RequestButton	m_updateFlag;


	private void Start () {
		BackDealManager.getInstance ().Add (this);
		LayerManager.getInstance ().addOnSpeicalCommonLayer (gameObject, true);

		// The lists must be read before the init calls below, because each of them reads these
		// fields.
		getAnnouncememtData ();
		initBanner ();
		initActivityList();
		initUpdateList();
		refreshUpdateFlag ();
		AnnouncementData.getInstance ().addShowNoticeFlagNotify (new AnnouncementData.ShowNoticeFlagNotify (refreshUpdateFlag));
		SetAllItemToNotPopup ();
	}

	private void OnDestroy() {
		BackDealManager.getInstance().Del(this);
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
		AnnouncementData.getInstance ().removeShowNoticeFlagNotify (new AnnouncementData.ShowNoticeFlagNotify (refreshUpdateFlag));
	}


	private void refreshUpdateFlag(){
		m_updateFlag.showNewRequest (AnnouncementData.getInstance ().UpdateFlag);
	}

	public override void DealBackKey ()
	{
		OnExit ();
	}

	private void OnExit(){
		Destroy(gameObject);
	}

	private void getAnnouncememtData(){
		m_bannerList = AnnouncementData.getInstance().AnnouncementBannerList;
		m_activityList = AnnouncementData.getInstance().ActiveAnnouncementList;
		m_updateList = AnnouncementData.getInstance().UpdateAnnouncementList;
	}

	private void initBanner(){
		m_bannerObj.GetComponent<BannerLayer>().showBanner(m_bannerList);
	}

	private void SetAllItemToNotPopup(){
		PersistenceUserData.GetInstance().SetAllAnnouncementNotPopup(0);
	}

	/// <summary>
	/// Creates one item per activity announcement, passing its 0-based index and type 1. A null or
	/// empty list creates nothing and leaves the table unrepositioned.
	/// </summary>
	private void initActivityList(){
		if(m_activityList == null || m_activityList.Count == 0){
			return;
		}
		for(int i = 0; i < m_activityList.Count; i++){
			GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/Announcement/AnnouncementItem", m_activityTable.transform, Vector3.zero);
			itemObj.GetComponent<AnnouncementItem>().showInfo(i, 1, m_activityList[i]);

		}
		// The table is laid out once, after all rows exist.
		m_activityTable.repositionNow = true;
	}

	private void initUpdateList(){
		if(m_updateList == null || m_updateList.Count == 0){
			return;
		}
		for(int i = 0; i < m_updateList.Count; i++){
			GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/Announcement/AnnouncementItem", m_updateTable.transform, Vector3.zero);
			itemObj.GetComponent<AnnouncementItem>().showInfo(i, 2, m_updateList[i]);
		}
		m_updateTable.repositionNow = true;
	}

	/// <summary>
	/// Tab 0 is activities and tab 1 is updates. The chosen panel is reset to its original position
	/// and becomes the panel the shared content collider drags. Opening the updates tab also clears
	/// the update flag if it is set.
	/// </summary>
	private void OnTabSelect(int idx){
		if (idx == 0) {
			m_activityDragPannel.ResetPositionByOrigiPosition();
			m_contentCollider.draggablePanel = m_activityDragPannel;
		} else if (idx == 1) {
			m_updateDragPannel.ResetPositionByOrigiPosition();
			m_contentCollider.draggablePanel = m_updateDragPannel;
			if (AnnouncementData.getInstance().UpdateFlag) {
				AnnouncementData.getInstance().setUpdateFlag(false);
			}
		}

	}
}
