/*
 * Holds a single shared store of the player's friend list, the rose exchange and top-up options,
 * pending rose trades and a free-trade count. UI code subscribes to four events through the
 * add/remove method pairs. Marking a friend online raises two of them. Assigning the trade list
 * raises the new-trade flag and then the main-menu friend flag. Both flags also depend on state
 * read from FriendRequestTipNotifyManager, which decides whether the trade flag is raised and also
 * feeds into the main-menu flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendData {
    /// <summary>
    /// Created on the first call to getInstance and reused after that.
    /// </summary>
    private static FriendData m_instance;

    /// <summary>
    /// Stays null until assigned, so every reader below checks for null first.
    /// </summary>
    private List<FriendInfo> m_friendList;
    //系统兑换或充值玫瑰的类型
    private List<RewardGoodsInfo> m_exchangeRosesList;
    //玫瑰交易信息
    private List<GoodsTradeInfo> m_goodsTradeInfoList;

    public delegate void FriendIsOnlineNotify(string name);
    public delegate void FriendIsOnlineInFriendSceneNotify(List<FriendInfo> friendList);
    public delegate void NewGoodsTradeFlagNotify(bool show);
    public delegate void MainMenuShowFriendFlag(bool show);
    //免费交易数量
    private int m_freeNum;

    /// <summary>
    /// The events are protected, so outside code subscribes only through the add/remove methods at
    /// the end of the class.
    /// </summary>
    protected event FriendIsOnlineNotify friendIsOnlineNotify;
    protected event FriendIsOnlineInFriendSceneNotify friendIsOnlineInFriendSceneNotify;
    protected event NewGoodsTradeFlagNotify newGoodsTradeFlagNotify;
    protected event MainMenuShowFriendFlag mainMenuShowFriendFlag;
    public List<FriendInfo> FriendList
    {
        get
        {
            return m_friendList;
        }
        set
        {
            m_friendList = value;
        }
    }
    public List<RewardGoodsInfo> ExchangeRosesList
    {
        get
        {
            return m_exchangeRosesList;
        }
        set
        {
            m_exchangeRosesList = value;
        }
    }
    public List<GoodsTradeInfo> GoodsTradeInfoList
    {
        get
        {
            return m_goodsTradeInfoList;
        }
        // The field is stored first because goodsTradeIsNotNone reads it. The trade flag is
        // skipped while the tip manager's ShowGoodsTradeInfo is true, but the main-menu flag is
        // refreshed on every assignment.
        set
        {
            m_goodsTradeInfoList = value;


            if (!FriendRequestTipNotifyManager.getInstance().ShowGoodsTradeInfo)
            {
                if (newGoodsTradeFlagNotify != null)
                {
                    newGoodsTradeFlagNotify(goodsTradeIsNotNone());
                }
            }
            refreshMainMenuFriendFlag();
        }
    }

    /// <summary>
    /// The main-menu flag is true if trades are pending or a new friend request exists. For
    /// example, an empty trade list with NewFriendRequest true still gives true.
    /// </summary>
    public void refreshMainMenuFriendFlag()
    {
        if (mainMenuShowFriendFlag != null)
        {
            mainMenuShowFriendFlag(goodsTradeIsNotNone() || FriendRequestTipNotifyManager.getInstance().NewFriendRequest);
        }
    }

    /// <summary>
    /// Both a null list and an empty list count as having no trades.
    /// </summary>
    public bool goodsTradeIsNotNone()
    {
        if (m_goodsTradeInfoList == null)
        {
            return false;
        }
        else
        {
            if (m_goodsTradeInfoList.Count != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public int FreeNum
    {
        get
        {
            return m_freeNum;
        }
        set
        {
            m_freeNum = value;
        }
    }

    public static FriendData getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FriendData();
        }
        return m_instance;
    }

    //某一个好友的登陆或登出状态
    public void setFriendIsOnline(string name)
    {
        // Only the first friend whose nickName matches is changed: isOnline is set to 1, both
        // events fire, and the loop returns. With no match or a null list, nothing changes and no
        // event fires.
        if (m_friendList != null)
        {
            for (int i = 0; i < m_friendList.Count; i++)
            {
                if (m_friendList[i].nickName == name)
                {
                    m_friendList[i].isOnline = 1;
                   
                    if (friendIsOnlineNotify != null)
                    {
                        friendIsOnlineNotify(name);
                    }
                    if (friendIsOnlineInFriendSceneNotify != null)
                    {
                        friendIsOnlineInFriendSceneNotify(m_friendList);
                    }
                    return;
                }
            }
        }
    }
    //所有在线好友
    public List<FriendInfo> getIsOlineFriendInfo()
    {
        // Builds a new list on each call, and it is empty when the friend list is null. It holds
        // the same FriendInfo objects, so changing an entry changes the stored friend.
        List<FriendInfo> onlineInfo = new List<FriendInfo>();
        if (m_friendList != null)
        {
            foreach (FriendInfo info in m_friendList)
            {
                if (info.isOnline == 1)
                {
                    onlineInfo.Add(info);
                }
            }
        }
        return onlineInfo;
    }

    /// <summary>
    /// Each add has a matching remove. A subscriber must remove the same delegate instance to stop
    /// receiving calls.
    /// </summary>
    public void addNotify(FriendIsOnlineNotify notify)
    {
        friendIsOnlineNotify += notify;
    }

    public void removeNotify(FriendIsOnlineNotify notify)
    {
        friendIsOnlineNotify -= notify;
    }

    public void addFriendIsOnlineInFriendSceneNotify(FriendIsOnlineInFriendSceneNotify notify)
    {
        friendIsOnlineInFriendSceneNotify += notify;
    }

    public void removeFriendIsOnlineInFriendSceneNotify(FriendIsOnlineInFriendSceneNotify notify)
    {
        friendIsOnlineInFriendSceneNotify -= notify;
    }

    public void addNewGoodsTradeFlagNotify(NewGoodsTradeFlagNotify notify)
    {
        newGoodsTradeFlagNotify += notify;
    }
    public void removeNewGoodsTradeFlagNotify(NewGoodsTradeFlagNotify notify)
    {
        newGoodsTradeFlagNotify -= notify;
    }

    public void addMainMenuShowFriendFlagNotify(MainMenuShowFriendFlag notify)
    {
        mainMenuShowFriendFlag += notify;
    }
    public void removeMainMenuShowFriendFlagNotify(MainMenuShowFriendFlag notify)
    {
        mainMenuShowFriendFlag -= notify;
    }
}
