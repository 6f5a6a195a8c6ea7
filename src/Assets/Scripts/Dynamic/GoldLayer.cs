/*
 * Drives a screen of up to five gold ore slots. On start it asks the server for the player's ores
 * and fills each UIGoldItem with the returned info. A click on a slot goes through DealOnGoldMine,
 * which stores the slot index in m_idx and, depending on the slot's oreStatus, sends an open or
 * exploit request, shows the speed/upgrade panel, or shows a toast. The speed and upgrade buttons
 * first build a confirmation dialog whose confirm button names Speed or Upgrade on this
 * GameObject, and those methods check the diamond balance and send the request. Every request
 * shares onNetworkResponse, which updates the item at m_idx, so m_idx must still name the
 * requesting slot when the reply arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TaltaNex.Network;

/// <summary>
/// Registered with BackDealManager in Start, so the back key reaches DealBackKey while this layer
/// exists.
/// </summary>
public class UIGoldLayer : BackDeal
{
    /// <summary>
    /// Indexed by slot; the list reply fills only the first Mathf.Min(5, count) entries, so an
    /// m_info can stay null and such slots are ignored on click.
    /// </summary>
    public UIGoldItem[] m_goldItems;
    public GoldUpgradOrSpeedCD m_goldUpgradOrSpeedCD;
	public List<Camera> m_cameraList;
    //当前点击了第几个 0-4
    private int m_idx;
	public WallAndCloseAndTitle	m_wallAndCloseAndTitle;
	/// <summary>
	/// Cleared while the one-second exploit animation runs so no other slot can be clicked;
	/// StartExploit sets it again.
	/// </summary>
	bool m_isCanClick = true;
    /// <summary>
    /// Entry 0 is wired to the speed flow and entry 1 to the upgrade flow in Start.
    /// </summary>
    public ButtonMessage[] m_buttonMessage;
    //初始化
    void Start()
    {
		m_wallAndCloseAndTitle.SetTitle("金  矿");

        // Paired with Del and the handler removals in OnDestroy, so no callback reaches a
        // destroyed layer.
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addLayer(gameObject);
		// Hidden until a slot in status 3 is clicked.
		m_goldUpgradOrSpeedCD.gameObject.SetActive(false);
        GetGoldList();
        m_buttonMessage[0].m_sendFunc += OnSpeed;
        m_buttonMessage[1].m_sendFunc += OnUpgrade;

		GuideManager.getInstance().AddStep(m_cameraList);
    }

    void OnDestroy()
    {
        BackDealManager.getInstance().Del(this);
        m_buttonMessage[0].m_sendFunc -= OnSpeed;
        m_buttonMessage[1].m_sendFunc -= OnUpgrade;
    }

    //关闭升级或加速界面
    void CloseUpgrade(GameObject item)
    {
		m_goldUpgradOrSpeedCD.gameObject.SetActive(false);
    }

    //监听返回键
    override public void DealBackKey()
    {
        OnExitClicked(null);
    }

    //退出建筑菜单
    void OnExitClicked(GameObject item)
    {
        // The back key first closes the open panel; only a press with the panel closed leaves for
        // the main menu scene.
        if (m_goldUpgradOrSpeedCD.gameObject.activeSelf)
        {
            CloseUpgrade(null);
        }
        else
        {
            LayerManager.removeLayer(this.gameObject);
            //需要场景切换
            CommonFunc.LoadNewLevel("MainmenuScene");
        }
    }

    /// <summary>
    /// Result code 3 means no config row exists for the next ore level, which UpgradeTipInfo shows
    /// as max level. Code 2 means the ore has reached the cap the player's level allows, and level
    /// is the player level required. Code 1 carries the cost and the new income.
    /// </summary>
    private GoldUpdateInfo GetUpgradeTipInfo()
    {
        GoldUpdateInfo updateInfo = new GoldUpdateInfo();
        cap_gold_ore_level goldOreLevel = PersistenceGameData.GetInstance().getGoldOreLevel(m_goldItems[m_idx].m_info.oreLevel + 1);
		
		if (goldOreLevel == null)
		{
			updateInfo.resultCode = 3;
			return updateInfo;
		}

		int curLevel = UserData.GetInstance().GetPlayerInfo().level;
		int curLevelStep = 0;

		// A zero step limit gives a fixed cap of 10 and avoids dividing by zero.
		if (m_goldItems[m_idx].m_info.upgradeOrePlayerLevelStepLimit == 0)
		{
			curLevelStep = 10;
		}
		else
		{
			// The cap is the ceiling of player level over the step limit. For example, a limit of
			// 10 and player level 25 give 2 with a remainder of 5, so the cap is 3.
			curLevelStep = curLevel / m_goldItems[m_idx].m_info.upgradeOrePlayerLevelStepLimit;

			if (curLevel % m_goldItems[m_idx].m_info.upgradeOrePlayerLevelStepLimit != 0)
			{
				curLevelStep++;
			}
		}

		if (m_goldItems[m_idx].m_info.oreLevel >= curLevelStep)
		{
			updateInfo.resultCode = 2;
			// The first player level that raises the cap. With a limit of 10 and a cap of 3 this
			// gives 31, and 31 / 10 rounds up to 4.
			updateInfo.level = m_goldItems[m_idx].m_info.upgradeOrePlayerLevelStepLimit * curLevelStep + 1;
			return updateInfo;
		}

        updateInfo.resultCode = 1;
        updateInfo.needMoney = goldOreLevel.need_money;
        updateInfo.addMoney = goldOreLevel.add_money;
        return updateInfo;
    }

    void UpgradeTipInfo()
    {
        GoldUpdateInfo updateInfo = GetUpgradeTipInfo();
        string str = string.Empty;
		if (updateInfo.resultCode == 1)
        {
            // The current-level row supplies the "from income X to income Y" part; if it is
            // missing, the text starts directly with the cost part.
            cap_gold_ore_level cuurentGoldInfo = PersistenceGameData.GetInstance().getGoldOreLevel(m_goldItems[m_idx].m_info.oreLevel);
            if (cuurentGoldInfo != null)
            {
                str = StringInfo.getString(StringInfo.STR_GOLD_UPDATE_TIP_1) + cuurentGoldInfo.add_money + StringInfo.getString(StringInfo.STR_GOLD_UPDATE_TIP_2) + updateInfo.addMoney + StringInfo.getString(StringInfo.STR_GOLD_UPDATE_TIP_3);
            }
            str = str + StringInfo.getString(StringInfo.STR_GOLD_UPDATE_TIP_4) + StringInfo.getString(StringInfo.STR_GOLD_UPDATE_TIP_5) + updateInfo.needMoney + StringInfo.getString(StringInfo.STR_GOLD_UPDATE_TIP_6);

            DialogBtnDefine dialogBtn = new DialogBtnDefine();
            dialogBtn.BtnText = StringInfo.getString(StringInfo.STR_UPGRADE);
            dialogBtn.ClickBtnListener = this.gameObject;
            // The dialog gets the listener, this method name and updateInfo as obj. Upgrade takes
            // a GoldUpdateInfo that matches obj, so renaming the method or changing its parameter
            // type breaks the confirm button.
            dialogBtn.ClickFuncName = "Upgrade";
            dialogBtn.obj = updateInfo;
			dialogBtn.closeDialog = true;

            DialogBtnDefine dialogBtn2 = new DialogBtnDefine();
            dialogBtn2.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
			dialogBtn2.closeDialog = true;
            DialogManager.showTwoBtnTextCommonDialog(str, dialogBtn, dialogBtn2);
        }
		else if (updateInfo.resultCode == 2)
		{
			DialogBtnDefine dialogBtn = new DialogBtnDefine();
			dialogBtn.BtnText = StringInfo.getString(StringInfo.STR_BACK);
			dialogBtn.closeDialog = true;
			DialogManager.showOneBtnTextDialog(StringInfo.getString(StringInfo.STR_GOLD_UPDATE_NEED_PLAYER_LEVEL_1) + updateInfo.level +
			                                   StringInfo.getString(StringInfo.STR_GOLD_UPDATE_NEED_PLAYER_LEVEL_2), dialogBtn);
		}
        else
        {
            DialogBtnDefine dialogBtn2 = new DialogBtnDefine();
            dialogBtn2.BtnText = StringInfo.getString(StringInfo.STR_BACK);
			dialogBtn2.closeDialog = true;
            DialogManager.showOneBtnTextDialog(StringInfo.getString(StringInfo.STR_GOLD_MAX_LEVEL), dialogBtn2);
        }
    }

    void Upgrade(GoldUpdateInfo updateInfo)
    {
		// On a shortfall it shows the recharge dialog and sends nothing.
		if (!CommonFunc.CheckDiamondBalance(updateInfo.needMoney))
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}

        SoundPlayer.getInstance().playSoundEffectById(13);
        // The reply arrives as code 221044 and is cast to UpgradeGoldAltarResp in
        // onNetworkResponse.
        UpgradeGoldAltarReq req = new UpgradeGoldAltarReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.oreId = m_goldItems[m_idx].m_info.oreId;
        req.type = 1;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    void OnUpgrade()
    {
        UpgradeTipInfo();
	}

    /// <summary>
    /// total_diamond_cost is the value SpeedTipInfo puts in the confirm button's obj.
    /// </summary>
    void Speed(int total_diamond_cost)
    {
		if (!CommonFunc.CheckDiamondBalance(total_diamond_cost))
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}

        FinishCdReq req = new FinishCdReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.refId = m_goldItems[m_idx].m_info.oreId;
        req.type = 1;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
		Waiting.ShowWaiting();
    }

    void Recharge()
    {
		CommonFunc.Recharge(this.transform);
    }

	void SpeedTipInfo()
	{
		const_buy_event buyEvent = PersistenceGameData.GetInstance().getBuyEventById(3);
		// Scaling by 1000 puts server time in the same unit as m_beginServerTime and
		// oreCdLeftTime.
		long currentServerTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;
		// The remaining cooldown is the cooldown recorded at m_beginServerTime minus the time
		// elapsed since then.
		long timeLeft = m_goldItems[m_idx].m_info.oreCdLeftTime - (currentServerTime - m_goldItems[m_idx].m_beginServerTime);
		// extend_1 is the number of minutes each purchase unit covers, and the count is rounded
		// up. For example, extend_1 = 10 gives 600000 per unit, and a timeLeft of 1500000 gives 2
		// with a remainder, so 3 units.
		int diamondTypeCount = (int)((timeLeft) / (buyEvent.extend_1 * 60 * 1000));

		if(timeLeft % (buyEvent.extend_1 * 60 * 1000) != 0)
		{
			diamondTypeCount++;
		}

		string tip = string.Empty;

		// Three texts: diamonds only when money_cost is 0, both costs when both are non-zero,
		// money only when diamond_cost is 0.
		if (buyEvent.money_cost == 0)
		{
			tip = StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_NO_COIN_1) + (buyEvent.diamond_cost * diamondTypeCount) + StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_NO_COIN_2);
		}
		else if (buyEvent.diamond_cost != 0)
		{
			tip = StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_1) + buyEvent.diamond_cost * diamondTypeCount + StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_2) +
				buyEvent.money_cost * diamondTypeCount + StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_3);
		}
		else
		{
			tip = StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_NO_DIAMOND_1) + (buyEvent.money_cost * diamondTypeCount) + StringInfo.getString(StringInfo.STR_GOLD_SPEED_INFO_NO_DIAMOND_2);
		}

		DialogBtnDefine dialogBtn = new DialogBtnDefine();
		dialogBtn.BtnText = StringInfo.getString(StringInfo.STR_SPEED);
		dialogBtn.ClickBtnListener = this.gameObject;
		dialogBtn.ClickFuncName = "Speed";
		// Only the diamond total is passed, so Speed checks the balance only against diamonds.
		dialogBtn.obj = buyEvent.diamond_cost * diamondTypeCount;
		dialogBtn.closeDialog = true;

		DialogBtnDefine dialogBtn2 = new DialogBtnDefine();
		dialogBtn2.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
		dialogBtn2.closeDialog = true;

		DialogManager.showTwoBtnTextCommonDialog(tip, dialogBtn, dialogBtn2);
	}

    void OnSpeed()
    {
		SpeedTipInfo();
    }

	void SendExploitGoldOreReq(int idx)
	{
		ExploitGoldOreReq req = new ExploitGoldOreReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.oreId = m_goldItems[idx].m_info.oreId;
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
		Waiting.ShowWaiting();
	}

	void SendOpenGoldOreReq(int idx)
	{
		OpenGoldOreReq req = new OpenGoldOreReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.oreId = m_goldItems[idx].m_info.oreId;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
		Waiting.ShowWaiting();
	}

	/// <summary>
	/// nIdx keeps the clicked slot for the animation calls. The exploit reply itself is applied to
	/// m_idx.
	/// </summary>
	IEnumerator StartExploit(int idx)
	{
		Debug.Log("StartExploit");
		int nIdx = idx;
		m_goldItems[nIdx].BeginExploit();
		yield return new WaitForSeconds(1f);
		m_goldItems[nIdx].EndExploit();
		m_isCanClick = true;
		SendExploitGoldOreReq(nIdx);
	}

	/// <summary>
	/// oreStatus 0 does nothing, and any value outside 0 to 4 matches no branch.
	/// </summary>
	void DealOnGoldMine(int idx)
	{
		if (!m_isCanClick)
			return;

		// m_idx is set before the null check, so even an empty slot becomes the current one.
		m_idx = idx;
		if (m_goldItems[idx].m_info == null)
		{
            return;
		}

		if (m_goldItems[idx].m_info.oreStatus == 0)
		{
		}
		else if (m_goldItems[idx].m_info.oreStatus == 1)
		{
			//开采页面
			SendOpenGoldOreReq(idx);
		}
		else if (m_goldItems[idx].m_info.oreStatus == 2)
		{
			//开采动态效果，金矿开采了，发协议
			SoundPlayer.getInstance().playSoundEffectById(12);
			m_isCanClick = false;
			StartCoroutine(StartExploit(idx));
		}
		else if (m_goldItems[idx].m_info.oreStatus == 3)
		{
			//加速、升级页面
			m_goldUpgradOrSpeedCD.gameObject.SetActive(true);
			long currentServerTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;

			// Once the elapsed time covers the cooldown, the panel's speed option is disabled.
			if((currentServerTime - m_goldItems[idx].m_beginServerTime) >= m_goldItems[idx].m_info.oreCdLeftTime)
			{
				m_goldUpgradOrSpeedCD.DisableSpeed();
			}
		}
		else if (m_goldItems[idx].m_info.oreStatus == 4)
		{
			//在去升级的过程中
			Toast.showToast("金矿正在升级", ToastConfig.ToastShowLength.shortLen);
		}
	}

	void OnGoldMine1(GameObject item)
	{
		// Only the first slot advances the guide.
		GuideManager.getInstance().AddStep();
		DealOnGoldMine(0);
	}
	void OnGoldMine2(GameObject item)
	{
		DealOnGoldMine(1);
	}
	void OnGoldMine3(GameObject item)
	{
		DealOnGoldMine(2);
	}
	void OnGoldMine4(GameObject item)
	{
		DealOnGoldMine(3);
	}
	void OnGoldMine5(GameObject item)
	{
		DealOnGoldMine(4);
	}
    void GetGoldList()
    {
        GetPlayerGoldOreReq req = new GetPlayerGoldOreReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

	int GoldAddMoney(int addMoney)
	{
		// Returns the amount unchanged.
		return addMoney;
	}

    /**
    * 与网络连通以后的回调函数
    */
    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        // On success the waiting indicator is hidden before dispatching on the reply code. Each
        // case casts msg.message to the response type of its request.
        if (errorType == JR_NetContants.MessageError.NoERROR)
        {
            Waiting.HideWaiting();
            switch (msg.head.code)
            {
                case 221041:
                    {
                        GetPlayerGoldOreResp resp = (GetPlayerGoldOreResp)msg.message;
                        if (resp.errorCode == 0)
                        {
                            // Extra entries beyond five are ignored. If fewer arrive, the
                            // remaining items keep whatever info they had.
                            for(int i = 0; i < Mathf.Min(5,resp.golds.Count); i++ )
                            {
                                GoldOreInfo item = resp.golds[i];
								m_goldItems[i].m_info = item;
                                m_goldItems[i].ShowUI(false);
                            }
                        }
                        else
                        {
							GuideManager.getInstance().EndGuid();
                            Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
                        }
                    }
                    break;
				case 221042:
					{
						ExploitGoldOreResp resp = (ExploitGoldOreResp)msg.message;

						if (resp.errorCode == 0)
						{
							// After an exploit the slot enters status 3 with its begin time set to
							// now, so the cooldown checks in DealOnGoldMine and SpeedTipInfo count
							// from this moment.
							m_goldItems[m_idx].m_info.oreStatus = 3;
							m_goldItems[m_idx].m_beginServerTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;
							m_goldItems[m_idx].ShowUI(true);
							cap_gold_ore_level goldInfo = PersistenceGameData.GetInstance().getGoldOreLevel(m_goldItems[m_idx].m_info.oreLevel);

							if (goldInfo != null)
							{
								Toast.showToast(StringInfo.getString(StringInfo.STR_GOLD_ADD) + GoldAddMoney(goldInfo.add_money), ToastConfig.ToastShowLength.minddleLen);
							}

							UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
						}
						else
						{
							Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
							GuideManager.getInstance().EndGuid();
						}
					}
					break;
				case 221044:
					{
						UpgradeGoldAltarResp resp = (UpgradeGoldAltarResp)msg.message;

						if (resp.errorCode == 0)
						{
							UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
							// A started upgrade moves the slot to status 4, where clicks only show
							// a toast, and closes the panel.
							m_goldItems[m_idx].m_info.oreStatus = 4;
							m_goldItems[m_idx].m_beginServerTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;
							m_goldItems[m_idx].ShowUI(true);
							m_goldUpgradOrSpeedCD.gameObject.SetActive(false);

							SoundPlayer.getInstance().playSoundEffectById(14);
						}
						else
						{
							Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
						}
					}
					break;
				case 221043:
					{
						FinishCdResp resp = (FinishCdResp)msg.message;

						if (resp.errorCode == 0)
						{
							UserData.GetInstance().ChangeUserBalance(resp.balancess);
							// A finished cooldown returns the slot to status 2 with no time left,
							// so it can be exploited again.
							m_goldItems[m_idx].m_info.oreStatus = 2;
							m_goldItems[m_idx].m_info.oreCdLeftTime = 0;
							m_goldItems[m_idx].ShowUI(true);
							m_goldUpgradOrSpeedCD.gameObject.SetActive(false);
						}
						else
						{
							Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
						}
					}
					break;
				case 221050:
					{
						OpenGoldOreResp resp = (OpenGoldOreResp)msg.message;

						if (resp.errorCode == 0)
						{
							// An opened ore goes to status 2, ready to be exploited on the next
							// click.
							m_goldItems[m_idx].m_info.oreStatus = 2;
							m_goldItems[m_idx].ShowUI(true);
							SoundPlayer.getInstance().playSoundEffectById(14);
						}
						else
						{
							Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
						}
					}
					break;
            }
        }
        else
        {
			// On a failed request, only the list and exploit failure codes are handled, and both
			// end the guide; other codes are ignored.
			switch (msg.head.code)
			{
			case 121041:
				{
					GuideManager.getInstance().EndGuid();
				}
				break;
			case 121042:
				{
					GuideManager.getInstance().EndGuid();
				}
				break;
			}
        }
    }
}
