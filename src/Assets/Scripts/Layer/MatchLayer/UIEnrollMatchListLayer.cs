/*
 * Shows the list of enrollable matches with a detail panel and enrol, enter or closed buttons for
 * the selected entry. Init seeds the list from a match-list reply. A timed EnrollMatchListTask
 * keeps fetching a fresh list, and Update picks it up every five seconds. Enrol opens
 * UIEnrollLayer with this layer as the callback target, and that layer calls EnrollSuccess back. A
 * history view can replace the list; the back key first leaves history and only then closes the
 * layer.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class UIEnrollMatchListLayer :BackDeal
{
	public MatchMainLayer matchMainLayerManager;
	public Camera m_camera;
	public UILabel m_matchItemDetailInfo;
	public MenuGroup m_parentMenuGroup;
	public UILabel m_matchItemDetailErrInfo;
	public UIHistoryHornorListLayer m_matchHistoryLayer;
	public UIButton m_enroll;
	public UIButton m_enterMatch;
	public UIButton m_hasClosed;
	private List<MatchInfo> m_matchInfoList;
	public GameObject m_matchList;
	public UILabel title;
	public UISprite titleBg;
	private bool m_isShowHistory;
	private GameObject m_getEnrollMatchListTaskGo;
	/// <summary>
	/// Id returned by addTask; OnDestroy needs both it and the holder GameObject to remove the
	/// task.
	/// </summary>
	private int m_getEnrollMatchListTaskId;
	/// <summary>
	/// Seconds accumulated since the last poll of the task's cached list.
	/// </summary>
	private float m_deltaTime = 0;
	// Use this for initialization
	void Start()
	{
		BackDealManager.getInstance().Add(this);
		LayerManager.getInstance().addLayer(gameObject);
		//检测列表刷新
		m_getEnrollMatchListTaskGo = new GameObject();
		m_getEnrollMatchListTaskId = TimeTaskManager.getInstance().addTask<EnrollMatchListTask>(m_getEnrollMatchListTaskGo, 60);
		m_matchHistoryLayer.gameObject.SetActive(false);
	}

	/// <summary>
	/// resp.matchList must be non-empty, because entry 0 is shown as the initial detail.
	/// </summary>
	public void Init(GetMatchListResp resp)
	{
		CurrentEnrollMatchInfo.getInstance().extractPkCostDiamond = resp.extractPkCostDiamond;
		m_matchInfoList = resp.matchList;
		ShowMatchList(resp.matchList);
		ShowMatchItemDetailInfo(resp.matchList[0]);
	}

	/// <summary>
	/// Clears the task's cached reply so an older poll result cannot overwrite the local enrolment
	/// mark, then marks the selected match enrolled and adds one to its count.
	/// </summary>
	public void EnrollSuccess()
	{
		m_getEnrollMatchListTaskGo.GetComponent<EnrollMatchListTask>().ClearMatchListResp();
		m_matchInfoList[m_parentMenuGroup.GetSelectItem()].hasEnroll = 1;
		m_matchInfoList[m_parentMenuGroup.GetSelectItem()].currentMatchEnroll++;
		ShowMatchList(m_matchInfoList);
		ShowMatchItemDetailInfo(m_matchInfoList[m_parentMenuGroup.GetSelectItem()]);
	}
	
	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
		TimeTaskManager.getInstance().delTask<EnrollMatchListTask>(m_getEnrollMatchListTaskGo, m_getEnrollMatchListTaskId);
		LayerManager.removeLayer(gameObject);
	}

	void Update()
	{
		m_deltaTime += Time.deltaTime;
		// Polls the cached list only after more than five seconds. A null or empty cache is
		// ignored. If the selection index is past the new list's end, it resets to 0. While
		// history is shown, the data is updated but the list view is left hidden.
		if(m_deltaTime > 5)
		{
			m_deltaTime = 0;
			if(m_getEnrollMatchListTaskGo)
			{
				EnrollMatchListTask enrollMatchListTask = m_getEnrollMatchListTaskGo.GetComponent<EnrollMatchListTask>();
				if(enrollMatchListTask != null)
				{
					List<MatchInfo> matchInfoList1 = enrollMatchListTask.GetMatchListResp();
					if(matchInfoList1 != null && matchInfoList1.Count != 0)
					{
						m_matchInfoList = enrollMatchListTask.GetMatchListResp();
						enrollMatchListTask.ClearMatchListResp();
						ShowMatchList(m_matchInfoList);
						if(m_parentMenuGroup.GetSelectItem() >= m_matchInfoList.Count)
							m_parentMenuGroup.SetNewSelectItem(0);
						if(m_isShowHistory)
						{
							return;
						}
						ShowMatchList();
					}
				}
			}
		}
	}

	private void DealEnrollAndEnterMatchButton(MatchInfo info)
	{
		// The enrol and enter buttons are only possible in the START and ENTER states, chosen by
		// hasEnroll 0 or 1; any other hasEnroll value shows neither button. Every other state
		// shows only the closed button.
		if(info.matchState == (int)EMatchState.MATCH_STATE_START || info.matchState == (int)EMatchState.MATCH_STATE_ENTER)
		{
			m_enroll.gameObject.SetActive(info.hasEnroll == 0);
			m_enterMatch.gameObject.SetActive(info.hasEnroll == 1);
			m_hasClosed.gameObject.SetActive(false);
		}
		else
		{
			m_hasClosed.gameObject.SetActive(true);
			m_enroll.gameObject.SetActive(false);
			m_enterMatch.gameObject.SetActive(false);
		}
	}
	
	private void ShowMatchInfo(MatchInfo info)
	{
		// The bracketed hex codes are NGUI colour tags; [-] ends the colour.
		m_matchItemDetailInfo.text = info.match_plant_desc + "\n开启时间：" + info.matchTime + "\n参赛费用：[fffa00]" + info.joinMoney +
				info.joinMoneyUnitName + "[-]" + "\n报名人数：[fd0000]" + info.currentMatchEnroll + "[-]" + "\n" + info.matchEnrollLimitDesc +
				"\n奖励：\n" + info.prizeInfoDesc;
	}
	
	private void ShowMatchItemDetailInfo(MatchInfo info)
	{
		DealEnrollAndEnterMatchButton(info);
		ShowMatchInfo(info);
	}
	
	private void ShowMatchList(List<MatchInfo> matchList)
	{
		// Clears the menu group and destroys old items before rebuilding, so item index i matches
		// m_matchInfoList[i].
		m_parentMenuGroup.m_MenuGroup.Clear();
		CommonFunc.DestroyAllChild(m_parentMenuGroup.transform);
		for(int i = 0;i < matchList.Count;i++)
		{
			GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/EnrollMatchItem", m_parentMenuGroup.transform, new Vector3(0, 0, -10));
			EnrollMatchItem item = itemObj.GetComponent<EnrollMatchItem>();
			item.SetInfo(matchList[i].matchName, (int)matchList[i].matchState, matchList[i].hasEnroll);
			m_parentMenuGroup.AddMenuGroupItemByIdx(itemObj, i);
		}
		UIGrid matchItemGrid = m_parentMenuGroup.gameObject.GetComponent<UIGrid>();
		matchItemGrid.Reposition();
	}
	private void ClickMatchItem(int idx)
	{
		ShowMatchItemDetailInfo(m_matchInfoList[idx]);
	}
	private void Enroll(GameObject item)
	{
		// Closed enrolment is checked here, so no team layer is opened for it.
		if(m_matchInfoList[m_parentMenuGroup.GetSelectItem()].allow_enroll == 0)
		{
			Toast.showToast("报名已截止", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}
		GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/UIEnrollLayer", null, new Vector3(0, 0, -10));
		UIEnrollLayer layer = obj.GetComponent<UIEnrollLayer>();
		// CurrentEnrollMatchInfo must be filled before GetPlayerMatchArray, because UIEnrollLayer
		// reads m_plantArrayType when it builds the team view.
		CurrentEnrollMatchInfo.getInstance().m_currentMatchId = m_matchInfoList[m_parentMenuGroup.GetSelectItem()].matchId;
		CurrentEnrollMatchInfo.getInstance().m_plantArrayType = m_matchInfoList[m_parentMenuGroup.GetSelectItem()].match_rule_type;
		layer.GetPlayerMatchArray(m_matchInfoList[m_parentMenuGroup.GetSelectItem()].matchId, 0, this, true);
	}
	private void EnterGame(GameObject item)
	{
		// START means enrolment is open but the match has not begun, so entry is refused.
		if(m_matchInfoList[m_parentMenuGroup.GetSelectItem()].matchState == (int)EMatchState.MATCH_STATE_START)
		{
			Toast.showToast("比赛未开始", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}
		CurrentEnrollMatchInfo.getInstance().m_currentMatchId = m_matchInfoList[m_parentMenuGroup.GetSelectItem()].matchId;
		CurrentEnrollMatchInfo.getInstance().m_plantArrayType = m_matchInfoList[m_parentMenuGroup.GetSelectItem()].match_rule_type;
		CommonFunc.LoadNewLevel("EnrollMatchPlayerListScene");
	}
	private void HasClosed(GameObject item)
	{
		Toast.showToast("比赛已关闭", ToastConfig.ToastShowLength.minddleLen);
	}
	/// <summary>
	/// Public refresh of the menu and of the selected entry's detail, used after returning from
	/// history and after polling.
	/// </summary>
	public void ShowMatchList()
	{
		Debug.Log("ShowMatchList");
		m_matchList.gameObject.SetActive(true);
		m_parentMenuGroup.MenuGroupRefresh();
		ShowMatchItemDetailInfo(m_matchInfoList[m_parentMenuGroup.GetSelectItem()]);
	}
	private void ShowHistory(GameObject item)
	{
		m_isShowHistory = true;
		title.text = StringInfo.getString(StringInfo.STR_ENROLL_HISTORY_MATCH);
		// History uses a narrower title background (160) than the list title (180, restored on
		// exit).
		titleBg.transform.localScale = new Vector3(160, 31, 0);
		m_matchList.gameObject.SetActive(false);
		m_matchHistoryLayer.gameObject.SetActive(true);
		m_matchHistoryLayer.GetMatchHonorList();
	}
	
	public override void DealBackKey()
	{
		Debug.Log("######################DealBackKey");
		OnExitClicked(null);
	}
	private void OnExitClicked(GameObject item)
	{
		// The back key and the exit button both leave history first; a second press returns to the
		// main match view and destroys this layer.
		if(m_isShowHistory)
		{
			m_isShowHistory = false;
			m_matchHistoryLayer.gameObject.SetActive(false);
			title.text = StringInfo.getString(StringInfo.STR_ENROLL_MATCH_ENROLL);
			titleBg.transform.localScale = new Vector3(180, 31, 0);
			ShowMatchList();
		}
		else
		{
			matchMainLayerManager.showContentView(true);
			Destroy(gameObject);
		}
	}
}
