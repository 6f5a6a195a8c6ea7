/*
 * Keeps one lazily created instance holding activity data pushed in from elsewhere, with a
 * per-type badge flag stored in the excitingFlag byte of each ExcitingActivities entry. Most
 * setters store their data, recompute their type's flag through SetExcitingFlagById, raise that
 * type's refresh event, then call SetShowMainMenuActivityFlag, which ORs all flags and raises the
 * main-menu event. A flag is only written once the exciting list is set and holds an entry of that
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityData
{
	public static int ACTIVITIES = 1;
	public static int DAILY_LOTTERY = 2;
	public static int DIAMOND_LOTTERY = 3;
	public static int SYSTEM_GIFT = 4;
	public static int TREASURE = 5;
	public static int CHARGERETURNAWARD = 6;
	
	public static int HAVE_FLAG = 1;
	public static int NO_FLAG = 0;


	private bool m_showMainMenuActivityFlag = false;
	private static ActivityData m_instance = null;
	private List<ExcitingActivities> m_excitingActivitiesList;
	private List<ActivitiesInfo> m_activitiesInfoList;
	private DailyLottery m_dailyLottery;
	private ShakeDiamond m_shakeDiamond;
	private List<SystemGiftBag> m_systemGiftBagList;
	private TreasureData m_treasureData;
	private bool m_isLastLottery = false;

	public bool IsLastLottery
	{
		get
		{
			return m_isLastLottery;
		}
		set
		{
			m_isLastLottery = value;
		}
	}


	/// <summary>
	/// Each event has an add/remove pair below; callers check for null before raising because an
	/// event with no subscribers is null.
	/// </summary>
	protected event RefreshFlagNotify m_refreshShowAwardFlagNotify;
	protected event RefreshFlagNotify m_refreshShowDailyLotteryFlagNotify;
	protected event RefreshFlagNotify m_refreshSystemGiftFlagNotify;
	protected event RefreshFlagNotify m_refreshTreasureFlagNotify;
	protected event RefreshFlagNotify m_refreshChargeReturnAwardFlagNotify;
	protected event RefreshFlagNotify m_refreshMainMenuFlagNotify;

	public static ActivityData getInstance()
	{
		if (m_instance == null)
		{
			m_instance = new ActivityData();
		}
		return m_instance;
	}

	/// <summary>
	/// The old object's lists and subscribers are not carried over to the instance the next
	/// getInstance creates.
	/// </summary>
	public static void destroy()
	{
		if (m_instance == null)
		{
			return;
		}

		Debug.Log("ActivityData destroy");

		m_instance = null;
	}

	/// <summary>
	/// Returns the flag of the first entry whose type matches id, false when none matches; the
	/// exciting list must already be set.
	/// </summary>
	public bool GetExcitingFlagById(int id)
	{
		for (int i = 0; i < m_excitingActivitiesList.Count; i++)
		{
			if (id == m_excitingActivitiesList[i].excitingType)
			{
				return m_excitingActivitiesList[i].excitingFlag == HAVE_FLAG;
			}
		}
		return false;
	}

	/// <summary>
	/// True when any entry has HAVE_FLAG, false for a null or empty list; this is the value behind
	/// the main-menu flag.
	/// </summary>
	private bool GetAllExcitingFlagById()
	{
		if (m_excitingActivitiesList != null)
		{
			for (int i = 0; i < m_excitingActivitiesList.Count; i++)
			{
				if (m_excitingActivitiesList[i].excitingFlag == HAVE_FLAG)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Writes isShow into every entry of the given type, not just the first; the int is cast to
	/// byte, and a null list is ignored.
	/// </summary>
	private void SetExcitingFlagById(int id, int isShow)
	{
		if (m_excitingActivitiesList != null)
		{
			for (int i = 0; i < m_excitingActivitiesList.Count; i++)
			{
				if (id == m_excitingActivitiesList[i].excitingType)
				{
					m_excitingActivitiesList[i].excitingFlag = (byte)isShow;
				}
			}
		}
	}

	public string GetTitleById(int id)
	{
		for (int i = 0; i < m_excitingActivitiesList.Count; i++)
		{
			if (id == m_excitingActivitiesList[i].excitingType)
			{
				return m_excitingActivitiesList[i].excitingName;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Recomputes the system-gift flag and the main-menu flag, but does not raise the system-gift
	/// event.
	/// </summary>
	public void SetSystemGiftBagList(List<SystemGiftBag> systemGiftBagList)
	{
		m_systemGiftBagList = systemGiftBagList;

		IsCanSystemGiftCanGet();
		SetShowMainMenuActivityFlag();

	}

	/// <summary>
	/// Marks every gift whose playerPrizeId equals prizeId as received; an unknown id changes
	/// nothing yet still refreshes flags and raises both events.
	/// </summary>
	public void SetSystemGiftBagItemGetted(string prizeId)
	{
		foreach(SystemGiftBag item in m_systemGiftBagList)
		{
			if (item.playerPrizeId == prizeId)
			{
				item.status = (byte)SystemGiftState.SYSTEM_GIFT_STATE_HAVE_RECEIVE;
			}
		}

		IsCanSystemGiftCanGet();

		if (m_refreshSystemGiftFlagNotify != null)
		{
			m_refreshSystemGiftFlagNotify();
		}



		SetShowMainMenuActivityFlag();
	}

	/// <summary>
	/// Side effect: the first gift not yet received sets the SYSTEM_GIFT flag and returns true, so
	/// statuses received then unreceived give true. All received or an empty list clears the flag;
	/// a null list leaves it untouched and returns false.
	/// </summary>
	public bool IsCanSystemGiftCanGet()
	{
		if (m_systemGiftBagList != null)
		{
			foreach(SystemGiftBag item in m_systemGiftBagList)
			{
				if (item.status != (byte)SystemGiftState.SYSTEM_GIFT_STATE_HAVE_RECEIVE)
				{
					SetExcitingFlagById(SYSTEM_GIFT, HAVE_FLAG);
					return true;
				}
			}
			SetExcitingFlagById(SYSTEM_GIFT, NO_FLAG);
		}
		return false;
	}

	public List<SystemGiftBag> GetSystemGiftBagList()
	{
		return m_systemGiftBagList;
	}


	public void SetExcitingActivitiesList(List<ExcitingActivities> excitingActivitiesList)
	{
		m_excitingActivitiesList = excitingActivitiesList;
		SetShowMainMenuActivityFlag();
	}

	public List<ExcitingActivities> GetExcitingActivitiesList()
	{
		return m_excitingActivitiesList;
	}

	public void addrefreshDailyLotteryFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshShowDailyLotteryFlagNotify += notify;
	}

	public void removeRefreshDialyLotteryFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshShowDailyLotteryFlagNotify -= notify;
	}

	public void addRefreshSystemGiftFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshSystemGiftFlagNotify += notify;
	}

	public void removeRefreshSystemGiftFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshSystemGiftFlagNotify -= notify;
	}
	
	public void addrefreshShowAwardFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshShowAwardFlagNotify += notify;
	}
	
	public void removerefreshShowAwardFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshShowAwardFlagNotify -= notify;
	}
	
	public void addRefreshTreasureFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshTreasureFlagNotify += notify;
	}
	
	public void removeRefreshTreasureFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshTreasureFlagNotify -= notify;
	}

	public void addRefreshChargeReturnAwardFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshChargeReturnAwardFlagNotify += notify;
	}
	
	public void removeRefreshChargeReturnAwardFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshChargeReturnAwardFlagNotify -= notify;
	}
	
	public void addRefreshMainMenuFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshMainMenuFlagNotify += notify;
	}
	
	public void removeRefreshMainMenuFlagNotify(RefreshFlagNotify notify)
	{
		this.m_refreshMainMenuFlagNotify -= notify;
	}


	public bool ShowMainMenuActivityFlag()
	{
		return m_showMainMenuActivityFlag;
	}

	private void SetShowMainMenuActivityFlag(bool tag)
	{
		m_showMainMenuActivityFlag = tag;
	}
	
	/// <summary>
	/// Raises the main-menu event on every call, even when the value did not change.
	/// </summary>
	public void SetShowMainMenuActivityFlag()
	{
		if (GetAllExcitingFlagById())
		{
			SetShowMainMenuActivityFlag(true);
		}
		else
		{
			SetShowMainMenuActivityFlag(false);
		}
		if (m_refreshMainMenuFlagNotify != null)
		{
			m_refreshMainMenuFlagNotify();
		}
	}
	
	public void SetShowCanReceiveAwardFlag(int isShow)
	{	
		SetExcitingFlagById(ACTIVITIES, isShow);
		if (m_refreshShowAwardFlagNotify != null)
		{
			m_refreshShowAwardFlagNotify();
		}
	}

	/// <summary>
	/// Clears the flag, then sets it once per unclaimed entry, so the award event fires 1 +
	/// unclaimed times: three entries with two unclaimed raise it three times. The activities info
	/// list must be set first.
	/// </summary>
	public void SetShowCanReceiveAwardFlag()
	{
		SetShowCanReceiveAwardFlag(NO_FLAG);
		for(int i = 0; i < m_activitiesInfoList.Count; i++)
		{
			if (m_activitiesInfoList[i].activitiesStatus == (byte)ActivitiesInfoState.MAIN_MENU_ACTIVITIES_STATE_HAVE_NOT_GET)
			{
				SetShowCanReceiveAwardFlag(HAVE_FLAG);
			}
		}

		SetShowMainMenuActivityFlag();
	}

	/// <summary>
	/// Recomputes the DAILY_LOTTERY flag while answering: a nonzero freeNum sets it and returns
	/// true; a null lottery or zero freeNum clears it.
	/// </summary>
	public bool IsFreeLottery()
	{
		if (m_dailyLottery != null)
		{
			if (m_dailyLottery.freeNum != 0)
			{
				SetExcitingFlagById(DAILY_LOTTERY, HAVE_FLAG);
				return true;
			}
			SetExcitingFlagById(DAILY_LOTTERY, NO_FLAG);
			return false;
		}
		SetExcitingFlagById(DAILY_LOTTERY, NO_FLAG);
		return false;
	}
	
	/// <summary>
	/// The flag is cleared first, so it stays clear unless active is 2 and some goods item of the
	/// purchased cornucopia has awardState 2.
	/// </summary>
	private void setTreasureFlag()
	{
		SetExcitingFlagById(TREASURE, NO_FLAG);
		if (m_treasureData != null)
		{
			if (m_treasureData.active == 2)
			{
				foreach(BizDayGoods item in getPlayerTreasure().bizDayGoodsList)
				{
					if (item.awardState == 2)
					{
						SetExcitingFlagById(TREASURE, HAVE_FLAG);
					}
				}	
			}
		}
	}

	/// <summary>
	/// Takes the first cornucopia whose id equals purchasedCornucopia; with no match it returns a
	/// newly constructed CornucopiaInfo rather than null. m_treasureData must be non-null.
	/// </summary>
	private CornucopiaInfo getPlayerTreasure()
	{
		CornucopiaInfo temp = new CornucopiaInfo();
		foreach (CornucopiaInfo item in m_treasureData.cornucopiaList)
		{
			if(item.cornucopiaId == m_treasureData.purchasedCornucopia)
			{
				temp = item;
				break;
			}
		}

		return temp;
	}

	/// <summary>
	/// Only stores the list; SetShowCanReceiveAwardFlag() must be called to bring the ACTIVITIES
	/// flag in line with it.
	/// </summary>
	public void SetActivitiesInfoList(List<ActivitiesInfo> activitiesInfoList)
	{
		this.m_activitiesInfoList = activitiesInfoList;
	}

	public List<ActivitiesInfo> GetActivitiesInfoList()
	{
		return m_activitiesInfoList;
	}

	/// <summary>
	/// The lottery and main-menu flags are updated before the lottery event, so its listeners read
	/// current values.
	/// </summary>
	public void SetDailyLottery(DailyLottery dailyLottery)
	{
		m_dailyLottery = dailyLottery;
		IsFreeLottery();
		SetShowMainMenuActivityFlag();

		if (m_refreshShowDailyLotteryFlagNotify != null)
		{
			m_refreshShowDailyLotteryFlagNotify();
		}
	}

	public DailyLottery GetDailyLottery()
	{
		return m_dailyLottery;
	}

	/// <summary>
	/// Stored without touching any flag or event; this class never writes the DIAMOND_LOTTERY flag.
	/// </summary>
	public void SetShakeDiamond(ShakeDiamond shakeDiamond)
	{
		this.m_shakeDiamond = shakeDiamond;
	}

	public ShakeDiamond GetShakeDiamond()
	{
		return this.m_shakeDiamond;
	}

	public void setTreasure(TreasureData treasureData)
	{
		this.m_treasureData = treasureData;
		setTreasureFlag();
		if (m_refreshTreasureFlagNotify != null)
		{
			m_refreshTreasureFlagNotify();
		}
		SetShowMainMenuActivityFlag();
	}

	public TreasureData getTreasure()
	{
		return this.m_treasureData;
	}

	/// <summary>
	/// Maps true or false to HAVE_FLAG or NO_FLAG for the charge-return entry, then raises its
	/// event and refreshes the main-menu flag.
	/// </summary>
	public void setChargeReturnAwardFlag(bool show)
	{
		if (show)
		{
			SetExcitingFlagById(CHARGERETURNAWARD, HAVE_FLAG);				
		}
		else
		{
			SetExcitingFlagById(CHARGERETURNAWARD, NO_FLAG);				
		}
		if (m_refreshChargeReturnAwardFlagNotify != null)
		{
			m_refreshChargeReturnAwardFlagNotify();
		}
		SetShowMainMenuActivityFlag();
	}
}
