/*
 * Shows the player's VIP status screen. Start registers for back-key handling, joins the special
 * layer, hides the status panel and requests VIP info. The reply fills the level, deadline and
 * progress labels, stores the level, permanence flag and total charge, creates one VIPInfoItem per
 * entry and scrolls the grid. Each item calls OnTakeGift when its claim button is pressed, which
 * either opens a recharge dialog or sends a claim request. Both requests share onNetworkResponse,
 * which tells the replies apart by head code, and the claim reply disables the item remembered in
 * vipItem_temp.
 */
using UnityEngine;
using TaltaNex.Network;

public class VIP : BackDeal
{
	public GameObject currentVipInfo_View;			//左上角个人VIP信息

    public UILabel currentVipLevel;					//当前VIP等级
    public UILabel VipDeadLine_Title;				//当前VIP截止时间标题
    public UILabel VipDeadLine;						//当前VIP截至时间数字 格式：“2012年　5月　6日 12:50”

    public GameObject next_View; 
    public UILabel nextCharge;						//切换到下一级VIP等级还需要充值钻石数量
    public UILabel nextVipLevel;					//即将切换到的VIP级别

    public UILabel exp_LeftLevel;					//left 是当前VIP等级显示
    public UILabel exp_RightLevel;					//right 是 VIP等级下一阶段显示		  格式“0/100”
    public UILabel exp_Value;						//对应的数值——》left/right
    public UISlider exp_slider;						//进度条

    public UIDraggablePanel DragPanel;				//VIP拖动面板
    public UIGrid DragGrid;							//VIP拖动面板下的Grid要通过其生成MagicItemCell

    //data
    short vipLevel;
    /// <summary>
    /// Set from the info reply. Together with vipLevel and totalChargeDiamond it decides in
    /// OnTakeGift whether a gift can be claimed, so all three hold their defaults until that reply
    /// arrives.
    /// </summary>
    bool isVipForever;
    int totalChargeDiamond;
    /// <summary>
    /// Item whose claim is in flight; the claim reply disables its button. Only the last clicked
    /// item is kept, so a second click before the reply replaces it.
    /// </summary>
    VIPInfoItem vipItem_temp;
    
    void Start()
    {
        #region brack
        BackDealManager.getInstance().Add(this);
        #endregion

        #region 层级
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
        #endregion

        // Stays hidden until the info reply succeeds, so the labels' default contents are never
        // shown meanwhile.
        currentVipInfo_View.SetActive(false);
        requestGetVIPInfo();
    }

    void OnDestroy()
    {
        // Undoes both registrations made in Start, so neither manager keeps this object after it
        // is destroyed.
        BackDealManager.getInstance().Del(this);
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }

    public override void DealBackKey()
    {
        OnExit();
    }

    #region UI Clicked Event

    void OnExit()
    {
        Destroy(gameObject);
    }

    void OnCharge()
    {
        CommonFunc.Recharge(transform); 
    }

    /// <summary>
    /// Called by a VIPInfoItem with its own level. A gift is claimable only when that level is at
    /// most the player's VIP level and the membership is permanent. Any other case shows a recharge
    /// dialog instead of sending a request.
    /// </summary>
    public void OnTakeGift(short vip,VIPInfoItem vipItem)
    {
        vipItem_temp = vipItem;
        //领取礼包的条件是：vip_level<=自身vip等级，并且是永久VIP
        if (vip > vipLevel||!isVipForever)
        {
            DialogBtnDefine leftDef = new DialogBtnDefine();
            leftDef.BtnText = StringInfo.getString("充  值");
            leftDef.ClickBtnListener = gameObject;
            leftDef.ClickFuncName = "OnCharge";
            leftDef.obj = gameObject;

            DialogBtnDefine rightDef = new DialogBtnDefine();
            rightDef.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);

            // Looks up the minimum charge for the clicked level. The dialog shows that minimum
            // less the total already charged: min_charge 500 and totalChargeDiamond 320 give 180
            // diamonds.
            const_vip_level_charge chargeInfo = PersistenceGameData.GetInstance().getVipLevelChargeInfo(vip);

            if (chargeInfo != null)
            {
                Debug.Log("chargeInfo=" + chargeInfo.min_charge);
            }
            else
            {
                Debug.Log("chargeInfo is null");
            }
            DialogManager.showTwoBtnTextCommonDialog("你需再充值[00ff00]【" + (chargeInfo.min_charge - totalChargeDiamond) + "钻石】[-]就可以领取该礼包",leftDef, rightDef);
        }
        else
        {
            requestReceiveVipPrize(vip);
        }
    }
    #endregion
    #region Network API
    void requestGetVIPInfo()
    {
        // Shows the waiting indicator, which every path of the response handler hides again.
        Waiting.ShowWaiting();
        GetVIPInfoReq requestMsg = new GetVIPInfoReq();
        requestMsg.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        requestMsg.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, requestMsg, onNetworkResponse);
    }

    /// <summary>
    /// The parameter is the gift's level, not the player's, and it shadows the field of the same
    /// name.
    /// </summary>
    void requestReceiveVipPrize(short vipLevel)
    {
        Waiting.ShowWaiting();
        ReceiveVipPrizeReq requestMsg = new ReceiveVipPrizeReq();
        requestMsg.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        requestMsg.token = UserData.GetInstance().GetPlayerInfoToken();
        requestMsg.vipLevel = vipLevel;
        NetWorkManager.getInstance().sendRequest(20, requestMsg, onNetworkResponse);
    }

    /// <summary>
    /// Shared callback for both requests. A transport error only hides the waiting indicator.
    /// Otherwise the head code picks the reply type, and a nonzero errorCode plays a sound and
    /// toasts the server message.
    /// </summary>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NoError)
        {
            switch (msg.head.code)
            {
                case 221123:
                    {
                        GetVIPInfoResp responseMsg = (GetVIPInfoResp)msg.message;
                        if (responseMsg.errorCode == 0)
                        {
                            PlayerInfo tempInfo = UserData.GetInstance().GetPlayerInfo();
                            // Mirrors the result into the cached player info; vipEnable becomes 1
                            // for any level above 0.
                            tempInfo.vipEnable = (byte)(responseMsg.playerVIPInfo.vipLevel == 0 ? 0 : 1);
                            tempInfo.vipLevel = responseMsg.playerVIPInfo.vipLevel;
                            UserData.GetInstance().SetPlayerInfo(tempInfo);

                            isVipForever = responseMsg.playerVIPInfo.forever == 1;
                            vipLevel = responseMsg.playerVIPInfo.vipLevel;
                            totalChargeDiamond = responseMsg.playerVIPInfo.currentDiamondAmountTotal;
                            int countNum = responseMsg.vipInfoList.Count;
                            currentVipInfo_View.SetActive(true);

                            // Default text for permanent members. The branches below hide it for
                            // level 0 or replace it with a date for temporary members.
                            VipDeadLine.text = "永久";
                            
                            currentVipLevel.text = responseMsg.playerVIPInfo.vipLevel.ToString();
                            nextVipLevel.text = (responseMsg.playerVIPInfo.vipLevel + 1).ToString();
                            // Diamonds still needed for the next level: required 100 and current
                            // 30 show 70, and the slider shows the same progress as the fraction
                            // 0.3.
                            nextCharge.text = (responseMsg.playerVIPInfo.requireDiamondAmount - responseMsg.playerVIPInfo.currentDiamondAmount).ToString();

                            exp_Value.text = responseMsg.playerVIPInfo.currentDiamondAmount + "/" + responseMsg.playerVIPInfo.requireDiamondAmount;
                            exp_slider.sliderValue = (float)responseMsg.playerVIPInfo.currentDiamondAmount / (float)responseMsg.playerVIPInfo.requireDiamondAmount;

                            exp_LeftLevel.text = responseMsg.playerVIPInfo.vipLevel.ToString();
                            exp_RightLevel.text = (responseMsg.playerVIPInfo.vipLevel + 1).ToString();

                            if (responseMsg.playerVIPInfo.vipLevel == 0)
                            {
                                //当前为VIP0时，右上角显示为
                                //VIP特权：尚未升级为VIP玩家
                                //截至时间:啥都没有
                                VipDeadLine_Title.gameObject.SetActive(false);
                                VipDeadLine.gameObject.SetActive(false);
                            }
                            else
                            {
                                // Temporary member: the deadline comes from VIPResidualDays, and
                                // the next-level and progress labels are forced to 1, 0 and 1
                                // whatever the current level.
                                if (responseMsg.playerVIPInfo.forever == 0)//临时会员
                                {
                                    VipDeadLine.text = GetDate(responseMsg.playerVIPInfo.VIPResidualDays);
                                    nextVipLevel.text = "1";
                                    exp_LeftLevel.text = "0";
                                    exp_RightLevel.text = "1";
                                }
                                else if (responseMsg.playerVIPInfo.vipLevel == countNum)//永久会员附满级
                                {
                                    // Permanent member at the top level, taken to be the level
                                    // equal to the entry count. The next panel is hidden, progress
                                    // shows MAX with a full slider, and the labels run from the
                                    // level below to the current one.
                                    next_View.SetActive(false);
                                    exp_Value.text = "MAX";
                                    exp_slider.sliderValue = 1;
                                    exp_LeftLevel.text = (responseMsg.playerVIPInfo.vipLevel - 1).ToString();
                                    exp_RightLevel.text = (responseMsg.playerVIPInfo.vipLevel).ToString();
                                }
                            }
                            // One prefab item per entry is instantiated under the grid. Each gets
                            // this screen so that its claim button can call back into OnTakeGift.
                            for (int i = 0; i < countNum; i++)
                            {
                                GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/VIP/VIPInfoItem", DragGrid.transform, Vector3.zero);
                                VIPInfoItem item = go.GetComponent<VIPInfoItem>();
                                item.initVIPInfoItem(responseMsg.vipInfoList[i], this);
                            }
                            int scrollIndex = 0;
                            if (responseMsg.playerVIPInfo.vipLevel == 0)
                            {
                                scrollIndex = 0;
                            }
                            else if (responseMsg.playerVIPInfo.vipLevel == countNum)
                            {
                                scrollIndex = countNum - 1;
                            }
                            else
                            {
                                // Between the two ends, the view scrolls to the current level's
                                // entry (index level minus 1) if its gift is unclaimed, and to the
                                // next entry otherwise. Level 3 with entry 2 unclaimed gives index
                                // 2.
                                scrollIndex = responseMsg.vipInfoList[responseMsg.playerVIPInfo.vipLevel - 1].isReceive == 0 ? responseMsg.playerVIPInfo.vipLevel - 1 : responseMsg.playerVIPInfo.vipLevel;
                            }
                            // Reposition lays out the new items before the panel moves by whole
                            // cells; index 2 moves it left by twice cellWidth.
                            DragGrid.Reposition();
                            DragPanel.MoveRelative(new Vector3(-scrollIndex * DragGrid.cellWidth, 0, 0));
                        }
                        else
                        {
                            SoundPlayer.getInstance().playSoundEffectById(19);
							Toast.showToast(responseMsg.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                        Waiting.HideWaiting();
                    }
                    break;

                case 221135:
                    {
                        ReceiveVipPrizeResp responseMsg = (ReceiveVipPrizeResp)msg.message;
                        if (responseMsg.errorCode == 0)
                        {
                            Toast.showToast("领取成功",ToastConfig.ToastShowLength.shortLen);
                            // Greys out the item remembered in OnTakeGift, then applies the
                            // returned balances to the user data.
                            vipItem_temp.disableTakeBtn();
                            UserData.GetInstance().ChangeUserBalance(responseMsg.balanceInfoList);
                        }
                        else
                        {
                            SoundPlayer.getInstance().playSoundEffectById(19);
							Toast.showToast(responseMsg.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                        Waiting.HideWaiting();
                    }
                    break;
            }
        }
        else
        {
            Waiting.HideWaiting();
        }
    }
    #endregion

    /// <summary>
    /// Treats the value as milliseconds after the start of 1970, at 10000 ticks per millisecond, so
    /// 86400000 gives the second day at 00:00. The result has no kind, which ToLocalTime converts
    /// as UTC. It is then formatted with localized year, month and day suffixes and two-digit
    /// fields.
    /// </summary>
    string GetDate(long time)
    {
        System.DateTime dtStart = new System.DateTime(1970, 1, 1); 
        long lTime = dtStart.Ticks;
        System.DateTime currTime = new System.DateTime(lTime + time * 10000);

        currTime = currTime.ToLocalTime();//时区调整
        string timeStr = currTime.Year.ToString() + StringInfo.getString(StringInfo.STR_VIP_DATE_YEAR) +
                                          GetXXFormat(currTime.Month) + StringInfo.getString(StringInfo.STR_VIP_DATE_MONTH) +
                                          GetXXFormat(currTime.Day) + StringInfo.getString(StringInfo.STR_VIP_DATE_DAY) +
                                          GetXXFormat(currTime.Hour) + ":" + GetXXFormat(currTime.Minute);
        return timeStr;
    }

    /// <summary>
    /// Pads to two digits: 5 gives "05" and 12 stays "12".
    /// </summary>
    string GetXXFormat(long data)
    {
        if (data >= 10)
        {
            return string.Empty + data;
        }
        else
        {
            return "0" + data;
        }
    }
}
