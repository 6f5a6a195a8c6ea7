/*
 * Runs the friend screen. It builds the friend list and the rose-trade grid from FriendData and
 * keeps the detail panel and trade buttons in step with the selected friend. It also sends trade,
 * delete, ranking, trade-history and recommendation requests to the server. Start registers
 * callbacks on FriendRequestTipNotifyManager and FriendData and then calls init, and OnDestroy
 * removes the same callbacks. Most methods share m_friendList and the selected index of
 * m_friendListGroup, so the list must hold an entry before anything indexes it with GetSelectItem.
 * Each request shows the waiting indicator, and the matching response hides it before showing a
 * toast or updating the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend : BackDeal {

  //最大好友数量
    public const int FRIEND_TOTLE_NUM=30;
    public UILabel m_friendNum;
    [HideInInspector]
    public List<FriendInfo> m_friendList;
    //兑换潘塔玫瑰
    List<RewardGoodsInfo> m_exchangeRosesList;

    public GameObject m_friendDetail;
    public GameObject m_idolRank;
    /// <summary>
    /// Written by OnBoyIdol (1) or OnGirlIdol (2) before the rank request;
    /// response_GoodsTradeRankInfoResp reads this field, not its request argument, to decide which
    /// IdolRankData cache to fill.
    /// </summary>
    int idolRankType;

    //好友列表面板
    public UIPanel m_friendListPanel;
    //好友项
    public UIGrid m_friendGrid;
    //好友列表组件
    public MenuGroup m_friendListGroup;

    //交易玫瑰
    public UIGrid m_exchangeRoseGrid;
    //交易玫瑰组件
    public MenuGroup m_exchangeRoseGroup;
    public UILabel m_exchangeTip;
    //免费赠送数量
    public UILabel m_freeNum;
    //查看按钮文字
    public UILabel m_exchangeBtnText;
    //删除好友按钮
    public UIButton m_delFriendBtn;


    //交易历史详细
    public GameObject m_exchangeRoseInfo;
    //添加好友详细
    public GameObject m_addFriendInfo;

    //新的好友提示
    public RequestButton m_addFriendBtnTip;
    //新的交易信息提示
    public RequestButton m_goodsTradeInfoBtnTip;
    public UILabel m_noneFriendTip;

    /// <summary>
    /// Replaced in Start from the player info; every branch below only tests whether it equals 2,
    /// which switches labels, trade type and the rose action.
    /// </summary>
    int playerGender = 1;

	// Use this for initialization
	void Start () {
        CommonFunc.CreateUIChatRoomJustShowLayer(false);
        // Registered here and removed in OnDestroy; DealBackKey, overridden below, sends the
        // player back to the main menu.
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addLayer(gameObject);

        // Read before init, because setTip, initExchangeRoseInfo and the friend selection all
        // compare friend genders against it.
        playerGender = UserData.GetInstance().GetPlayerInfo().gender;
        FriendRequestTipNotifyManager.getInstance().addNewRequestNotify(refreshNewFriendRequestTip);
        FriendRequestTipNotifyManager.getInstance().addRequestAcceptNotify(addNewFriendToList);
        FriendData.getInstance().addFriendIsOnlineInFriendSceneNotify(refreshFriendListAfterFriendIsOnline);
        FriendData.getInstance().addNewGoodsTradeFlagNotify(refreshNewGoodsTradeTip);
        // Sets the trade tip from the current FriendData state now, instead of waiting for the
        // next notification.
        refreshNewGoodsTradeTip(FriendData.getInstance().goodsTradeIsNotNone());
        init();
	}
    void OnDestroy()
    {
        // Mirrors the four registrations in Start; a handler left registered would still point at
        // this destroyed screen.
        FriendRequestTipNotifyManager.getInstance().removeNewRequestNotify(refreshNewFriendRequestTip);
        FriendRequestTipNotifyManager.getInstance().removeRequestAcceptNotify(addNewFriendToList);
        FriendData.getInstance().removeFriendIsOnlineInFriendSceneNotify(refreshFriendListAfterFriendIsOnline);
        FriendData.getInstance().removeNewGoodsTradeFlagNotify(refreshNewGoodsTradeTip);
        BackDealManager.getInstance().Del(this);
        LayerManager.removeLayer(gameObject);
    }
    void OnExitClicked()
    {
        CommonFunc.LoadNewLevel("MainMenuScene");
    }

    public override void DealBackKey()
    {
        OnExitClicked();
    }

    public void refreshNewFriendRequestTip(bool show)
    {
        m_addFriendBtnTip.showNewRequest(show);
    }

    public void refreshNewGoodsTradeTip(bool show)
    {
        m_goodsTradeInfoBtnTip.showNewRequest(show);
    }

   //添加好友
    void OnAddFriend()
    {
        // Creates the list on demand, so the limit check below also works before any friend list
        // has been loaded.
        if (m_friendList == null)
        {
            m_friendList = new List<FriendInfo>();
        }
        // With 30 friends the toast is shown and no request is sent; with 29 the recommendation
        // chain starts.
        if (m_friendList.Count >= FRIEND_TOTLE_NUM)
        {
            Toast.showToast("好友已达上限！", ToastConfig.ToastShowLength.minddleLen);
        }
        else
        {
            request_RecommendFriendReq();
           
        }
    }

    //删除好友
    void OnDelFriend()
    {
        string showStr = "确定删除好友？";
        // A button whose ClickFuncName is null only closes the dialog.
        DialogBtnDefine btn1 = new DialogBtnDefine();
        btn1.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
        btn1.ClickBtnListener = gameObject;
        btn1.ClickFuncName = null;
        btn1.closeDialog = true;

        DialogBtnDefine btn2 = new DialogBtnDefine();
        btn2.BtnText = StringInfo.getString(StringInfo.STR_OK);
        btn2.ClickBtnListener = gameObject;
        // Names the method to run on this gameObject when the player confirms; it deletes
        // whichever friend is selected in m_friendListGroup at that moment.
        btn2.ClickFuncName = "request_DeleteFriendReq";
        btn2.closeDialog = true;

        DialogManager.showTwoBtnTextCommonDialog(showStr, btn1, btn2);       
    }


    //交易信息
    void OnExchangeInfoClick()
    {
        request_GoodsTradeInfoReq();      
    }

    //初始化
    void init()
    {        
        refreshNewFriendRequestTip(FriendRequestTipNotifyManager.getInstance().NewFriendRequest);
        m_addFriendInfo.SetActive(false);
        m_exchangeRoseInfo.SetActive(false);
        m_idolRank.SetActive(false);
        // The friend list must be set before initExchangeRoseInfo, because that method reads
        // m_friendList[0].gender to enable or disable the rose items.
        initFriendList(FriendData.getInstance().FriendList);       
        initExchangeRoseInfo(FriendData.getInstance().ExchangeRosesList);
      
        // setFriendDetail(true) indexes m_friendList by the current selection, so it is only
        // reached when FriendData holds at least one friend.
        if (FriendData.getInstance().FriendList == null || FriendData.getInstance().FriendList.Count == 0)
        {
            setFriendDetail(false);
        }
        else
        {
            setFriendDetail(true);
        }      
        setTip();
    }

    //设置提示信息
    void setTip()
    {
        // When playerGender is 2 the free-gift counter is hidden and the button and tip get the
        // request wording; otherwise the remaining free count from FriendData is shown.
        if(playerGender==2)
        {
            m_exchangeBtnText.text="领取玫瑰";
            m_freeNum.gameObject.SetActive(false);
            m_exchangeTip.text="向他索要玫瑰";
        } 
        else
        {
            m_exchangeBtnText.text="查  看";
            m_freeNum.gameObject.SetActive(true);
            m_freeNum.text = "今日剩余免费赠送朵数量  " + FriendData.getInstance().FreeNum.ToString();
            m_exchangeTip.text="给她赠送玫瑰";
        }
    }

    #region  好友列表
    //加载好友列表
    public void initFriendList(List<FriendInfo> friendInfoList)
    {
        // Old items and group entries are cleared first, so rebuilding after an add, a refresh or
        // a delete never leaves duplicate rows.
        if (m_friendGrid.transform.childCount != 0)
        {
            CommonFunc.DestroyAllChild(m_friendGrid.transform);
        }
        if (m_friendListGroup.m_MenuGroup.Count != 0)
        {
            m_friendListGroup.m_MenuGroup.Clear();
        }
       
        // A null list counts as zero, so the label reads "0/30".
        setFriendNum(friendInfoList == null ? 0 : friendInfoList.Count);
        if (friendInfoList == null || friendInfoList.Count == 0)
        {            
            showNoneFriend();
          
        }
        else
        {
            showHaveFriend();
            // The given list becomes m_friendList, is sorted, and is written back to FriendData so
            // both sides see the same order.
            m_friendList = friendInfoList;
            m_friendList.Sort(new FriendComparer());
            FriendData.getInstance().FriendList = m_friendList;

            //加载好友详细，这样以来可以预留第一个为默认显示
            OnFriendSelect();
            // Items are created in sorted order, so item index i always refers to m_friendList[i].
            for (int i = 0; i < m_friendList.Count; i++)
            {
                createNewFriendItem(i, m_friendList[i]);
            }
            // Asks the grid to lay out the newly created children.
            m_friendGrid.repositionNow = true;
        }

    }

    //创建新的好友项
    public void createNewFriendItem(int idx, FriendInfo info)
    {       
        // Each row is a prefab instance under the grid; its MenuGroupItem gets the group and index
        // that GetSelectItem later returns.
        GameObject friendObj =CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/FriendItem",m_friendGrid.transform,Vector3.zero);
        MenuGroupItem t_item = friendObj.GetComponent<MenuGroupItem>();
        t_item.m_menuGroup = m_friendListGroup;
        t_item.m_index = idx;
        m_friendListGroup.m_MenuGroup.Add(friendObj);
        friendObj.GetComponent<FriendItem>().setInfo(info);
        // Runs only when the list holds exactly one friend, such as the first friend accepted into
        // an empty list: it selects row 0 and refreshes the detail panel and rose buttons.
        if (m_friendList.Count == 1)
        {
            m_friendListGroup.SetNewSelectItem(0);
            setFriendDetail(true);
            showHaveFriend();
            setExchangeRoseClick((playerGender!=m_friendList[m_friendListGroup.GetSelectItem()].gender) ); 
            
        }        
    }

    //添加新的好友
    public void addNewFriendToList(FriendInfo newFriend)
    {
        if (m_friendList == null)
        {
            m_friendList = new List<FriendInfo>();
        }
        //取出當前顯示的item
        FriendInfo currentItemInfo;
        if (m_friendList.Count != 0)
        {
            // Keeps a reference to the selected FriendInfo, because the rebuild re-sorts the list
            // and its index may change.
            currentItemInfo = m_friendList[m_friendListGroup.GetSelectItem()];
        }
        else
        {
            currentItemInfo = null;
        }

        // Adding and then calling initFriendList re-sorts and rebuilds every row, including the
        // new one.
        m_friendList.Add(newFriend);
        initFriendList(m_friendList);

        //根據之前的item回到之前的位置 
        if (currentItemInfo != null)
        {
            // Finds the same object by reference. Example: the friend selected at index 2 moves to
            // 3 when the new friend sorts ahead of it, so index 3 is selected.
            for (int i = 0; i < m_friendList.Count; i++)
            {
                if (m_friendList[i] == currentItemInfo)
                {
                    m_friendListGroup.SetNewSelectItem(i);

                }
            }
            // Refreshes the detail panel and rose buttons for the restored selection.
            OnFriendSelect(); 
        }
    }

    //當有朋友的登陸之後，刷新朋友列表
    void refreshFriendListAfterFriendIsOnline(List<FriendInfo> friendList)
    {
        //取出當前顯示的item
        FriendInfo currentItemInfo;
        // Same capture, rebuild and restore sequence as addNewFriendToList without adding an
        // entry; m_friendList must already be non-null, since Count is read directly.
        if (m_friendList.Count != 0)
        {
            currentItemInfo = m_friendList[m_friendListGroup.GetSelectItem()];
        }
        else
        {
            currentItemInfo = null;
        }
        initFriendList(m_friendList);

        //根據之前的item回到之前的位置 
        if (currentItemInfo != null)
        {
            for (int i = 0; i < m_friendList.Count; i++)
            {
                if (m_friendList[i] == currentItemInfo)
                {
                    m_friendListGroup.SetNewSelectItem(i);

                }
            }
            OnFriendSelect();
        }
    }
    //设置好友数量
    void setFriendNum(int num)
    {
        // Example: 5 friends give the text "5/30".
        m_friendNum.text = num.ToString()+"/"+FRIEND_TOTLE_NUM;
    }

    //没有好友
    void showNoneFriend()
    {
        m_noneFriendTip.gameObject.SetActive(true);
        // Disabling delete keeps request_DeleteFriendReq from being reached with no friend to
        // index.
        m_delFriendBtn.isEnabled = false;
    }

    //设置为"有好友"状态
    void showHaveFriend()
    {
        m_noneFriendTip.gameObject.SetActive(false);
        m_delFriendBtn.isEnabled = true;
    }

#endregion

    //可否兑换玫瑰
    void setExchangeRoseClick(bool canExchange)
    {
        // Applies the same state to every rose item; callers pass true only when the selected
        // friend's gender differs from playerGender.
        if (!canExchange)
        {
            for(int i=0;i<m_exchangeRoseGroup.m_MenuGroup.Count;i++)
            {
                m_exchangeRoseGroup.m_MenuGroup[i].GetComponent<RoseItem>().forbidExchange();
            }
        }
        else
        {
            for (int i = 0; i < m_exchangeRoseGroup.m_MenuGroup.Count; i++)
            {
                m_exchangeRoseGroup.m_MenuGroup[i].GetComponent<RoseItem>().allowExchange();
            }
        }
    }

    #region  显示交易详细（玫瑰动画效果）
    //交易金额种类
    void initExchangeRoseInfo(List<RewardGoodsInfo> rewardList)
    {
        // Only the grid children are destroyed here; rose items are then created and added to
        // m_exchangeRoseGroup.
        if (m_exchangeRoseGrid.transform.childCount != 0)
        {
            CommonFunc.DestroyAllChild(m_exchangeRoseGrid.transform);
        }
            // rewardList must not be null, since its Count is read right away.
            m_exchangeRosesList = rewardList;

            for (int i = 0; i < m_exchangeRosesList.Count; i++)
            {

                // Item index i ties each RoseItem to m_exchangeRosesList[i], which the trade
                // methods look up through m_exchangeRoseGroup.GetSelectItem().
                GameObject rose = CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/RoseItem", m_exchangeRoseGrid.transform, Vector3.zero);
                MenuGroupItem t_item;
                t_item = rose.GetComponent<MenuGroupItem>();
                t_item.m_menuGroup = m_exchangeRoseGroup;
                t_item.m_index = i;
                m_exchangeRoseGroup.m_MenuGroup.Add(rose);
                rose.GetComponent<RoseItem>().setInfo(m_exchangeRosesList[i].goodsName, m_exchangeRosesList[i].goodsIcon, m_exchangeRosesList[i].rewardNum, m_exchangeRosesList[i].costDiamond);

            }
            m_exchangeRoseGrid.repositionNow = true;
            // Uses the first friend, the default selection after sorting: items stay disabled when
            // there are no friends or that friend shares the player's gender.
            if (m_friendList == null || m_friendList.Count == 0||m_friendList[0].gender==playerGender)
            {
                setExchangeRoseClick(false);
            }
            else
            {
                setExchangeRoseClick(true);
            }
        
    }

    //交易玫瑰详细
    void setFriendDetail(bool haveFriend)
    {
        if (!haveFriend)
        {
            m_friendDetail.GetComponent<FriendDetail>().showNoneFriend();
        }
        else
        {
            // Passes the selected friend's gender, the friend itself and the player's gender;
            // needs a non-empty list and a valid selection.
            m_friendDetail.GetComponent<FriendDetail>().showHaveFriend(m_friendList[m_friendListGroup.GetSelectItem()].gender, m_friendList[m_friendListGroup.GetSelectItem()], playerGender);
        }
    }
#endregion

    //点击玩家友
    public void OnFriendSelect()
    {
        // Called after the selection changes; it indexes m_friendList, so it must not run on an
        // empty list.
        setFriendDetail(true);
        setExchangeRoseClick((playerGender!=m_friendList[m_friendListGroup.GetSelectItem()].gender)); 
    }

    //交易玫瑰  如果是男玩家，则充值玫瑰，如果是女玩家，则索要玫瑰
    void OnRosesSelect()
    {
        // Without a friend there is no trade target, so the click is ignored.
        if (m_friendList == null || m_friendList.Count == 0)
        {
            return;
        }
        if (playerGender != 2)
        {       
            string showStr="确定赠送玫瑰？";
            DialogBtnDefine btn1 = new DialogBtnDefine();
            btn1.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
            btn1.ClickBtnListener=gameObject;
            btn1.ClickFuncName = null;
            btn1.closeDialog = true;

            DialogBtnDefine btn2 = new DialogBtnDefine();
            btn2.BtnText = StringInfo.getString(StringInfo.STR_OK);
            btn2.ClickBtnListener=gameObject;
            btn2.ClickFuncName = "giveRose";
            // giveRose takes an int idx; obj carries the selected rose index for it.
            btn2.obj=m_exchangeRoseGroup.GetSelectItem();
            btn2.closeDialog = true;
            DialogManager.showTwoBtnTextCommonDialog(showStr, btn2, btn1);
        }
        else
        {
            // When playerGender is 2 the request is sent at once, with no confirmation dialog.
            request_GoodsTradeReq(m_exchangeRoseGroup.GetSelectItem());
        } 
    }

    //赠送玫瑰
    void giveRose(int idx)
    {
        //如果男用户的免费额度低于当前玫瑰的数量，则提示赠送的额度，让玩家确认
        if (playerGender != 2 && FriendData.getInstance().FreeNum < m_exchangeRosesList[m_exchangeRoseGroup.GetSelectItem()].rewardNum)
        {
            // Example: FreeNum 3 is below rewardNum 10, so this branch runs; with costDiamond 20
            // the dialog states 20 - 3 = 17 diamonds.
            int diamond = m_exchangeRosesList[m_exchangeRoseGroup.GetSelectItem()].costDiamond - FriendData.getInstance().FreeNum;

            string showStr = "您的免费赠送朵数不足，将花费" + diamond.ToString() + "钻石支付剩余的玫瑰";
            DialogBtnDefine btn1 = new DialogBtnDefine();
            btn1.BtnText = StringInfo.getString(StringInfo.STR_BACK);
            btn1.ClickBtnListener = gameObject;
            btn1.ClickFuncName = null;
            btn1.closeDialog = true;

            DialogBtnDefine btn2 = new DialogBtnDefine();
            btn2.BtnText = StringInfo.getString(StringInfo.STR_OK);
            btn2.ClickBtnListener = gameObject;
            btn2.ClickFuncName = "realGiveRose";
            btn2.obj = idx;
            btn2.closeDialog = true;
            DialogManager.showTwoBtnTextCommonDialog(showStr, btn2, btn1);
        }
        else
        {
            // The free count covers the item, so the trade is sent without the diamond prompt.
            request_GoodsTradeReq(idx);
        } 
    }

    //确认真正赠送玫瑰
    void realGiveRose(int idx)
    {
        //判断是否是钻石充足
        int diamond = m_exchangeRosesList[m_exchangeRoseGroup.GetSelectItem()].costDiamond - FriendData.getInstance().FreeNum;
        // Recomputes the same difference; if the balance check fails, the recharge dialog is shown
        // on this gameObject and no request is sent.
        if (!CommonFunc.CheckDiamondBalance(diamond))
        {
            CommonFunc.RechargeDialog(gameObject);
        }
        else
        {    
            request_GoodsTradeReq(idx);
        }       
    }

    /// <summary>
    /// Not called within this class; CommonFunc.RechargeDialog is handed this gameObject, which
    /// carries this method.
    /// </summary>
    void Recharge()
    {
        CommonFunc.Recharge(transform);
    }
    //排行榜
    void OnBoyIdol()
    {
        // Set before the request, because the response reads idolRankType to choose the boy or
        // girl cache.
        idolRankType  = 1;
        if (!IdolRankData.getInstance().IsGetBoyRank)
        {           
            request_GoodsTradeRankInfoReq(idolRankType);
        }
        else
        {
            // Once a list has been fetched, it is shown from IdolRankData with no network call.
            m_idolRank.GetComponent<IdolRank>().showIdolRank(idolRankType,IdolRankData.getInstance().CurrentWeekBoyRankList);
            m_idolRank.SetActive(true);
        }
    }

    //排行榜
    void OnGirlIdol()
    {
        idolRankType=2;
        if (!IdolRankData.getInstance().IsGetGirlRank)
        {
            request_GoodsTradeRankInfoReq(idolRankType);
        }
        else
        {
            m_idolRank.GetComponent<IdolRank>().showIdolRank(idolRankType, IdolRankData.getInstance().CurrentWeekGirlRankList);
            m_idolRank.SetActive(true);
        }
    }

    #region 交易金额
    //交易金额
    void request_GoodsTradeReq(int idx)
    {
        // Hidden again as the first step of response_GoodsTradeResp, whatever the outcome.
        Waiting.ShowWaiting();
        GoodsTradeReq req=new GoodsTradeReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        // The target friend and the reward both come from the current selections in the two
        // groups.
        req.dsPlayerInfoId = m_friendList[m_friendListGroup.GetSelectItem()].playerInfoId;
        Debug.LogError("req.dsPlayerInfoId=="+req.dsPlayerInfoId);
        // tradeType is 1 unless playerGender is 2, in which case it is 3; the response branches on
        // the same gender test.
        if (playerGender != 2)
        {
            req.tradeType = 1;
        }
        else
        {
            req.tradeType = 3;
        }
        req.tradeId = string.Empty;
        req.rewardId = m_exchangeRosesList[m_exchangeRoseGroup.GetSelectItem()].rewardId;
        Debug.LogError("req.rewardId=="+req.rewardId);
       // The response goes to response_GoodsTradeResp.
       NetWorkManager.getInstance().sendRequest(11,req,response_GoodsTradeResp);
    }
    void response_GoodsTradeResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        // Hidden before any branching, so error, failure and success all clear the indicator.
        Waiting.HideWaiting();
        if(errorType==TaltaNex.Network.JR_NetContants.MessageError.NONE)
        {
            GoodsTradeResp resp=(GoodsTradeResp)recvData.message;
            if(resp.errorCode!=0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                if (playerGender != 2)
                {
                    Toast.showToast("您获得" + resp.rewardNB.ToString() + "金币", ToastConfig.ToastShowLength.minddleLen);
                    // The server response sets the balance and the free count; the label is
                    // refreshed to match.
                    UserData.GetInstance().ChangeUserBalance(resp.balanceInfoList);
                    FriendData.getInstance().FreeNum = resp.goodsFreeNum;
                    m_freeNum.text = "今日剩余免费赠送朵数量  " + FriendData.getInstance().FreeNum.ToString();

                    // The friend's rose total is kept locally. Example: a friend at 20 who is
                    // given a 10-rose item shows 30 in the detail panel.
                    m_friendList[m_friendListGroup.GetSelectItem()].rewardNum += m_exchangeRosesList[m_exchangeRoseGroup.GetSelectItem()].rewardNum;
                    m_friendDetail.GetComponent<FriendDetail>().setExchangeRoseNum(m_friendList[m_friendListGroup.GetSelectItem()].rewardNum);

                }
                else
                {
                    // When playerGender is 2 nothing local changes; only a toast confirms the
                    // request was sent.
                    Toast.showToast("已向他发送索要请求！", ToastConfig.ToastShowLength.minddleLen);
                }
            }
        }
        else
        {
            Debug.LogError("GoodsTrade Error");
            Toast.showToast("连接失败",ToastConfig.ToastShowLength.minddleLen);
        }
    }
    #endregion
   

    #region   交易偶像榜
    //交易偶像榜
    void request_GoodsTradeRankInfoReq(int gender)
    {
        Waiting.ShowWaiting();
        GoodsTradeRankInfoReq req=new GoodsTradeRankInfoReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        // The rank type sent is the gender argument, 1 or 2, cast to a byte.
        req.rankType = (byte)gender;
        NetWorkManager.getInstance().sendRequest(11,req,response_GoodsTradeRankInfoResp);
    }

    void response_GoodsTradeRankInfoResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
        {
            GoodsTradeRankInfoResp resp = (GoodsTradeRankInfoResp)recvData.message;
            if (resp.errorCode != 0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                //筛选是男榜还是女榜
                if (idolRankType == 1)
                {
                    // Marks the list as fetched so OnBoyIdol reads the cache next time; last and
                    // this week's data are both stored, but only this week's list is shown.
                    IdolRankData.getInstance().IsGetBoyRank = true;
                    IdolRankData.getInstance().LastWeekBoyRankList = resp.lastWeekList;
                    IdolRankData.getInstance().CurrentWeekBoyRankList = resp.thisWeekList;
                    IdolRankData.getInstance().LastWeekBoyRewardDec = resp.lastWeekRewardDec;
                    IdolRankData.getInstance().ThisWeekBoyRewardDec = resp.thisWeekRewardDec;
                    m_idolRank.GetComponent<IdolRank>().showIdolRank(idolRankType,IdolRankData.getInstance().CurrentWeekBoyRankList);
                }
                else
                {
                    // Same caching for the girl list, read later by OnGirlIdol.
                    IdolRankData.getInstance().IsGetGirlRank = true;
                    IdolRankData.getInstance().LastWeekGirlRankList = resp.lastWeekList;
                    IdolRankData.getInstance().CurrentWeekGirlRankList = resp.thisWeekList;
                    IdolRankData.getInstance().LastWeekGirlRewardDec = resp.lastWeekRewardDec;
                    IdolRankData.getInstance().ThisWeekGirlRewardDec = resp.thisWeekRewardDec;
                    m_idolRank.GetComponent<IdolRank>().showIdolRank(idolRankType, IdolRankData.getInstance().CurrentWeekGirlRankList);
                }
                // Shown only after data is stored, for either rank type.
                m_idolRank.gameObject.SetActive(true);
            }

        }
        else
        {
            Debug.LogError("GoodsTradeRankInfoResp Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
    #endregion

    #region  删除好友
    void request_DeleteFriendReq()
    {
        Waiting.ShowWaiting();
        DeleteFriendReq req=new DeleteFriendReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        // Deletes the currently selected friend, which OnDelFriend's dialog confirmed.
        req.dstPlayerInfoId = m_friendList[m_friendListGroup.GetSelectItem()].playerInfoId;
        NetWorkManager.getInstance().sendRequest(11,req,response_DeleteFriendResp);
    }

    void response_DeleteFriendResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
        {
            DeleteFriendResp resp = (DeleteFriendResp)recvData.message;
            if (resp.errorCode != 0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                //刪除好友
                m_friendList.Remove(m_friendList[m_friendListGroup.GetSelectItem()]);
                // The shorter list is written back to FriendData right after removal.
                FriendData.getInstance().FriendList = m_friendList;
                // The row object is read from m_MenuGroup at the selected index and destroyed
                // before DelItem drops that entry; after DelItem the index would no longer reach
                // it.
                DestroyImmediate(m_friendListGroup.m_MenuGroup[m_friendListGroup.GetSelectItem()]);
                m_friendListGroup.DelItem(m_friendListGroup.GetSelectItem());
                // Scrolling is reset and the grid laid out again, so the removed row leaves no
                // gap.
                m_friendListPanel.gameObject.GetComponent<UIDraggablePanel>().ResetPositionByOrigiPosition();
                m_friendGrid.repositionNow=true; 

                //刪除後處理
                if (m_friendList == null || m_friendList.Count == 0)
                {
                    // With no friends left, the detail panel, rose buttons and delete button all
                    // go to their empty state.
                    setFriendDetail(false);
                    setExchangeRoseClick(false); 
                    showNoneFriend();
                }
                else
                {
                    // Falls back to the first friend, so OnFriendSelect has a valid index.
                    m_friendListGroup.SetNewSelectItem(0);                    
                    OnFriendSelect();
                    showHaveFriend();
                }
                // Runs in both branches, for example "4/30" after deleting from 5.
                setFriendNum(m_friendList.Count);
            }
        }
        else
        {
            Debug.LogError("DeleteFriend Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
    #endregion

    #region  交易信息
    void request_GoodsTradeInfoReq()
    {
        Waiting.ShowWaiting();
        GoodsTradeInfoReq req=new GoodsTradeInfoReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(11,req,response_GoodsTradeInfoResp);
    }

    void response_GoodsTradeInfoResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
        {
            GoodsTradeInfoResp resp=(GoodsTradeInfoResp)recvData.message;
            if (resp.errorCode != 0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                //显示交易详细
                Debug.LogError("list count =="+resp.goodsTradeInfoList.Count);
                // The panel gets this gameObject, the player's gender and the server's trade list,
                // then is made visible.
                m_exchangeRoseInfo.GetComponent<ExchangeRoseDetail>().showInfo(gameObject, playerGender, resp.goodsTradeInfoList);
                m_exchangeRoseInfo.SetActive(true);
            }
        }
        else
        {
            Debug.LogError("GoodsTradeInfo Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    #endregion

#region  推荐好友(推荐列表，新朋友提示，给好友添加提示UI)
    void request_RecommendFriendReq()
    {
        // This indicator stays up through the chained friend-request list call and is hidden in
        // response_FriendRequestListResp, or here on failure.
        Waiting.ShowWaiting();
        RecommendFriendReq req = new RecommendFriendReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(11,req,response_RecommendFriendResp);
    }

    void response_RecommendFriendResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {       
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
        {
            RecommendFriendResp resp=(RecommendFriendResp)recvData.message;
            if (resp.errorCode != 0)
            {
                Waiting.HideWaiting();
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                // The recommendations are stored first; the panel is only initialised after the
                // second response also arrives.
                m_addFriendInfo.GetComponent<AddFriendDetail>().m_recommendFriendList = resp.strangePlayerInfoList;
                request_FriendRequestListReq();
            }
        }
        else
        {
            Waiting.HideWaiting();
            Debug.LogError("RecommendFriend Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    /// <summary>
    /// Shows no waiting indicator, because the one from request_RecommendFriendReq is still
    /// showing.
    /// </summary>
    void request_FriendRequestListReq()
    {
        FriendRequestListReq req=new FriendRequestListReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(11,req,response_FriendRequestListResp);
    }

    void response_FriendRequestListResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        // Hides the indicator that request_RecommendFriendReq showed.
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
        {
            FriendRequestListResp resp = (FriendRequestListResp)recvData.message;
            if (resp.errorCode != 0)
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                // init runs only after both lists are set on AddFriendDetail; it receives this
                // screen, and the panel is shown afterwards.
                m_addFriendInfo.GetComponent<AddFriendDetail>().m_requestFriendList = resp.strangePlayerInfoList;
                m_addFriendInfo.GetComponent<AddFriendDetail>().init(this);
                m_addFriendInfo.SetActive(true);
            }

        }
        else
        {
            Debug.LogError("FriendRequestList Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
#endregion
}
