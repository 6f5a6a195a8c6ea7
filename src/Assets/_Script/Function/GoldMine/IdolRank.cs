/*
 * Shows the male or female idol ranking panel. showIdolRank registers the panel with the back-key
 * manager, returns to the first tab and fills the grid from the list it is given. Tab changes then
 * reload the grid from IdolRankData's current-week or last-week lists. rankType and rankTime
 * remember which board and week are on screen, so OnShowAward can pick the matching reward text.
 * Closing by the exit button or the back key unregisters the panel, clears the rows and hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdolRank : BackDeal {

    public MenuGroup m_group;
    public UILabel m_title;
    public UILabel m_tip;
    public GameObject m_boyIdol;
    public GameObject m_girlIdol;
    public UIGrid m_grid;
    public UIDraggablePanel m_panel;
    public UILabel m_noneRankInfoTip;

    /// <summary>
    /// 当前榜单是本周还是上周，初始状态为本周
    /// </summary>
    private int rankTime = 1;

    /// <summary>
    /// 当前榜单是男神还是女神，初始状态为男神
    /// </summary>
    private int rankType = 1;

    public void showIdolRank(int type, List<GoodsTradeRankInfo> list)
    {
        BackDealManager.getInstance().Add(this);
        m_group.SetNewSelectItem(0);
        m_tip.text = StringInfo.getString(StringInfo.STR_FRIEND_IDOL_RANK_DAY_REFRESH_TIP);
        rankType = type;
        rankTime = 1;
        if (rankType == (int)Globe.Gender.GENDER_FEMALE)
        {
            m_boyIdol.gameObject.SetActive(false);
            m_girlIdol.gameObject.SetActive(true);
            m_title.text = "女神榜";
        }
        else
        {
            m_boyIdol.gameObject.SetActive(true);
            m_girlIdol.gameObject.SetActive(false);
            m_title.text = "男神榜";
        }
        showList(rankType, list);
    }
    

    /// <summary>
    /// 显示列表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="list"></param>
    private void showList(int type, List<GoodsTradeRankInfo> list)
    {
        clearList();
        // Old rows are removed first, so a null or empty list leaves an empty grid with only the
        // no-ranking tip visible.
        if (list == null || list.Count == 0)
        {
            m_noneRankInfoTip.gameObject.SetActive(true);
            return;
        }
        m_noneRankInfoTip.gameObject.SetActive(false);
        for (int i = 0; i < list.Count; i++)
        {
            // Each row gets its zero-based position, and IdolRankItem adds 1 to it for the
            // displayed rank.
            GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/IdolRankItem", m_grid.transform, Vector3.zero);
            obj.GetComponent<IdolRankItem>().setInfo(i, rankType, list[i]);
        }
        // The panel and grid are reset only after every row exists, so the layout covers the whole
        // new list.
        m_panel.ResetPositionByOrigiPosition();
        m_grid.repositionNow = true;
    }

    /// <summary>
    /// 切换显示榜单的时间周期
    /// </summary>
    /// <param name="idx"></param>
    private void OnTabSelect(int idx)
    {
        // Index 1 is the last-week tab and any other index is the current week. The list is read
        // from IdolRankData at the moment of switching; if it has not been set it is null, and the
        // empty tip is shown.
        if (idx == 1)
        {
            m_tip.text = StringInfo.getString(StringInfo.STR_FRIEND_IDOL_RANK_WEEK_REFRESH_TIP);
            if (rankType == (int)Globe.IdolRankType.RANK_BOY)
            {
                showList(rankType, IdolRankData.getInstance().LastWeekBoyRankList);
            }
            else
            {
                showList(rankType, IdolRankData.getInstance().LastWeekGirlRankList);
            } 
            rankTime = 2;
        }
        else
        {
            m_tip.text = StringInfo.getString(StringInfo.STR_FRIEND_IDOL_RANK_DAY_REFRESH_TIP);
            if (rankType == (int)Globe.IdolRankType.RANK_BOY)
            {
                showList(rankType, IdolRankData.getInstance().CurrentWeekBoyRankList);
            }
            else
            {
                showList(rankType, IdolRankData.getInstance().CurrentWeekGirlRankList);
            }

            rankTime = 1;
        }
    }

    /// <summary>
    /// 查看排行奖励
    /// </summary>
    private void OnShowAward()
    {
        GameObject dialogObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/AwardInstruction/UIInstructionLayer", null, new Vector3(0.0f, 0.0f, -2.0f));
        UIInstructionLayer instruction = dialogObj.GetComponent<UIInstructionLayer>();
        // Week and board are taken from the stored state, so the reward text matches the list last
        // loaded by showIdolRank or OnTabSelect.
        if (rankTime == 1)
        {
            if (rankType == (int)Globe.IdolRankType.RANK_BOY)
            {
                instruction.SetInfo("本周奖励", IdolRankData.getInstance().ThisWeekBoyRewardDec);
            }
            else
            {
                instruction.SetInfo("本周奖励", IdolRankData.getInstance().ThisWeekGirlRewardDec);
            }
        }
        else
        {
            if (rankType == (int)Globe.IdolRankType.RANK_BOY)
            {
                instruction.SetInfo("上周奖励", IdolRankData.getInstance().LastWeekBoyRewardDec);
            }
            else
            {
                instruction.SetInfo("上周奖励", IdolRankData.getInstance().LastWeekGirlRewardDec);
            }
        }
    }

    /// <summary>
    /// 清除列表
    /// </summary>
    private void clearList()
    {
        // DestroyAllChild is skipped when the grid has no children.
        if (m_grid.transform.childCount != 0)
        {
            CommonFunc.DestroyAllChild(m_grid.transform);
        }
    }

    /// <summary>
    /// 返回键处理，返回好友界面
    /// </summary>
    public override void DealBackKey()
    {
        OnExitClicked();
    }

    private void OnExitClicked()
    {
        // Pairs with the Add in showIdolRank, so the back key is no longer routed to this panel
        // once it is hidden.
        BackDealManager.getInstance().Del(this);
        clearList();
        gameObject.SetActive(false);
    }
}
