/*
 * Keeps the day's world boss schedule, received through SetBossShowTime, and picks which boss to
 * show by comparing server time with each entry's appearTime and appearTime + stayTime window. The
 * chosen boss id and a state code (1, 2 or 3) go into one shared CurrentWorldBossData.
 * GetWorldBossID caches its result until a new schedule arrives. Every lookup sorts the shared
 * list in place with BossBasicInfoComparer and treats index 0 as the earliest entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the boss id and state code chosen by DailyBossInfo's lookups, which write it through
/// SetInfo.
/// </summary>
public class CurrentWorldBossData
{
    public int m_worldBossId;
    public int m_bossState = 0;
    
    public void SetInfo(int worldBossShowModelId, int bossState)
    {
        this.m_worldBossId = worldBossShowModelId;
        this.m_bossState = bossState;
    }

    public void SetState(int bossState)
    {
        this.m_bossState = bossState;
    }

}

public class DailyBossInfo
{
    /// <summary>
    /// Created on the first getInstance call and reused after that.
    /// </summary>
    private static DailyBossInfo m_instance;
    
    private List<WorldBossBasicInfo> m_bossBasicInfoList;

    public bool m_isBossShowed = false;
    
    public CurrentWorldBossData m_worldBossLayerShowData = new CurrentWorldBossData();
    
    public event DailyBossInfoRecv m_dialyBossInfoRecv;

    public delegate void DailyBossInfoRecv();

    public static DailyBossInfo getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new DailyBossInfo();
        }
        return m_instance;
    }

    public bool GetIsBossShow()
    {
        return m_isBossShowed;
    }
    
    public void SetBossShowTime(List<WorldBossBasicInfo> bossBasicInfoList)
    { 
        this.m_bossBasicInfoList = bossBasicInfoList;
        // Clearing the static flag makes the next GetWorldBossID recompute from the new list
        // instead of returning the cached id.
        isDailyBossInfoGeted = false;
        if (m_dialyBossInfoRecv != null)
        {
            m_dialyBossInfoRecv ();
        }                
    }
	
	public List<WorldBossBasicInfo> GetDailyBossInfo()
    {
        return m_bossBasicInfoList;
    }
    
    
    public bool IsLastBossId (int bossId)
    {   	
    	List<WorldBossBasicInfo> basicInfoList = DailyBossInfo.getInstance().GetDailyBossInfo();
    	// An empty schedule counts as "last", so this returns true.
    	if (basicInfoList.Count > 0) {
    		basicInfoList.Sort(new BossBasicInfoComparer());
            Debug.Log(bossId+","+basicInfoList[basicInfoList.Count - 1].bossId);
    		if (bossId == basicInfoList[basicInfoList.Count - 1].bossId) {
    			return true;
    		}
    	} else {
    		return true;
    	}
    	return false;
    }
    
    
    public int GetNextBossId()
    {
        List<WorldBossBasicInfo> basicInfoList = DailyBossInfo.getInstance().GetDailyBossInfo();
        // The sort reorders the stored list itself, so every caller of GetDailyBossInfo sees the
        // sorted order afterwards.
        basicInfoList.Sort(new BossBasicInfoComparer());
        if (basicInfoList.Count == 0)
        {
            Debug.LogError("GetNextBossId basicInfoList == 0");
            return 0;
        }
        // The server time is multiplied by 1000 to match the scale of appearTime and stayTime.
        long currectTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;    	
        // If the last window has ended, the last boss is chosen with state 3.
        if (currectTime >= basicInfoList[basicInfoList.Count - 1].appearTime + basicInfoList[basicInfoList.Count - 1].stayTime)
        {
            m_worldBossLayerShowData.SetInfo(basicInfoList[basicInfoList.Count - 1].bossId, 3);
            return m_worldBossLayerShowData.m_worldBossId;
        }
        for (int i = 0; i < basicInfoList.Count; i++) {   
            if (currectTime >= basicInfoList[i].appearTime
                && currectTime < basicInfoList[i].appearTime + basicInfoList[i].stayTime)
            {                	
                // Inside a window that is not the last, the following boss is returned with state
                // 2. Inside the last window, that same boss is returned with state 3.
                if (i< basicInfoList.Count - 1)
                {
                	m_worldBossLayerShowData.SetInfo(basicInfoList[i + 1].bossId, 2);
                	return m_worldBossLayerShowData.m_worldBossId;
                }
                else {
                	m_worldBossLayerShowData.SetInfo(basicInfoList[i].bossId, 3);
                    return m_worldBossLayerShowData.m_worldBossId;
                }                               
            }
        }      
        // Reached when the time is before the first window or falls between two windows.
        Debug.LogError("GetNextBossId can not run in here");
        return 0;
    }

    public bool EnterWorldBossLayerCheck()
    {
        List<WorldBossBasicInfo> basicInfoList = DailyBossInfo.getInstance().GetDailyBossInfo();
        if (basicInfoList.Count == 0)
        {
            return false;
        }
        return true;
    }
    
    private static bool isDailyBossInfoGeted = false;
    
    /// <summary>
    /// Returns the cached id on later calls until SetBossShowTime clears the flag.
    /// </summary>
    public int GetWorldBossID()
    {    	
        if (!isDailyBossInfoGeted)
        {
            isDailyBossInfoGeted = true;
            List<WorldBossBasicInfo> basicInfoList = DailyBossInfo.getInstance().GetDailyBossInfo();
            basicInfoList.Sort(new BossBasicInfoComparer());
            long currectTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;            
            if (basicInfoList.Count == 0)
            {
                Debug.LogError("GetCurrentOrNextBossId basicInfoList == 0");
                // The flag is reset so a later call can retry once a schedule exists.
                isDailyBossInfoGeted = false;
                return 0;
            }
            if (currectTime < basicInfoList[0].appearTime)
            {
                m_worldBossLayerShowData.SetInfo(basicInfoList[0].bossId, 2);
                Debug.Log(m_worldBossLayerShowData.m_worldBossId);
                return m_worldBossLayerShowData.m_worldBossId;
            }
            Debug.Log(currectTime + "," + basicInfoList[basicInfoList.Count - 1].appearTime + "," + basicInfoList[basicInfoList.Count - 1].stayTime);
            if (currectTime >= basicInfoList[basicInfoList.Count - 1].appearTime + basicInfoList[basicInfoList.Count - 1].stayTime)
            {
                m_worldBossLayerShowData.SetInfo(basicInfoList[basicInfoList.Count - 1].bossId, 3);
                Debug.Log(m_worldBossLayerShowData.m_worldBossId);
                return m_worldBossLayerShowData.m_worldBossId;
            }        
            // Later entries overwrite earlier matches, so the last matching index wins. Example:
            // windows A 0–10 and B 20–30 at time 15. At i=0, 15 is past A's end and before B's
            // start, so B is set with state 2. At i=1, 15 < 20, so nothing changes. The result is
            // B.
            for (int i = 0; i < basicInfoList.Count; i++)
            {
                Debug.Log(currectTime + "," + basicInfoList[i].appearTime + "," + basicInfoList[i].stayTime);
                if (currectTime >= basicInfoList[i].appearTime)
                {
                    if (currectTime < basicInfoList[i].appearTime + basicInfoList[i].stayTime)
                    {
                        // The time is inside this entry's window, so it is set as the current boss
                        // with state 1.
                        m_worldBossLayerShowData.SetInfo(basicInfoList[i].bossId, 1);
                    }
                    else if ((i + 1) <= (basicInfoList.Count - 1) && currectTime < basicInfoList[i + 1].appearTime)
                    {
                        m_worldBossLayerShowData.SetInfo(basicInfoList[i + 1].bossId, 2);
                    }
                }  
            }     
            
            Debug.Log(m_worldBossLayerShowData.m_worldBossId);
            return m_worldBossLayerShowData.m_worldBossId;
        }
        return m_worldBossLayerShowData.m_worldBossId;
    }
}
