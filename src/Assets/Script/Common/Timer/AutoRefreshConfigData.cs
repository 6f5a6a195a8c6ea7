// 自动刷新的间隔时间（秒），登录游戏服务器时由服务器下发
public class AutoRefreshConfigData {
    /// <summary>
    /// Created lazily and shared, so a value set by one caller is seen by every other caller.
    /// </summary>
    private static AutoRefreshConfigData m_instance;

    /// <summary>
    /// Each interval is 60 seconds until SetAutoRefreshTime replaces all three.
    /// </summary>
    private int m_mailSecond = 60;
    private int m_scrollMsgSecond = 60;
    private int m_physicalSecond = 60;

    public static AutoRefreshConfigData GetInstance() {
        if (m_instance == null) {
            m_instance = new AutoRefreshConfigData();
        }
        return m_instance;
    }

    /// <summary>
    /// Overwrites all three intervals at once with no range check, so 0 or a negative value is
    /// stored as given.
    /// </summary>
    public void SetAutoRefreshTime(int mailSecond, int scrollMsgSecond, int physicalSecond) {
        m_mailSecond = mailSecond;
        m_scrollMsgSecond = scrollMsgSecond;
        m_physicalSecond = physicalSecond;
    }

    public int GetAutoRefreshMailSecond() {
        return m_mailSecond;
    }

    public int GetAutoRefreshScrollMsgSecond() {
        return m_scrollMsgSecond;
    }

    public int GetAutoRefreshPhysicalSecond() {
        return m_physicalSecond;
    }
}
