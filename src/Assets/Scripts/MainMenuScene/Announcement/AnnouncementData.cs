/*
 * Holds the latest banner, activity and update announcement lists as a lazily created singleton,
 * and writes announcements not yet saved into the player's store through PersistenceUserData.
 * AddNotice replaces all three lists, treating null as empty, then saves the activity and update
 * announcements under their type. Only new update announcements raise the update flag. Listeners
 * added with addShowNoticeFlagNotify run on every setUpdateFlag call, whether or not the flag
 * changes. IsNeedTip scans saved announcements of every type for the popup marker.
 */
using System.Collections.Generic;

//公告数据：横幅、活动公告和更新公告，公告存到玩家数据库用于弹窗
public class AnnouncementData : AutoUpdateBase
{
	private static AnnouncementData m_instance = null;

	public delegate void ShowNoticeFlagNotify();
	/// <summary>
	/// Multicast event that is null while no listener is registered, which setUpdateFlag checks
	/// before invoking it.
	/// </summary>
	protected event ShowNoticeFlagNotify showNoticeFlagNotify;

	private List<AnnouncementBanner> m_announcementBannerList = new List<AnnouncementBanner>();
	private List<Announcement> m_activeAnnouncementList = new List<Announcement>();
	private List<Announcement> m_updateAnnouncementList = new List<Announcement>();

	//有新的更新公告
	private bool m_updateFlag = false;

	public static AnnouncementData getInstance()
	{
		if (m_instance == null)
		{
			m_instance = new AnnouncementData();
		}
		return m_instance;
	}

	public List<AnnouncementBanner> AnnouncementBannerList
	{
		get { return m_announcementBannerList; }
	}

	public List<Announcement> ActiveAnnouncementList
	{
		get { return m_activeAnnouncementList; }
	}

	public List<Announcement> UpdateAnnouncementList
	{
		get { return m_updateAnnouncementList; }
	}

	public bool UpdateFlag
	{
		get { return m_updateFlag; }
	}

	public void setUpdateFlag(bool flag)
	{
		m_updateFlag = flag;
		if (showNoticeFlagNotify != null)
		{
			showNoticeFlagNotify();
		}
	}

	public void addShowNoticeFlagNotify(ShowNoticeFlagNotify notify)
	{
		showNoticeFlagNotify += notify;
	}

	public void removeShowNoticeFlagNotify(ShowNoticeFlagNotify notify)
	{
		showNoticeFlagNotify -= notify;
	}

	public void AddNotice(List<AnnouncementBanner> bannerList, List<Announcement> activeList, List<Announcement> updateList)
	{
		// Null inputs become fresh empty lists, so the getters and SaveNewAnnouncement never see
		// null.
		m_announcementBannerList = bannerList != null ? bannerList : new List<AnnouncementBanner>();
		m_activeAnnouncementList = activeList != null ? activeList : new List<Announcement>();
		m_updateAnnouncementList = updateList != null ? updateList : new List<Announcement>();

		SaveNewAnnouncement(m_activeAnnouncementList, DataConfig.USER_ANNOUNCEMENT_ACTIVITY);
		// The result for activity announcements is ignored; only a new update announcement sets
		// the flag and fires the listeners.
		if (SaveNewAnnouncement(m_updateAnnouncementList, DataConfig.USER_ANNOUNCEMENT_UPDATE))
		{
			setUpdateFlag(true);
		}
	}

	//保存还没存过的公告，返回是否有新公告
	private bool SaveNewAnnouncement(List<Announcement> list, int type)
	{
		List<const_user_announcement> saved = PersistenceUserData.GetInstance().GetAnnouncementListByType(type);
		bool hasNew = false;
		foreach (Announcement item in list)
		{
			// Ids already stored for this type are skipped, so repeating AddNotice with the same
			// server list adds nothing and returns false.
			if (saved.Exists(s => s.id == item.id))
			{
				continue;
			}
			const_user_announcement announcement = new const_user_announcement();
			announcement.id = item.id;
			announcement.time = item.timeShow;
			announcement.content = item.content;
			announcement.popup = item.popup;
			announcement.type = type;
			PersistenceUserData.GetInstance().AddAnnouncement(announcement);
			hasNew = true;
		}
		return hasNew;
	}

	//是否有需要弹出的公告
	public bool IsNeedTip()
	{
		foreach (const_user_announcement item in PersistenceUserData.GetInstance().GetAllAnnouncementList())
		{
			if (item.popup == DataConfig.USER_NOTICE_POP)
			{
				return true;
			}
		}
		return false;
	}
}
