/*
 * Runs the charge-return reward panel: each time it is enabled it resets the labels and button to
 * a closed state, then asks the server for the player's status and fills the panel from the reply.
 * The reply sets both the button's look and m_recharged, which OnClick reads to decide between
 * opening recharge and sending the claim request. A successful claim clears the ActivityData flag,
 * applies the returned balances and locks the button in its claimed state. Both requests show the
 * waiting indicator, and each response hides it first on every path.
 */
using UnityEngine;
using TaltaNex.Network;

public class ChargeReturnAwardLayer : MonoBehaviour {

    public GameObject m_tipContent = null;
    //UI 显示的文字
    public UILabel[] m_defaultTip = null;
    public UILabel m_realMoneyTip = null;
    public UILabel m_totalDayTip = null;
    public UILabel m_diamondPerDayTip = null;
    public UILabel m_totalDiamondTip = null;
    public UILabel multiplyingPowerTip =null;
    public UITexture m_diamondIcon = null;
    public UILabel m_diamondAward = null;
    public UILabel m_status = null;
    public UILabel m_buttonText = null;
    public UISprite m_buttonBg = null;
    public UILabel m_title = null;
    //判断是否有玩家是否需要充值
    bool m_recharged = false;

    void OnEnable() {
        // Defaults go in before the request, so while waiting, or after a failed reply, the panel
        // shows a hidden detail block and a disabled button.
        setdefaultContent();
        int iconId = 6101;
        ResourceLoader.GetInstance().GetIconById(iconId, m_diamondIcon);
        setDefaultTipContent();
        m_title.text = ActivityData.getInstance().GetTitleById(ActivityData.CHARGERETURNAWARD);
        request_GetPlayerChargeReturnReq();
    }

    void setdefaultContent() {
        m_diamondAward.text = string.Empty;
        m_tipContent.SetActive(false);
	    // (0,0,0) picks the recharge label with a disabled button, matching the not-open status
	    // text set next.
	    setButtonStatus(0,0,0);
        m_status.text = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_NOT_OPEN_TIP);                
    }

    void setDefaultTipContent() {
        //默认的文字提示
        string[] defaultTip = new string[6];
        defaultTip[0] = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_1);
        defaultTip[1] = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_2);
        defaultTip[2] = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_3);
        defaultTip[3] = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_4);
        defaultTip[4] = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_5);
        defaultTip[5] = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_DEFAULT_TIP_6);
        // Labels are filled in order from the six strings, the first label getting the first tip.
        for (int i = 0; i < m_defaultTip.Length; ++i) {
            m_defaultTip[i].text = defaultTip[i];
        }
    }

    /// <summary>
    /// Until a status reply reports the player active this opens recharging; after that, the click
    /// claims the day's reward.
    /// </summary>
    void OnClick() {
        if (!m_recharged) {
            CommonFunc.Recharge(null);
        } else {
            request_PrizeChargeReturnAwardReq();
        }
    }


    /// <summary>
    /// Flags are 1 or 0. activeStatus 1 with awardStatus 1 gives a disabled button with the taken
    /// label; activeStatus 1 with awardStatus 0 an enabled button with the not-taken label;
    /// otherwise the recharge label, enabled only when isOpen is 1. For example (1,0,0) gives an
    /// enabled recharge button, and isOpen is ignored whenever activeStatus is 1.
    /// </summary>
    void setButtonStatus(byte isOpen, byte actviteStatus, byte awardStatus) {

        Color enableColor = new Color(1f, 1f, 1f, 1f);
        Color disableColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        //actviteStatus == 1 玩家当日需要领取浇水奖励 == 0玩家当日不必领取浇水奖励
	    if (actviteStatus == 1) {
            //awardStatus == 1 玩家已经充值并领取 == 0 未领取
            if (awardStatus == 1) {//只有当玩家领取了奖励后才可以设置为disable
                // Disabling the collider on the label's parent stops the button taking clicks; the
                // grey tint only shows that.
                m_buttonText.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
                m_buttonBg.color = disableColor;
                m_buttonText.text = StringInfo.getString(StringInfo.STR_ACTIVITY_TAKE);
            } else {
                m_buttonText.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
                m_buttonBg.color = enableColor;
                m_buttonText.text = StringInfo.getString(StringInfo.STR_ACTIVITY_NOT_TAKE);
            }
        } else {
            m_buttonText.text = StringInfo.getString(StringInfo.STR_COMMON_CHARGE);//显示充值
            if (isOpen == 1) {//反之，检查当前的活动是否开启，如果开启就设置成可点击的
                m_buttonText.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
                m_buttonBg.color = enableColor;
            } else {//如果活动没有开启就设置成：disable
                m_buttonText.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
                m_buttonBg.color = disableColor;
            }
        }
    }

    #region 协议相关
    void request_GetPlayerChargeReturnReq() {
        GetPlayerChargeReturnReq req = new GetPlayerChargeReturnReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        // The waiting indicator is shown after sending and hidden at the top of the response
        // handler.
        NetWorkManager.getInstance().sendRequest(20, req, response_GetPlayerChargeReturnResp);
        Waiting.ShowWaiting();
    }

    void response_GetPlayerChargeReturnResp(JR_NetContants.MessageError errorType, JR_Message recvData) {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.NONE) {
            // A transport error logs and shows a generic toast, a nonzero errorCode shows the
            // server's message; in both cases the panel keeps its default state.
            GetPlayerChargeReturnResp resp = (GetPlayerChargeReturnResp)recvData.message;
            if (resp.errorCode != 0) {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            } else {
                //填充chargeReturnAwardInfo
                m_tipContent.SetActive(true);
                //解析数据
                m_diamondAward.text = "钻石x" + resp.perDayDiamondsNum.ToString();
                // Reply numbers go into the labels as plain decimal text with no formatting.
                m_realMoneyTip.text = resp.chargeNum.ToString();
                m_totalDayTip.text = resp.daysNum.ToString();
                m_diamondPerDayTip.text = resp.perDayDiamondsNum.ToString();
                m_totalDiamondTip.text = resp.totalDiamondsNum.ToString();
                multiplyingPowerTip.text = resp.multiplyingPower.ToString();
               

		        // Button state and m_recharged come from the same reply; the status line checks
		        // activeStatus first, then isOpen, in the same order as setButtonStatus.
		        setButtonStatus(resp.isOpen, resp.activeStatus, resp.awardStatus);
                //判断是否显示提示
                if (resp.activeStatus == 1) {
                    m_recharged = true;
                    // For currentDay 3 the text is the first tip string, then 3, then the second
                    // tip string.
                    m_status.text = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_CHARGE_TIP_1) + resp.currentDay.ToString()+StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_CHARGE_TIP_2);                    
                } else if (resp.isOpen == 1) {
                    m_recharged = false;
                    m_status.text = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_NOT_CHARGE_TIP);
                } else {
                    m_recharged = false;
                    m_status.text = StringInfo.getString(StringInfo.STR_CHARGE_RETURN_AWARD_NOT_OPEN_TIP);
                }

            }
        } else {
            Debug.LogError("GetPlayerChargeReturnResp Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
    
    void request_PrizeChargeReturnAwardReq() {
        PrizeChargeReturnAwardReq req = new PrizeChargeReturnAwardReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        // The waiting indicator stays up until response_PrizeChargeReturnAwardResp runs.
        NetWorkManager.getInstance().sendRequest(20, req, response_PrizeChargeReturnAwardResp);
        Waiting.ShowWaiting();
    }
    void response_PrizeChargeReturnAwardResp(JR_NetContants.MessageError errorType, JR_Message recvData) {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.NONE) {
            PrizeChargeReturnAwardResp resp = (PrizeChargeReturnAwardResp)recvData.message;
            if (resp.errorCode != 0) {
                Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
            } else {

                // On success the flag is cleared and balances are updated before the button is
                // locked with (1,1,1), the disabled taken state.
                ActivityData.getInstance().setChargeReturnAwardFlag(false);
                //返回领取奖励的余额信息
                UserData.GetInstance().ChangeUserBalance(resp.balanceInfoList);

                setButtonStatus(1, 1, 1);
                
            }
        } else {
            Debug.LogError("PrizeChargeReturnAwardResp Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }  
    #endregion  

}
