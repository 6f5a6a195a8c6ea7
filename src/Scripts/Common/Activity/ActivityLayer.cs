/*
 * Builds the activity screen's tab list from ActivityData's exciting-activities list, pairing each
 * tab node with a content panel, and keeps tab badges in step with ActivityData through its
 * refresh events. Start registers for the back key, subscribes five handlers, sends the
 * activities-info request, then fills the list; the response stores the info in ActivityData and
 * has the award panel reload. Each later event rebuilds one node at a position remembered during
 * Start. OnDestroy unsubscribes the same five handlers, and exit or the back key loads the main
 * menu scene.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

public class ActivityLayer : BackDeal
{
	List<ActivityNodeInfo> activityNodeList;

	List<GameObject> m_goList;

	/// <summary>
	/// Never assigned here, so the list opens with index 0 selected.
	/// </summary>
	private int m_activityIndex;
	
	public Transform m_contentTransform;

	public GameObject m_awardLayer;
	public GameObject m_diamondLotteryLayer;
	public GameObject m_LotteryLayer;
	public GameObject m_prizeAwardLayer;
	public GameObject m_treasureLayer;
	public GameObject m_chargeReturnAwardLayer;

	public GameObject m_light;

	private ActivityNodeInfo m_lotteryNodeInfo;

	public WallAndCloseAndTitle m_title;

	/// <summary>
	/// List index of each type's node, recorded in Start; -1 means the type is absent and its
	/// refresh handler does nothing.
	/// </summary>
	private int m_lotteryFlagPos = -1;
	private int m_diamondLotteryFlagPos = -1;
	private int m_systemGiftFlagPos = -1;
	private int m_treasureFlagPos = - 1;
	private int m_chargeReturnAwardFlagPos = -1;

	void Start()
	{
		BackDealManager.getInstance().Add(this);

		ActivityData.getInstance().addrefreshShowAwardFlagNotify(RefreshAwardTabFlag);
		ActivityData.getInstance().addrefreshDailyLotteryFlagNotify(RefreshLotteryFlag);
		ActivityData.getInstance().addRefreshSystemGiftFlagNotify(RefreshSystemGiftFlag);
		ActivityData.getInstance().addRefreshTreasureFlagNotify(RefreshTreasureFlag);
		ActivityData.getInstance().addRefreshChargeReturnAwardFlagNotify(RefreshChargeReturnFlagFlag);


		// The reply comes back through a callback, so the list below is built from the exciting
		// list ActivityData already holds, before the response is handled.
		GetActivitiesInfoList();


		activityNodeList = new List<ActivityNodeInfo>();
		
		m_goList = new List<GameObject>();

		List<ExcitingActivities> excitingActivitiesList = ActivityData.getInstance().GetExcitingActivitiesList();

		for (int i = 0; i < excitingActivitiesList.Count; i++)
		{
			ActivityNodeInfo activityNode = new ActivityNodeInfo();
			activityNode.name = excitingActivitiesList[i].excitingName;
			activityNode.iconId = excitingActivitiesList[i].excitingIcon;
			// Any nonzero flag shows the badge.
			if (excitingActivitiesList[i].excitingFlag == 0)
			{
				activityNode.showRequest = false;
			}
			else
			{
				activityNode.showRequest = true;
			}
			// Panels are appended in exciting-list order; the recorded position is the index i
			// later passed to SetNodeItem.
			if (excitingActivitiesList[i].excitingType == ActivityData.ACTIVITIES)
			{
				m_goList.Add(m_awardLayer);
			}
			else if (excitingActivitiesList[i].excitingType == ActivityData.DAILY_LOTTERY)
			{
				m_goList.Add(m_LotteryLayer);
				m_lotteryFlagPos = i;
			}
			else if (excitingActivitiesList[i].excitingType == ActivityData.DIAMOND_LOTTERY)
			{
				m_goList.Add(m_diamondLotteryLayer);
				m_diamondLotteryFlagPos = i;
			}
			else if (excitingActivitiesList[i].excitingType == ActivityData.SYSTEM_GIFT)
			{
				m_systemGiftFlagPos = i;
				m_goList.Add(m_prizeAwardLayer);
			}
			else if (excitingActivitiesList[i].excitingType == ActivityData.TREASURE)
			{
				m_treasureFlagPos = i;
				m_goList.Add(m_treasureLayer);
			}
			else if (excitingActivitiesList[i].excitingType == ActivityData.CHARGERETURNAWARD)
			{
				m_chargeReturnAwardFlagPos = i;
				m_goList.Add(m_chargeReturnAwardLayer);
			}
			activityNodeList.Add(activityNode);
		}

		ShowActivitiesList();
	}

	private void GetActivitiesInfoList()
	{
		PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();

		GetActivitiesInfoReq req = new GetActivitiesInfoReq();
		req.id = playerInfo.playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		// The reply arrives in onNetworkResponse; the waiting indicator stays up until a matching
		// reply or a network error.
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
		Waiting.ShowWaiting();
	}

	private void ShowActivitiesList()
	{
		// The selection handler is passed by name as a string, so renaming OnActivitySelected
		// means changing this string too; m_goList supplies the panels for the tabs.
		ListManager.getInstance().ShowList<ActivityNodeInfo>(activityNodeList, this.gameObject, "OnActivitySelected", true, m_activityIndex, null);
		ListManager.getInstance().SetMenuGroupContentViewList(m_goList);
		ListManager.getInstance().resetDragPanel();
	}
	
	/// <summary>
	/// Shows m_light only on the diamond-lottery tab; when that tab is absent its position is -1
	/// and the light stays off.
	/// </summary>
	private void OnActivitySelected(int idx)
	{
		if (idx == m_diamondLotteryFlagPos)
		{
			m_light.SetActive(true);
		}
		else
		{
			m_light.SetActive(false);
		}
	}

	private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType,TaltaNex.Network.JR_Message msg)
	{
		// Only successful messages with head code 221127 are handled; a nonzero errorCode is shown
		// as a long toast and nothing is stored.
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.SUCCESS)
		{
			if (msg.head.code == 221127)
			{
				Waiting.HideWaiting();
				GetActivitiesInfoResp resp = (GetActivitiesInfoResp)msg.message;
				if (resp.errorCode != 0)
				{
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
				}
				else
				{
					// The title comes from the ACTIVITIES entry's name, empty if the list has
					// none.
					ActivityData.getInstance().SetActivitiesInfoList(resp.activitiesInfoList);
					m_title.SetTitle(ActivityData.getInstance().GetTitleById(ActivityData.ACTIVITIES));
					m_awardLayer.GetComponent<AwardLayer>().GetActivityListInfoByLocal();
				}
			}
		}
		else
		{
			Waiting.HideWaiting();
		}
	}

	/// <summary>
	/// Rebuilds the node from the current exciting entry and replaces it in the list;
	/// IsCanSystemGiftCanGet also rewrites the SYSTEM_GIFT flag as it is read.
	/// </summary>
	private void RefreshSystemGiftFlag()
	{
		if (m_systemGiftFlagPos != -1)
		{
			ActivityNodeInfo activityNode = new ActivityNodeInfo();
			List<ExcitingActivities> excitingActivitiesList = ActivityData.getInstance().GetExcitingActivitiesList();
			activityNode.iconId = excitingActivitiesList[m_systemGiftFlagPos].excitingIcon;
			activityNode.name = excitingActivitiesList[m_systemGiftFlagPos].excitingName;
			activityNode.showRequest = ActivityData.getInstance().IsCanSystemGiftCanGet();
			ListManager.getInstance().SetNodeItem<ActivityNodeInfo>(m_systemGiftFlagPos, activityNode);
		}
	}

	/// <summary>
	/// Same rebuild as the gift tab; IsFreeLottery recomputes the DAILY_LOTTERY flag while reading
	/// it.
	/// </summary>
	private void RefreshLotteryFlag()
	{
		if (m_lotteryFlagPos != -1)
		{
			ActivityNodeInfo activityNode = new ActivityNodeInfo();
			List<ExcitingActivities> excitingActivitiesList = ActivityData.getInstance().GetExcitingActivitiesList();
			activityNode.iconId = excitingActivitiesList[m_lotteryFlagPos].excitingIcon;
			activityNode.name = excitingActivitiesList[m_lotteryFlagPos].excitingName;
			activityNode.showRequest = ActivityData.getInstance().IsFreeLottery();
			ListManager.getInstance().SetNodeItem<ActivityNodeInfo>(m_lotteryFlagPos, activityNode);
		}
	}

	/// <summary>
	/// Assumes the ACTIVITIES tab sits at index 0, and copies its icon and name from the node built
	/// in Start.
	/// </summary>
	private void RefreshAwardTabFlag()
	{
		if (activityNodeList.Count != 0)
		{
			ActivityNodeInfo activityNode = new ActivityNodeInfo();
			activityNode.iconId = activityNodeList[0].iconId;
			activityNode.name = activityNodeList[0].name;
			activityNode.showRequest = ActivityData.getInstance().GetExcitingFlagById(ActivityData.ACTIVITIES);
			ListManager.getInstance().SetNodeItem<ActivityNodeInfo>(0, activityNode);
		}
	}

	/// <summary>
	/// Reads the flag already set by ActivityData.setTreasure without recomputing it.
	/// </summary>
	private void RefreshTreasureFlag()
	{
		if (m_treasureFlagPos != -1)
		{
			ActivityNodeInfo activityNode = new ActivityNodeInfo();
			List<ExcitingActivities> excitingActivitiesList = ActivityData.getInstance().GetExcitingActivitiesList();
			activityNode.iconId = excitingActivitiesList[m_treasureFlagPos].excitingIcon;
			activityNode.name = excitingActivitiesList[m_treasureFlagPos].excitingName;
			activityNode.showRequest = ActivityData.getInstance().GetExcitingFlagById(ActivityData.TREASURE);
			ListManager.getInstance().SetNodeItem<ActivityNodeInfo>(m_treasureFlagPos, activityNode);
		}
	}


	private void RefreshChargeReturnFlagFlag()
	{
		if (m_chargeReturnAwardFlagPos != -1)
		{
			ActivityNodeInfo activityNode = new ActivityNodeInfo();
			List<ExcitingActivities> excitingActivitiesList = ActivityData.getInstance().GetExcitingActivitiesList();
			activityNode.iconId = excitingActivitiesList[m_chargeReturnAwardFlagPos].excitingIcon;
			activityNode.name = excitingActivitiesList[m_chargeReturnAwardFlagPos].excitingName;
			activityNode.showRequest = ActivityData.getInstance().GetExcitingFlagById(ActivityData.CHARGERETURNAWARD);
			ListManager.getInstance().SetNodeItem<ActivityNodeInfo>(m_chargeReturnAwardFlagPos, activityNode);
		}
	}

	public override void DealBackKey()
	{
		OnExitClicked();
	}
	
	/// <summary>
	/// ActivityData outlives this scene, so without removing these handlers its events would keep
	/// calling into a destroyed layer.
	/// </summary>
	void OnDestroy()
	{
		ActivityData.getInstance().removeRefreshSystemGiftFlagNotify(RefreshSystemGiftFlag);
		ActivityData.getInstance().removeRefreshDialyLotteryFlagNotify(RefreshLotteryFlag);
		ActivityData.getInstance().removerefreshShowAwardFlagNotify(RefreshAwardTabFlag);
		ActivityData.getInstance().removeRefreshTreasureFlagNotify(RefreshTreasureFlag);
		ActivityData.getInstance().removeRefreshChargeReturnAwardFlagNotify(RefreshChargeReturnFlagFlag);
	}

	/// <summary>
	/// Unregisters first so the manager no longer routes the back key to this layer once the scene
	/// changes.
	/// </summary>
	void OnExitClicked()
	{
		BackDealManager.getInstance().Del(this);
		
		CommonFunc.LoadNewLevel("MainMenuScene");
	}


	// Update is called once per frame
	void Update () {
	
	}
}
