/*
 * Shows a player's PvP event history and daily summary in a closable UI layer. MatchEvent copies
 * the history list and the daily aggregate out of one of three server responses. The caller must
 * assign m_matchEvent before calling ShowEvent. ShowEvent registers the layer, then fills the
 * summary label, the event-count label and one list item per history entry. Start registers the
 * layer with BackDealManager and OnDestroy removes it, so the back key destroys the layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchEvent
{
	/// <summary>
	/// Holds the same aggregate object as the response it came from.
	/// </summary>
	public PVPDailyAggregate m_pvpDailyAggregate;
	public List<PvpHistoryResult> m_pvpHistPkList = new List<PvpHistoryResult>();
	
	private MatchEvent(PKPvPResp resp)
	{
		m_pvpHistPkList.Clear();
		
		// The entries are copied one by one into this object's own list, so later changes to the
		// response's list do not reach it; the entry objects themselves are shared.
		for(int i = 0; i < resp.pvpHistPkList.Count; i++)
		{
			m_pvpHistPkList.Add(resp.pvpHistPkList[i]);
		}
		
		m_pvpDailyAggregate = resp.pvpDailyAggregate;
	}
	
	public MatchEvent(GetMatchRankListResp resp)
	{
		m_pvpHistPkList.Clear();
		
		for(int i = 0; i < resp.pvpHistPkList.Count; i++)
		{
			m_pvpHistPkList.Add(resp.pvpHistPkList[i]);
		}
		
		m_pvpDailyAggregate = resp.pvpDailyAggregate;
	}
	
	public MatchEvent(GetPvPListResp resp)
	{
		m_pvpHistPkList.Clear();
		
		for(int i = 0; i < resp.pvpHistPkList.Count; i++)
		{
			m_pvpHistPkList.Add(resp.pvpHistPkList[i]);
		}
		
		m_pvpDailyAggregate = resp.m_pvpDailyAggregate;
	}
}

public class UIEventLayer : BackDeal
{
	public MatchEvent m_matchEvent;
	
	public UILabel m_eventInfo;
	public UILabel m_eventNum;
	public Transform m_eventListParent;
	
	/// <summary>
	/// autoDepth picks how LayerManager adds the layer. The layer is registered before any label or
	/// list is filled, and rank is used only at the end of the summary text.
	/// </summary>
	public void ShowEvent(int rank, bool autoDepth)
	{
		if(autoDepth == true)
		{
			LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
		}
		else
		{
			LayerManager.getInstance().addLayerWithoutChangeDepth(gameObject);
		}
		
		ShowEventInfo(rank);
		
		ShowEventNum();
		
		CreateEventList();
	}
	
	void ShowEventInfo(int rank)
	{
		// The summary needs at least one history entry; otherwise the no-event text is shown and
		// the aggregate is not read.
		if(m_matchEvent.m_pvpHistPkList.Count > 0)
		{
			m_eventInfo.text = StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_1) + m_matchEvent.m_pvpDailyAggregate.activePkRound
			 + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_2) + m_matchEvent.m_pvpDailyAggregate.passivePkRound + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_3) + m_matchEvent.m_pvpDailyAggregate.winRound + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_4)
			 + m_matchEvent.m_pvpDailyAggregate.loseRound + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_5) + m_matchEvent.m_pvpDailyAggregate.equalRound + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_6)
			 + (int)(GetWinRate()*100) + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_7) + m_matchEvent.m_pvpDailyAggregate.deltaExp + StringInfo.getString(StringInfo.STR_PVP_TOTAL_INFO_8) + rank;
		}
		else
		{
			m_eventInfo.text = StringInfo.getString(StringInfo.STR_PVP_NO_EVENT);
		}
	}
	
	void ShowEventNum()
	{
		// A null list and an empty list both show the zero-event text.
		if(m_matchEvent.m_pvpHistPkList != null)
		{
			if(m_matchEvent.m_pvpHistPkList.Count > 0)
			{
				m_eventNum.text = StringInfo.getString(StringInfo.STR_EVENT_NUM_1) + m_matchEvent.m_pvpHistPkList.Count + StringInfo.getString(StringInfo.STR_EVENT_NUM_2);
			}
			else
			{
				m_eventNum.text = StringInfo.getString(StringInfo.STR_EVENT_NUM_0);
			}
		}
		else
		{
			m_eventNum.text = StringInfo.getString(StringInfo.STR_EVENT_NUM_0);
		}
	}
	
	void CreateEventList()
	{
		// Object.Destroy is deferred to the end of the frame, so childCount stays the same during
		// this loop and every old child gets visited.
		for(int i = 0; i < m_eventListParent.childCount; i++)
		{
			Object.Destroy(m_eventListParent.GetChild(i).gameObject);
		}
		
		for(int i = 0; i < m_matchEvent.m_pvpHistPkList.Count; i++)
		{
			GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/MatchEventItem", m_eventListParent, new Vector3(0,0,0));
			MatchEventItem item = itemObj.GetComponent<MatchEventItem>();
			
			// The NGUI colour tag tints the time, and [-] ends the tint before the description.
			string str = "[DADD1F]" + m_matchEvent.m_pvpHistPkList[i].time + "[-] ";
			
			// active 0 builds the being-attacked text and active 1 the attacking text; any other
			// value leaves only the time.
			if(m_matchEvent.m_pvpHistPkList[i].active == 0)
			{
				str += StringInfo.getString(StringInfo.STR_PVP_BE_ATTACKED_1) + m_matchEvent.m_pvpHistPkList[i].otherNickName 
				+ StringInfo.getString(StringInfo.STR_PVP_BE_ATTACKED_2);
				
				// pkResult 0, 1 and 2 select draw, win and loss; other values add no outcome.
				if(m_matchEvent.m_pvpHistPkList[i].pkResult == 0)
				{
					str += StringInfo.getString(StringInfo.STR_PVP_BE_ATTACKED_EQUAL);
				}
				else if(m_matchEvent.m_pvpHistPkList[i].pkResult == 1)
				{
					str += StringInfo.getString(StringInfo.STR_PVP_BE_ATTACKED_WIN);
				}
				else if(m_matchEvent.m_pvpHistPkList[i].pkResult == 2)
				{
					// Only a lost defence appends the rank after the fight (postRank).
					str += StringInfo.getString(StringInfo.STR_PVP_BE_ATTACKED_FAILED) + m_matchEvent.m_pvpHistPkList[i].postRank;
				}
			}
			else if(m_matchEvent.m_pvpHistPkList[i].active == 1)
			{
				string temp = StringInfo.getString(StringInfo.STR_PVP_ATTACK_1) + m_matchEvent.m_pvpHistPkList[i].otherNickName
					+ StringInfo.getString(StringInfo.STR_PVP_ATTACK_2);
					
				if(m_matchEvent.m_pvpHistPkList[i].pkResult == 0)
				{
					str += temp + StringInfo.getString(StringInfo.STR_PVP_ATTACK_EQUAL) + m_matchEvent.m_pvpHistPkList[i].deltaExp;
				}
				else if(m_matchEvent.m_pvpHistPkList[i].pkResult == 1)
				{
					// An attack win does not use temp; it builds its own sentence with the
					// opponent, postRank and deltaExp.
					str += StringInfo.getString(StringInfo.STR_PVP_ATTACK_WIN_1) + m_matchEvent.m_pvpHistPkList[i].otherNickName + StringInfo.getString(StringInfo.STR_PVP_ATTACK_WIN_2) +
					m_matchEvent.m_pvpHistPkList[i].postRank + StringInfo.getString(StringInfo.STR_PVP_ATTACK_WIN_3) + m_matchEvent.m_pvpHistPkList[i].deltaExp;
				}
				else if(m_matchEvent.m_pvpHistPkList[i].pkResult == 2)
				{		
					str += temp + StringInfo.getString(StringInfo.STR_PVP_ATTACK_FAILED) + m_matchEvent.m_pvpHistPkList[i].deltaExp;
				}
			}
			
			item.m_text.text = str;
		}
		
		UIGrid grid = m_eventListParent.gameObject.GetComponent<UIGrid>();
		// Sets a flag so UIGrid lays out the new items on its next update, not at once.
		grid.repositionNow = true;
	}
	
	/// <summary>
	/// Gets wins divided by all rounds, counting draws: 3 wins, 1 loss and 0 draws gives 0.75. With
	/// no rounds it returns 1, which shows as 100.
	/// </summary>
	float GetWinRate()
	{
		int totalRound = m_matchEvent.m_pvpDailyAggregate.winRound + m_matchEvent.m_pvpDailyAggregate.loseRound + m_matchEvent.m_pvpDailyAggregate.equalRound;
		
		if(totalRound != 0)
		{
			return (float)m_matchEvent.m_pvpDailyAggregate.winRound/(float)totalRound;
		}
		
		return 1;
	}
	
    void Start()
    {
		BackDealManager.getInstance().Add(this);
    }
	
    void Update()
    {
    }

	void OnDestroy()
	{
		// Undoes the back-key registration made in Start and takes the layer off the special
		// common layer.
		BackDealManager.getInstance().Del(this);
		
		LayerManager.removeOnSpeicalCommonLayer(this.gameObject);
	}
	
	void Close()
	{
    	Object.Destroy(gameObject);
	}

	public override void DealBackKey()
	{
		// Destroying the object triggers OnDestroy, which does the cleanup.
		Close();
	}
}
