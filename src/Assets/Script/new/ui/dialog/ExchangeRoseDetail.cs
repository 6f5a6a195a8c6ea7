/*
 * Shows a scrollable list of rose trades on the friend screen and lets the player act on one
 * selected row or on all rows at once. When the gender passed to showInfo is 2, the dialog claims
 * trades; for any other value it gives roses in answer to requests. showInfo builds one
 * ExchangeRoseDetailItem row per GoodsTradeInfo and subscribes to pushed trade notifications. The
 * button handlers check each row's canExchange flag, may show confirm dialogs whose buttons call
 * back by method name, and then send a request. Response handlers update free counts, balances and
 * friend reward totals, mark rows finished, and remove entries from exchangeRoseItemList and
 * m_group together, relying on exchangeRoseItemList[i] matching m_group.m_MenuGroup[i].
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;


/// <summary>
/// Registered with BackDealManager while open, so the back key reaches DealBackKey; OnExitClicked
/// unregisters it.
/// </summary>
public class ExchangeRoseDetail : BackDeal
{
    public UILabel m_title;
    public UILabel m_exchangeBtnText;
    public UIDraggablePanel m_panel;
    public UIGrid m_grid;
    public MenuGroup m_group;

    /// <summary>
    /// Pending trades shown in the dialog, kept in the same order as the rows in
    /// m_group.m_MenuGroup so one index addresses both.
    /// </summary>
    private List<GoodsTradeInfo> exchangeRoseItemList;
    /// <summary>
    /// Snapshot of the trades sent in a batch request; it is a separate list, so the batch response
    /// can match by tradeId while exchangeRoseItemList shrinks.
    /// </summary>
    private List<GoodsTradeInfo> realExchangeRoseItemList;
    private Friend m_friend;
    /// <summary>
    /// 2 selects claim mode and any other value selects give mode; it is reset on every showInfo
    /// call.
    /// </summary>
    int playerGender = 1;

    public void showInfo(GameObject obj, int gender, List<GoodsTradeInfo> list)
    {
        BackDealManager.getInstance().Add(this);
        m_friend = obj.GetComponent<Friend>();
        // While the dialog is open the friend screen's new-trade tip is turned off, the show flag
        // is set, and addNewTradeInfo is subscribed so pushed trades become rows here.
        m_friend.refreshNewGoodsTradeTip(false);
        FriendRequestTipNotifyManager.getInstance().ShowGoodsTradeInfo = true;
        FriendRequestTipNotifyManager.getInstance().addNewGoodsTradeInfoNotify(new FriendRequestTipNotifyManager.NewGoodsTradeInfoNotify(addNewTradeInfo));

        // Destroys rows left from an earlier opening before new ones are built.
        clearList();
        playerGender = gender;
        exchangeRoseItemList = list;
        // Assigns the same list instance to FriendData, so removals made by the response handlers
        // below also change FriendData's list.
        FriendData.getInstance().GoodsTradeInfoList = exchangeRoseItemList;
        if (playerGender == 2)
        {
            m_title.text = "领  取";
            m_exchangeBtnText.text = "全部领取";
        }
        else
        {
            m_title.text = "查  看";
            m_exchangeBtnText.text = "全部赠送";
        }
        // m_index is set to i, so a row's menu index equals its position in exchangeRoseItemList.
        for (int i = 0; i < exchangeRoseItemList.Count; i++)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/ExchangeRoseItem",
                                        m_grid.transform, Vector3.zero);
            ExchangeRoseDetailItem temp = item.GetComponent<ExchangeRoseDetailItem>();
            temp.showInfo(playerGender,exchangeRoseItemList[i]);
            MenuGroupItem menu = item.GetComponent<MenuGroupItem>();
            menu.m_menuGroup = m_group;
            menu.m_index = i;
            m_group.m_MenuGroup.Add(item);
        }
        // Resets the scroll position and asks the grid to lay out the new children.
        m_panel.ResetPositionByOrigiPosition();
        m_grid.repositionNow = true;
    }

    /// <summary>
    /// Called through the notify manager while the dialog is open. New rows take indexes after the
    /// existing ones: with 3 rows present, the next rows get 3, 4 and so on. Rows are appended only
    /// to m_group here.
    /// </summary>
    private void addNewTradeInfo(List<GoodsTradeInfo> newGoodsTradeInfo)
    {
        Transform parent = m_grid.transform;
        for (int i = 0; i < newGoodsTradeInfo.Count; i++)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/ExchangeRoseItem",
                                        parent, Vector3.zero);
            ExchangeRoseDetailItem temp = item.GetComponent<ExchangeRoseDetailItem>();
            temp.showInfo(playerGender, newGoodsTradeInfo[i]);
            MenuGroupItem menu = item.GetComponent<MenuGroupItem>();
            menu.m_menuGroup = m_group;
            menu.m_index = m_group.m_MenuGroup.Count;
            m_group.m_MenuGroup.Add(item);
        }
        m_grid.repositionNow = true;
    }
    /// <summary>
    /// Only acts when the grid has children; it empties the menu list and destroys every row object
    /// so both stay in step.
    /// </summary>
    private void clearList()
    {
        if (m_grid.transform.childCount != 0 )
        {
            m_group.m_MenuGroup.Clear();
            CommonFunc.DestroyAllChild(m_grid.transform);
        }
    }

    #region BackDealDialog
    /// <summary>
    /// The back key closes the dialog the same way the exit button does.
    /// </summary>
    public override void DealBackKey()
    {
        OnExitClicked();
    }
    #endregion

    #region on button clickEvent
    /// <summary>
    /// Restores the friend screen's tip from FriendData's remaining trades, clears the show flag
    /// and drops the subscription. It then unregisters from the back-key manager, destroys the rows
    /// and hides the dialog.
    /// </summary>
    private void OnExitClicked()
    {
        m_friend.refreshNewGoodsTradeTip(FriendData.getInstance().goodsTradeIsNotNone());
        FriendRequestTipNotifyManager.getInstance().ShowGoodsTradeInfo = false;
        FriendRequestTipNotifyManager.getInstance().removeNewGoodsTradeInfoNotify(new FriendRequestTipNotifyManager.NewGoodsTradeInfoNotify(addNewTradeInfo));
        BackDealManager.getInstance().Del(this);
        clearList();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts on the selected row and ignores rows already finished. In claim mode the request goes
    /// out at once; in give mode a confirm dialog comes first.
    /// </summary>
    private void OnExchangeRoses()
    {
        if (!m_group.m_MenuGroup[m_group.GetSelectItem()].GetComponent<ExchangeRoseDetailItem>().canExchange)
        {
            return;
        }
        if (playerGender == 2)
        {
            request_GetGoodsTradeInfoReq(m_group.GetSelectItem());
        }
        else
        {
            string message = "确定赠送玫瑰？";
            DialogBtnDefine cancel = new DialogBtnDefine();
            cancel.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
            cancel.ClickBtnListener = gameObject;
            cancel.ClickFuncName = null;
            cancel.closeDialog = true;
            DialogBtnDefine ok = new DialogBtnDefine();
            ok.BtnText = StringInfo.getString(StringInfo.STR_OK);
            ok.ClickBtnListener = gameObject;
            // The OK button calls giveRose by name, passing ok.obj (the selected index), so the
            // method name must stay in step with this string.
            ok.ClickFuncName = "giveRose";
            ok.obj = m_group.GetSelectItem();
            ok.closeDialog = true;

            DialogManager.showTwoBtnTextCommonDialog(message, ok, cancel);
        }
    }
    /// <summary>
    /// Compares the free gift count with the roses the selected trade asks for. If it is short, the
    /// shown cost is costDiamond minus FreeNum: with FreeNum 3 and costDiamond 10 the message says
    /// 7, and confirming goes to realGiveRose. Otherwise the request is sent directly.
    /// </summary>
    private void giveRose(int idx)
    {
        if (FriendData.getInstance().FreeNum < exchangeRoseItemList[m_group.GetSelectItem()].goodsNum)
        {
            int diamond = exchangeRoseItemList[m_group.GetSelectItem()].costDiamond - FriendData.getInstance().FreeNum;
            string message = "您的免费赠送朵数不足，将花费" + diamond.ToString() + "钻石支付剩余的玫瑰";
            DialogBtnDefine cancel = new DialogBtnDefine();
            cancel.BtnText = StringInfo.getString(StringInfo.STR_BACK);
            cancel.ClickBtnListener = gameObject;
            cancel.ClickFuncName = null;
            cancel.closeDialog = true;
            DialogBtnDefine ok = new DialogBtnDefine();
            ok.BtnText = StringInfo.getString(StringInfo.STR_OK);
            ok.ClickBtnListener = gameObject;
            ok.ClickFuncName = "realGiveRose";
            ok.obj = idx;
            ok.closeDialog = true;

            DialogManager.showTwoBtnTextCommonDialog(message, ok, cancel);
        }
        else
        {
            request_GoodsTradeReq(idx);
        }
    }

    /// <summary>
    /// Recomputes the same diamond amount. If the balance check fails, the recharge dialog opens
    /// and nothing is sent.
    /// </summary>
    private void realGiveRose(int idx)
    {
        int diamond = exchangeRoseItemList[m_group.GetSelectItem()].costDiamond - FriendData.getInstance().FreeNum;
        if (!CommonFunc.CheckDiamondBalance(diamond))
        {
            CommonFunc.RechargeDialog(gameObject);
            return;
        }
        else
        {
            request_GoodsTradeReq(idx);
        }
    }

    /// <summary>
    /// The all-rows button. An empty list gives a toast, and so does a list whose rows are all
    /// finished. Claim mode snapshots the list and sends the batch at once; give mode asks for
    /// confirmation first.
    /// </summary>
    private void OnExchangeAllRose()
    {
        if (exchangeRoseItemList.Count == 0)
        {
            if (playerGender != 2)
            {
                Toast.showToast("没有向您索要玫瑰的玩家请求！", ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                Toast.showToast("当前没有可以领取的玫瑰！", ToastConfig.ToastShowLength.minddleLen);
            }
            return;
        }
        int allCanExchange = 0;
        for (int i = 0; i < exchangeRoseItemList.Count; i++)
        {
            // Indexes the rows by list position, which depends on the row/list alignment set up in
            // showInfo.
            if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
            {
                allCanExchange++;
            }
        }
        if (allCanExchange == 0)
        {
            if (playerGender != 2)
            {
                Toast.showToast("已全部赠送完毕！", ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                Toast.showToast("您索要的玫瑰已全部领取完毕！", ToastConfig.ToastShowLength.minddleLen);
            }
            return;
        }

        if (playerGender == 2)
        {
            // Copies the entries so the batch keeps its contents while the response removes items
            // from exchangeRoseItemList.
            realExchangeRoseItemList = new List<GoodsTradeInfo>();
            foreach (GoodsTradeInfo temp in exchangeRoseItemList)
            {
                realExchangeRoseItemList.Add(temp);
            }
            request_BatchRecviceTradeGoodsReq();
        }
        else
        {
            string message = "确定向所有人赠送玫瑰？";
            DialogBtnDefine cancel = new DialogBtnDefine();
            cancel.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
            cancel.ClickBtnListener = gameObject;
            cancel.ClickFuncName = null;
            cancel.closeDialog = true;
            DialogBtnDefine ok = new DialogBtnDefine();
            ok.BtnText = StringInfo.getString(StringInfo.STR_OK);
            ok.ClickBtnListener = gameObject;
            ok.ClickFuncName = "giveAllFriendRose";
            ok.closeDialog = true;

            DialogManager.showTwoBtnTextCommonDialog(message, ok, cancel);
        }
    }
    
    /// <summary>
    /// Runs after the give-all confirmation. It snapshots the list, then adds up goodsNum over rows
    /// still exchangeable. For example, two open rows asking 2 and 4 give needFree 6. If FreeNum is
    /// below that, a second confirmation leads to realGiveAllFriendRose.
    /// </summary>
    private void giveAllFriendRose()
    {
        realExchangeRoseItemList = new List<GoodsTradeInfo>();
        foreach (GoodsTradeInfo temp in exchangeRoseItemList)
        {
            realExchangeRoseItemList.Add(temp);
        }
        int needFree = 0;
        for (int i = 0; i < realExchangeRoseItemList.Count; i++ )
        {
            if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
            {
                needFree += realExchangeRoseItemList[i].goodsNum;
            }
        }

        if (FriendData.getInstance().FreeNum < needFree)
        {
            // Sums costDiamond over the open rows and subtracts FreeNum: costs 5 and 8 with
            // FreeNum 2 give 11.
            int diamond = 0;
            for (int i = 0; i < realExchangeRoseItemList.Count; i++)
            {
                if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
                {
                    diamond += realExchangeRoseItemList[i].costDiamond;
                }
            }
            diamond = diamond - FriendData.getInstance().FreeNum;
            string message = "您的免费赠送朵数不足，将花费" + diamond.ToString() + "钻石支付剩余的玫瑰";
            DialogBtnDefine cancel = new DialogBtnDefine();
            cancel.BtnText = StringInfo.getString(StringInfo.STR_BACK);
            cancel.ClickBtnListener = gameObject;
            cancel.ClickFuncName = null;
            cancel.closeDialog = true;
            DialogBtnDefine ok = new DialogBtnDefine();
            ok.BtnText = StringInfo.getString(StringInfo.STR_OK);
            ok.ClickBtnListener = gameObject;
            ok.ClickFuncName = "realGiveAllFriendRose";
            ok.closeDialog = true;

            DialogManager.showTwoBtnTextCommonDialog(message, ok, cancel);
        }
        else
        {
            request_BatchRecviceTradeGoodsReq();
        }
    }

    /// <summary>
    /// Recomputes the batch diamond amount the same way as giveAllFriendRose and opens the recharge
    /// dialog instead of sending if the balance check fails.
    /// </summary>
    private void realGiveAllFriendRose()
    {
        int diamond = 0;
        for (int i = 0; i < realExchangeRoseItemList.Count; i++)
        {
            if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
            {
                diamond += realExchangeRoseItemList[i].costDiamond;
            }
        }
        diamond = diamond - FriendData.getInstance().FreeNum;
        if (!CommonFunc.CheckDiamondBalance(diamond))
        {
            CommonFunc.RechargeDialog(gameObject);
            return;
        }
        else
        {
            request_BatchRecviceTradeGoodsReq();
        }
    }

    /// <summary>
    /// Opens the recharge flow anchored at the friend panel's transform.
    /// </summary>
    private void Recharge()
    {
        CommonFunc.Recharge(m_friend.transform);
    }
    /// <summary>
    /// For each row in the batch that is still exchangeable, adds its goodsNum to the matching
    /// friend's rewardNum and pushes the new total to FriendDetail. It reads canExchange, so it
    /// must run before the rows are marked finished.
    /// </summary>
    private void refreshAllFriendExchangeRoseNum()
    {
        for (int i = 0; i < realExchangeRoseItemList.Count; i++)
        {
            if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
            {
                for (int j = 0; j < m_friend.m_friendList.Count; j++)
                {
                    if (realExchangeRoseItemList[i].srcPlayerId == m_friend.m_friendList[j].playerInfoId)
                    {
                        m_friend.m_friendList[j].rewardNum += realExchangeRoseItemList[i].goodsNum;
                        m_friend.m_friendDetail.GetComponent<FriendDetail>().setExchangeRoseNum(m_friend.m_friendList[j].rewardNum);
                    }
                }
            }
        }
    }
    #endregion

    #region request and response
    /// <summary>
    /// Sends a single trade for the entry at idx, built from the player's id and token plus the
    /// trade's source player and tradeId. The waiting overlay stays until the response handler
    /// hides it.
    /// </summary>
    private void request_GoodsTradeReq(int idx)
    {
        Waiting.ShowWaiting();
        GoodsTradeReq goodsTradeReq = new GoodsTradeReq();
        goodsTradeReq.id = UserData.GetInstance().GetPlayerInfoId();
        goodsTradeReq.token = UserData.GetInstance().GetPlayerInfoToken();
        goodsTradeReq.dsPlayerInfoId = exchangeRoseItemList[idx].srcPlayerId;
        goodsTradeReq.tradeType = 2;
        goodsTradeReq.tradeId = exchangeRoseItemList[idx].tradeId;
        goodsTradeReq.rewardId = 0;


        NetWorkManager.getInstance().sendRequest(11, goodsTradeReq,
                                        new JR_NetworkManager.ResponseDelegate(response_GoodsTradeResp));
    }
    /// <summary>
    /// On success this handler completes the task, shows the coin reward, applies the balance list
    /// and stores the new free count in FriendData and the label. It then credits the friend,
    /// finishes the row and removes it.
    /// </summary>
    private void response_GoodsTradeResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.OK)
        {
            GoodsTradeResp goodsTradeResp = ((GoodsTradeResp)recvData.message);
            if (goodsTradeResp.errorCode != 0)
            {
                Toast.showToast(goodsTradeResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                UserTaskData.GetInstance().TaskCompleted(220109, goodsTradeResp.taskId);
                Toast.showToast("您获得" + goodsTradeResp.rewardNB.ToString() + "金币", ToastConfig.ToastShowLength.minddleLen);
                UserData.GetInstance().ChangeUserBalance(goodsTradeResp.balanceInfoList);
                FriendData.getInstance().FreeNum = goodsTradeResp.goodsFreeNum;
                m_friend.m_freeNum.text = "今日剩余免费赠送朵数量  " + FriendData.getInstance().FreeNum.ToString();
                // Keeps the last friend whose id matches the trade's source player; it stays -1
                // when none matches, and then no reward total is changed.
                int temIdx = -1;
                for (int i = 0; i < m_friend.m_friendList.Count; i++)
                {
                    if (exchangeRoseItemList[m_group.GetSelectItem()].srcPlayerId == m_friend.m_friendList[i].playerInfoId)
                    {
                        temIdx = i;
                    }
                }
                if (temIdx != -1)
                {
                    m_friend.m_friendList[temIdx].rewardNum += exchangeRoseItemList[m_group.GetSelectItem()].goodsNum;
                    m_friend.m_friendDetail.GetComponent<FriendDetail>().setExchangeRoseNum(m_friend.m_friendList[temIdx].rewardNum);
                }
                m_group.m_MenuGroup[m_group.GetSelectItem()].GetComponent<ExchangeRoseDetailItem>().exchangeFinished(playerGender);
                // The list entry is removed before DelItem, so both removals use the same selected
                // index.
                exchangeRoseItemList.Remove(exchangeRoseItemList[m_group.GetSelectItem()]);
                m_group.DelItem(m_group.GetSelectItem());
            }
        }
        else
        {
            // Transport-level failure: it is logged, a toast is shown, and the list is left
            // unchanged.
            Debug.LogError("GoodsTrade Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
    }

    /// <summary>
    /// Claim request for one trade, identified only by its tradeId.
    /// </summary>
    private void request_GetGoodsTradeInfoReq(int idx)
    {
        Waiting.ShowWaiting();
        GetGoodsTradeInfoReq getGoodsTradeInfoReq = new GetGoodsTradeInfoReq();
        getGoodsTradeInfoReq.id = UserData.GetInstance().GetPlayerInfoId();
        getGoodsTradeInfoReq.token = UserData.GetInstance().GetPlayerInfoToken();
        getGoodsTradeInfoReq.tradeId = exchangeRoseItemList[idx].tradeId;

        NetWorkManager.getInstance().sendRequest(11, getGoodsTradeInfoReq,
                                        new JR_NetworkManager.ResponseDelegate(response_GetGoodsTradeInfoResp));
    }
    /// <summary>
    /// Same row update as the give response, without balance or free-count changes.
    /// </summary>
    private void response_GetGoodsTradeInfoResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.OK)
        {
            GetGoodsTradeInfoResp getGoodsTradeInfoResp = ((GetGoodsTradeInfoResp)recvData.message);
            if (getGoodsTradeInfoResp.errorCode != 0)
            {
                Toast.showToast(getGoodsTradeInfoResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                Toast.showToast("您已成功领取玫瑰！", ToastConfig.ToastShowLength.minddleLen);
                int temIdx = -1;
                for (int i = 0; i < m_friend.m_friendList.Count; i++)
                {
                    if (exchangeRoseItemList[m_group.GetSelectItem()].srcPlayerId == m_friend.m_friendList[i].playerInfoId)
                    {
                        temIdx = i;
                    }
                }
                if (temIdx != -1)
                {
                    m_friend.m_friendList[temIdx].rewardNum += exchangeRoseItemList[m_group.GetSelectItem()].goodsNum;
                    m_friend.m_friendDetail.GetComponent<FriendDetail>().setExchangeRoseNum(m_friend.m_friendList[temIdx].rewardNum);
                }
                m_group.m_MenuGroup[m_group.GetSelectItem()].GetComponent<ExchangeRoseDetailItem>().exchangeFinished(playerGender);
                exchangeRoseItemList.Remove(exchangeRoseItemList[m_group.GetSelectItem()]);
                m_group.DelItem(m_group.GetSelectItem());
            }
        }
        else
        {
            Debug.LogError("GoodsTrade Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
    }

    /// <summary>
    /// Wraps the tradeId of every snapshot entry in a SimpleString for the batch request.
    /// </summary>
    private void request_BatchRecviceTradeGoodsReq()
    {
        Waiting.ShowWaiting();
        BatchRecviceTradeGoodsReq batchRecviceTradeGoodsReq = new BatchRecviceTradeGoodsReq();
        batchRecviceTradeGoodsReq.id = UserData.GetInstance().GetPlayerInfoId();
        batchRecviceTradeGoodsReq.token = UserData.GetInstance().GetPlayerInfoToken();

        List<SimpleString> temp = new List<SimpleString>();
        foreach (GoodsTradeInfo info in realExchangeRoseItemList)
        {
            SimpleString s = new SimpleString();
            s.m_str = info.tradeId;
            temp.Add(s);
        }

        batchRecviceTradeGoodsReq.tradeIdList = temp;
        NetWorkManager.getInstance().sendRequest(11, 
            batchRecviceTradeGoodsReq, new JR_NetworkManager.ResponseDelegate(response_BatchRecviceTradeGoodsResp));
    }
    /// <summary>
    /// Handles both modes after a batch. Give mode also applies coins, balance and free count. Both
    /// modes then credit friends, finish open rows and remove the snapshot's trades.
    /// </summary>
    private void response_BatchRecviceTradeGoodsResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.OK)
        {
            BatchRecviceTradeGoodsResp batchRecviceTradeGoodsResp = ((BatchRecviceTradeGoodsResp)recvData.message);
            if (batchRecviceTradeGoodsResp.errorCode != 0)
            {
                Toast.showToast(batchRecviceTradeGoodsResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                if (playerGender != 2)
                {
                    Toast.showToast("您获得" + batchRecviceTradeGoodsResp.rewardNB.ToString() + "金币", ToastConfig.ToastShowLength.minddleLen);
                    UserData.GetInstance().ChangeUserBalance(batchRecviceTradeGoodsResp.balanceInfoList);
                    FriendData.getInstance().FreeNum = batchRecviceTradeGoodsResp.goodsFreeNum;
                    m_friend.m_freeNum.text = "今日剩余免费赠送朵数量  " + FriendData.getInstance().FreeNum.ToString();
                    // Runs before exchangeFinished, which clears the canExchange flag this call
                    // depends on.
                    refreshAllFriendExchangeRoseNum();
                    for (int i = 0; i < realExchangeRoseItemList.Count; i++)
                    {
                        if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
                        {
                            m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().exchangeFinished(playerGender);
                        }
                    }
                    // Each snapshot trade is looked up by tradeId and removed at index j from both
                    // the list and the group, so the two stay aligned. With list [A,B,C] and the
                    // same snapshot, A, B and C are each found at index 0 in turn.
                    for (int i = 0; i < realExchangeRoseItemList.Count; i++)
                    {
                        for (int j = 0; j < exchangeRoseItemList.Count; j++)
                        {
                            if (exchangeRoseItemList[j].tradeId == realExchangeRoseItemList[i].tradeId)
                            {
                                exchangeRoseItemList.Remove(exchangeRoseItemList[j]);
                                m_group.DelItem(j);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Toast.showToast("您索要的玫瑰已领取完毕！", ToastConfig.ToastShowLength.minddleLen);
                    refreshAllFriendExchangeRoseNum();
                    for (int i = 0; i < realExchangeRoseItemList.Count; i++)
                    {
                        if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
                        {
                            m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().exchangeFinished(playerGender);
                        }
                    }
                    for (int i = 0; i < realExchangeRoseItemList.Count; i++)
                    {
                        for (int j = 0; j < exchangeRoseItemList.Count; j++)
                        {
                            if (exchangeRoseItemList[j].tradeId == realExchangeRoseItemList[i].tradeId)
                            {
                                exchangeRoseItemList.Remove(exchangeRoseItemList[j]);
                                m_group.DelItem(j);
                                break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("BatchRecviceTradeGoods Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
    }

    /// <summary>
    /// Refuses every trade in the list at once; an empty list only shows a toast.
    /// </summary>
    public void OnRefuseRose()
    {
        Debug.Log("--------  OnRefuseRose ----------");
        if (exchangeRoseItemList.Count == 0)
        {
            Toast.showToast("当前没有可以拒绝的玫瑰！", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        request_BatchRefuseTradeGoodsReq();
    }
    /// <summary>
    /// Sends the tradeId of every entry currently in exchangeRoseItemList, finished rows included.
    /// </summary>
    private void request_BatchRefuseTradeGoodsReq()
    {
        Waiting.ShowWaiting();
        BatchRefusedTradeGoodsReq batchRefusedTradeGoodsReq = new BatchRefusedTradeGoodsReq();
        batchRefusedTradeGoodsReq.id = UserData.GetInstance().GetPlayerInfoId();
        batchRefusedTradeGoodsReq.token = UserData.GetInstance().GetPlayerInfoToken();
        
        List<SimpleString> temp = new List<SimpleString>();
        foreach (GoodsTradeInfo info in exchangeRoseItemList)
        {
            SimpleString s = new SimpleString();
            s.m_str = info.tradeId;
            temp.Add(s);
        }
        
        batchRefusedTradeGoodsReq.tradeIdList = temp;

        NetWorkManager.getInstance().sendRequest(11, batchRefusedTradeGoodsReq,
                                        new JR_NetworkManager.ResponseDelegate(response_BatchRefuseTradeGoodsResp));
    }
    /// <summary>
    /// On success, open rows are marked refused, then every entry is removed from the list and the
    /// group.
    /// </summary>
    private void response_BatchRefuseTradeGoodsResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.OK)
        {
            BatchRefusedTradeGoodsResp getGoodsTradeInfoResp = ((BatchRefusedTradeGoodsResp)recvData.message);
            if (getGoodsTradeInfoResp.errorCode != 0)
            {
                Toast.showToast(getGoodsTradeInfoResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                Toast.showToast("全部拒绝成功！", ToastConfig.ToastShowLength.minddleLen);
                for (int i = 0; i < exchangeRoseItemList.Count; i++)
                {
                    if (m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().canExchange)
                    {
                        m_group.m_MenuGroup[i].GetComponent<ExchangeRoseDetailItem>().refuseFinished();
                    }
                }
                // Each pass removes index 0, and j-- brings j back to 0 after the increment, so
                // the loop repeats until the list is empty. A list of 3 takes three passes, all at
                // index 0.
                for (int j = 0; j < exchangeRoseItemList.Count; j++)
                {
                    exchangeRoseItemList.Remove(exchangeRoseItemList[j]);
                    m_group.DelItem(j);
                    j--;
                }
            }
        }
        else
        {
            Debug.LogError("BatchRecviceTradeGoods Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
    }
    #endregion
}
