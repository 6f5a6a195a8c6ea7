/*
 * Shows announcements as a horizontal strip of pages 600 units apart under m_noticeParent, with a
 * row of dots marking the current page. On Start it loads all announcements from persisted data
 * and opens at the first one flagged popup == 1, or at page 0. It then trims the dots to the
 * notice count and clears every popup flag. Paging moves the strip to -index * 600, Update maps
 * the strip's x back to a dot each frame, and NoticeOnDrag moves the strip directly while
 * dragging.
 */
using UnityEngine;
using System.Collections.Generic;
public class NoticeLayer : BackDeal {
	
	public MenuGroup 				m_DotGroup;
	public List<const_user_announcement> m_noticeList;
	public Transform m_noticeParent;
	public NoticeOnDrag noticeOnDrag;

	/// <summary>
	/// Dot spacing that DesideDot uses to recentre the remaining dots.
	/// </summary>
	private int sep = 42;


	private void SetNoticeInfo(int idx)
	{
		// Every call destroys and rebuilds all pages, so the pages follow the current
		// m_noticeList.
		CommonFunc.DestroyAllChild (m_noticeParent);

		if (m_noticeList.Count > idx) {
			// Moving the parent left by idx pages puts page idx at the origin, e.g. idx 2 gives x
			// = -1200.
			m_noticeParent.localPosition = new Vector3 (-idx * 600, m_noticeParent.localPosition.y, m_noticeParent.localPosition.z);
			for (int i = 0; i < m_noticeList.Count; i++) {
				Vector3 pos = new Vector3 (i * 600, 0, -1);
				GameObject obj = CommonFunc.CreateGameObjectByPath ("Prefab/MainMenuScene/NoticeLayer/NoticeItem", m_noticeParent, pos);

				NoticeInfo noticeInfo = obj.GetComponent<NoticeInfo> ();
				noticeInfo.SetNoticeInfo (m_noticeList [i].time, m_noticeList [i].content);	
			}
		} else {
			// With an empty list a single placeholder page with the no-notice strings is shown.
			Vector3 pos = new Vector3 (0, 0, -1);
			GameObject obj = CommonFunc.CreateGameObjectByPath ("Prefab/MainMenuScene/NoticeLayer/NoticeItem", m_noticeParent, pos);

			NoticeInfo noticeInfo = obj.GetComponent<NoticeInfo> ();
			noticeInfo.SetNoticeInfo (StringInfo.getString (StringInfo.STR_NO_NOTICE_TITLE), StringInfo.getString (StringInfo.STR_NO_NOTICE_DES));	
		}
	}

	public override void DealBackKey ()
	{
		Close (null);
	}

	private void Close(GameObject item)
	{
		Destroy (gameObject);
	}

	private void SetAllItemToNotPopup()
	{
		PersistenceUserData.GetInstance().SetAllAnnouncementNotPopup(0);
	}

	private void GetNoticeList()
	{
		m_noticeList = PersistenceUserData.GetInstance ().GetAllAnnouncementList ();
		for (int i = 0; i < m_noticeList.Count; ++i) 
		{
			if (m_noticeList[i].popup == 1)
			{
				// The first flagged announcement wins, and later ones are not considered.
				m_DotGroup.SetNewSelectItem(i);
				SetNoticeInfo(i);
				DesideDot();
				return;
			}
		}
		DesideDot ();
		SetNoticeInfo (0);
	}

	// Use this for initialization
	void Start () {

		BackDealManager.getInstance ().Add (this);
		LayerManager.getInstance ().addOnSpeicalCommonLayer (gameObject,true);
		GetNoticeList ();
		// This runs after GetNoticeList, so the popup flags are read before they are cleared.
		SetAllItemToNotPopup();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_noticeParent.localPosition.x > 0) 
		{
			m_DotGroup.SetNewSelectItem (0);
		}
		else if (m_noticeParent.localPosition.x < -(m_noticeList.Count - 1)*600)
		{
			m_DotGroup.SetNewSelectItem (m_noticeList.Count - 1);
		}
		else
		{
			// The 300 offset rounds to the nearest page: x = -900 gives |(-1200)/600| = 2, and x =
			// -700 gives |(int)(-1000/600)| = 1.
			m_DotGroup.SetNewSelectItem (Mathf.Abs((int)((m_noticeParent.localPosition.x - 300) / 600)));
		}
	}

	public void NextNotice()
	{
		int temp = m_DotGroup.GetSelectItem ();
		// The dot index, not the strip position, decides which page counts as current.
		if (temp >= m_noticeList.Count - 1) {
			return;
		} 

		SetNoticeInfo (temp + 1);
		m_DotGroup.SetNewSelectItem (temp + 1);
	}

	void DesideDot()
	{
		if (m_noticeList.Count > 1 && m_noticeList.Count < 12) {
			// Expects the group to hold 12 dots. With 5 notices, dots 5 to 11 are hidden and
			// removed, and the rest shift right by (42 / 2) * 7 = 147 so the row stays centred.
			for(int i = m_noticeList.Count; i < 12; ++i)
				m_DotGroup.m_MenuGroup[i].SetActive(false);
			for (int i=11; i>=m_noticeList.Count; --i)
				m_DotGroup.m_MenuGroup.RemoveAt(i);

			int e = (sep / 2) *(12-m_noticeList.Count);
			for(int i = 0; i < m_DotGroup.m_MenuGroup.Count; ++i)
				m_DotGroup.m_MenuGroup[i].transform.localPosition = new Vector3(m_DotGroup.m_MenuGroup[i].transform.localPosition.x + e,
			                                                       	m_DotGroup.m_MenuGroup[i].transform.localPosition.y,
			                                                       	m_DotGroup.m_MenuGroup[i].transform.localPosition.z);
		} else if (m_noticeList.Count == 1 || m_noticeList.Count == 0) {
			for(int i = 0; i < 12; ++i)
				m_DotGroup.m_MenuGroup[i].SetActive(false);
			m_DotGroup.m_MenuGroup.Clear();
		}

	}

	public void PreNotice()
	{
		int temp = m_DotGroup.GetSelectItem ();
		if (temp <= 0) {
			return;
		} 
		
		SetNoticeInfo (temp - 1);
		m_DotGroup.SetNewSelectItem (temp - 1);
	}

	void OnDestroy()
	{
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
		BackDealManager.getInstance ().Del (this);
	}
}
