/*
 * Keeps, in one lazily created shared instance, the male and female idol rankings for the current
 * and previous week. It also holds their reward descriptions and, per board, a flag telling
 * whether it has been fetched. The class only stores what callers assign and never fills or clears
 * anything itself. Every list and string stays null until set, and IdolRank's list display treats
 * a null list as an empty ranking.
 */
using System.Collections.Generic;

public class IdolRankData {

    private static IdolRankData m_instance;

    #region 男神榜
    /// <summary>
    /// 上周排行榜
    /// </summary>
    private List<GoodsTradeRankInfo> m_lastWeekBoyRankList;
    /// <summary>
    /// Shown by IdolRank on the last-week tab for the male board; list order is rank order, so the
    /// first entry is displayed as rank 1.
    /// </summary>
    public List<GoodsTradeRankInfo> LastWeekBoyRankList
    {
        get { return m_lastWeekBoyRankList; }
        set { m_lastWeekBoyRankList = value; }
    }

    /// <summary>
    /// 本周排行榜
    /// </summary>
    private List<GoodsTradeRankInfo> m_currentWeekBoyRankList;
    /// <summary>
    /// Shown on the current-week tab for the male board, in the same order-as-rank way.
    /// </summary>
    public List<GoodsTradeRankInfo> CurrentWeekBoyRankList
    {
        get { return m_currentWeekBoyRankList; }
        set { m_currentWeekBoyRankList = value; }
    }

    /// <summary>
    /// 上周排行榜奖励信息描述
    /// </summary>
    private string m_lastWeekBoyRewardDec;
    /// <summary>
    /// Passed unchanged to the instruction dialog when awards are viewed on the male board's
    /// last-week tab.
    /// </summary>
    public string LastWeekBoyRewardDec
    {
        get { return m_lastWeekBoyRewardDec; }
        set { m_lastWeekBoyRewardDec = value; }
    }

    /// <summary>
    /// 本周排行榜奖励信息描述
    /// </summary>
    private string m_thisWeekBoyRewardDec;
    /// <summary>
    /// Passed unchanged to the instruction dialog when awards are viewed on the male board's
    /// current-week tab.
    /// </summary>
    public string ThisWeekBoyRewardDec
    {
        get { return m_thisWeekBoyRewardDec; }
        set { m_thisWeekBoyRewardDec = value; }
    }

    /// <summary>
    /// 是否已经获得男神榜的信息（此处是为了在段位排行榜时的分页显示处理）
    /// </summary>
    private bool m_isGetBoyRank;
    /// <summary>
    /// Starts false and changes only when a caller assigns it.
    /// </summary>
    public bool IsGetBoyRank
    {
        get { return m_isGetBoyRank; }
        set { m_isGetBoyRank = value; }
    }
    #endregion


    #region 女神榜
    /// <summary>
    /// 上周排行榜
    /// </summary>
    private List<GoodsTradeRankInfo> m_lastWeekGirlRankList;
    /// <summary>
    /// Shown by IdolRank on the last-week tab for the female board, with list order used as rank
    /// order.
    /// </summary>
    public List<GoodsTradeRankInfo> LastWeekGirlRankList
    {
        get { return m_lastWeekGirlRankList; }
        set { m_lastWeekGirlRankList = value; }
    }

    /// <summary>
    /// 本周排行榜
    /// </summary>
    private List<GoodsTradeRankInfo> m_currentWeekGirlRankList;
    public List<GoodsTradeRankInfo> CurrentWeekGirlRankList
    {
        get { return m_currentWeekGirlRankList; }
        set { m_currentWeekGirlRankList = value; }
    }

    /// <summary>
    /// 上周排行榜奖励信息描述
    /// </summary>
    private string m_lastWeekGirlRewardDec;
    public string LastWeekGirlRewardDec
    {
        get { return m_lastWeekGirlRewardDec; }
        set { m_lastWeekGirlRewardDec = value; }
    }

    /// <summary>
    /// 本周排行榜奖励信息描述
    /// </summary>
    private string m_thisWeekGirlRewardDec;
    /// <summary>
    /// Female counterpart of ThisWeekBoyRewardDec, used on the current-week tab.
    /// </summary>
    public string ThisWeekGirlRewardDec
    {
        get { return m_thisWeekGirlRewardDec; }
        set { m_thisWeekGirlRewardDec = value; }
    }

    /// <summary>
    /// 是否已经获得女神榜的信息（此处是为了在段位排行榜时的分页显示处理）
    /// </summary>
    private bool m_isGetGirlRank;
    public bool IsGetGirlRank
    {
        get { return m_isGetGirlRank; }
        set { m_isGetGirlRank = value; }
    }
    #endregion

    public static IdolRankData getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new IdolRankData();
        }
        return m_instance;
    }
}
