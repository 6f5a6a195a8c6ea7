/*
 * Lazily created singleton that keeps the activity-instance tab list, the chosen tab and instance
 * indices, and a flag asking the instance scene to open the activity panel. destroy drops the
 * instance, so the next getInstance starts again with false, zeros and a null list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地存储跳转进Battle界面前，当前玩家选择的活动副本的信息
/// </summary>
public class ActivityInstancesData
{
    private static ActivityInstancesData m_instance;

    private List<ActivityInstancesTabInfo> m_activityInstancesTabInfoList;

    private bool m_ShowActivityInstance;
    private int m_ChallengeTabIdx;
    private int m_ChallengeInstanceIdx;

    public ActivityInstancesData()
    { }

    public int ChallengeTabIdx
    {
        get { return m_ChallengeTabIdx; }
        set { m_ChallengeTabIdx = value; }
    }

    public int ChallengeInstanceIdx
    {
        get { return m_ChallengeInstanceIdx; }
        set { m_ChallengeInstanceIdx = value; }
    }

    /// <summary>
    /// Created on first use, with no locking.
    /// </summary>
    public static ActivityInstancesData getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ActivityInstancesData();
        }
        return m_instance;
    }

    public static void destroy()
    {
        if (m_instance == null)
        {
            return;
        }
        Debug.Log("ActivityInstancesData destroy");
        m_instance = null;
    }

    public bool ShowActivityInstance
    {
        get { return m_ShowActivityInstance; }
        set { m_ShowActivityInstance = value; }
    }

    public void SetActivityInstancesTabInfo(List<ActivityInstancesTabInfo> activityInstancesTabInfoList)
    {
        // Stores the caller's list reference itself, so later changes to that list show through
        // GetActivityInstancesTabInfoList.
        this.m_activityInstancesTabInfoList = activityInstancesTabInfoList;
    }

    public List<ActivityInstancesTabInfo> GetActivityInstancesTabInfoList()
    {
        return m_activityInstancesTabInfoList;
    }
}
