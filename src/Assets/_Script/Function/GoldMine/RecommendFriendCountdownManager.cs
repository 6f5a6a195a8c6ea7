/*
 * Holds, in one lazily created shared instance, whether the add-friend countdown is running and
 * when it started, so the state outlives any single screen. Nothing here measures or ends the
 * countdown; callers set and read both values, and StartCountdownTime is default(DateTime) until
 * assigned.
 */
using System;

public class RecommendFriendCountdownManager
{
    /// <summary>
    /// 是否处于添加好友倒计时中
    /// </summary>
    private bool m_inCountdown = false;
    public bool InCountdown
    {
        get { return m_inCountdown; }
        set { m_inCountdown = value; }
    }

    /// <summary>
    /// 开始倒计时的时间
    /// </summary>
    private DateTime m_startCountdownTime;
    public DateTime StartCountdownTime
    {
        get { return m_startCountdownTime; }
        set { m_startCountdownTime = value; }
    }

    private static RecommendFriendCountdownManager m_instance;
    public static RecommendFriendCountdownManager getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new RecommendFriendCountdownManager();
        }
        return m_instance;
    }
}
