/*
 * Drives the pet shop screen, which has three tabs: lucky egg, activity egg and plant exchange.
 * Start registers the screen with the back-key and layer managers, subscribes RefreshPlayerBalance
 * to user data changes, asks the server for the activity egg state and shows the current tab. A
 * successful reply can fill activityEggInfo and start a once-a-minute countdown coroutine. When
 * that countdown runs out, the info is cleared and the activity tab falls back to its no-activity
 * view. ShowContent switches the models, lottery buttons, balance labels and sub-panels to match
 * the chosen tab. Exiting by button or back key loads the main menu scene.
 */
using System.Collections;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;
using TaltaNex;
using TaltaNex.Network;

public class PetShopUI : BackDeal
{
    public UILabel m_playerExchangeCard;                                    // 玩家道具卡余额
    public UISprite m_playerExchangeCardIcon;                               // 玩家道具卡图标   
    public UILabel m_playerMoney;                                           // 玩家金币余额
    public UISprite m_playerMoneyIcon;                                      // 玩家金币图标
    public UILabel m_playerDiamond;                                         // 玩家金刚石余额
    public UISprite m_playerDiamondIcon;                                    // 玩家金刚石图标
    public GameObject m_newRequest;                                         // 选项卡新选项标识

    public GameObject m_commonPlantInfo;

    public ManagePlantModel m_model;                                        // 显示植物
    public WallAndCloseAndTitle m_wallAndCloseAndTitle;                     // 标头
    public UIPetShopDetailInfo m_uiPetExchangeDetailInfo;                   // 植物详细信息
    public GameObject m_petExchangeStarList;                                // 植物品阶展示列表

    public UIPetExchangeLayer uiPlantExchange;                              // 植物兑换
    public UIActivityEggLayer uiActivityEgg;                                // 活动蛋界面
    public LuckyEggManager uiLuckyEgg;                                      // 幸运蛋界面

    /// <summary>
    /// Index of the tab on screen, compared with PetShopTabIndex values; Start sets it to 0 and
    /// OnTabSelect replaces it.
    /// </summary>
    private int m_tabIndex;                                                 // 选项卡最终选择
    /// <summary>
    /// Stays null until the server reports a newly unlocked activity, and goes back to null when
    /// the countdown reaches zero; ShowContent picks the activity or no-activity view from it.
    /// </summary>
    public ActivityEggInfo activityEggInfo;                                 // 当前活动的蛋信息

    public GameObject m_eggModel;                                           // 活动蛋模型展示
    public GameObject m_activityEggLotteryButton;
    public GameObject m_luckyEggModel;                                      // 幸运蛋模型展示
    public GameObject m_luckyEggLotteryButton;

    public UILabel m_level;                                                 // 奖池等级
    /// <summary>
    /// Remaining activity time; ActivityTime takes 1000 * 60 off it for every 60 seconds waited, so
    /// it counts in milliseconds.
    /// </summary>
    public long activityLeftTime;
    /// <summary>
    /// Handed to GuideManager.AddStep once the activity egg reply succeeds.
    /// </summary>
    public List<Camera> m_cameraList;

    private void Start()
    {
        m_model.cameraDepth = 1.0f;
        // This registration lets the back key reach DealBackKey; OnDestroy undoes both
        // registrations.
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addLayer(this.gameObject);

        // The balance labels are rewritten on each user data change notification until
        // OnExitClicked removes the notification.
        UserData.GetInstance().AddNotify(new DataChangeNotify(RefreshPlayerBalance));
        m_tabIndex = 0;

        // The request is asynchronous, so ShowContent below runs while activityEggInfo is still
        // null; the activity tab shows its no-activity view until a reply has arrived and the tab
        // is shown again.
        GetActivityEggInfo();
        RefreshPlayerBalance();
        ShowContent(m_tabIndex);       
    }

    // 活动蛋信息的测试数据
    void GetActivityEggInfoTest()
    {
        EggBasicInfo eggInfo = new EggBasicInfo();
        eggInfo.eggId = 1;
        eggInfo.eggName = "TestName";
        eggInfo.eggDesc = "TestDesc";
        eggInfo.lotteryType = 2; 
        eggInfo.lotteryFee = 480;
        eggInfo.process = "14/20";
        this.activityEggInfo = new ActivityEggInfo();
        this.activityEggInfo.eggInfo = eggInfo;
        this.activityEggInfo.activityTime = "7月14日至7月20日";
        this.activityEggInfo.leftTime = 100000000;
        this.activityEggInfo.status = 1;
        this.activityEggInfo.starPlantId = 2104;
    }

    void OnDestroy()
    {
        BackDealManager.getInstance().Del(this);
        LayerManager.removeLayer(this.gameObject);
    }

    void OnExitClicked(GameObject exitGo)
    {
        UserData.GetInstance().RemoveNotify(new DataChangeNotify(RefreshPlayerBalance));       
        CommonFunc.LoadNewLevel("MainMenuScene");
    }

    public override void DealBackKey()
    {
        // The back key acts like the exit button; passing null works because OnExitClicked never
        // reads exitGo.
        this.OnExitClicked(null);
    }

    // 刷新玩家资产
    public void RefreshPlayerBalance()
    {
        // All three labels are written even when the current tab hides some of them, so switching
        // tabs shows current values without another refresh.
        this.m_playerExchangeCard.text = CommonFunc.getMoneyShowText(UserData.GetInstance().GetPlayerInfo().petCard);
        this.m_playerMoney.text = CommonFunc.getMoneyShowText(UserData.GetInstance().GetPlayerInfo().billingMoney);
        this.m_playerDiamond.text = CommonFunc.getMoneyShowText(UserData.GetInstance().GetPlayerInfo().diamond);

    }

    // 重新选择选项卡
    void OnTabSelect(int idx)
    {
        m_tabIndex = idx;
        ShowContent(m_tabIndex);       
    }

    #region  获取活动蛋信息
    // 从服务器获取活动蛋信息
    void GetActivityEggInfo()
    {
        // The request carries the player id and session token. The waiting indicator shown below
        // is hidden in onNetworkResponse on the transport-error and server-error paths.
        GetActivityEggReq message = new GetActivityEggReq();
        message.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        message.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, message, this.onNetworkResponse);
        Waiting.ShowWaiting();
    }

    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            // Only replies with head code 228001 are handled; a reply with any other code is
            // ignored.
            if (msg.head.code == 228001)
            {
                GetActivityEggResp message = (GetActivityEggResp)msg.message;
                // On a server-side failure the guide is ended, the waiting indicator is dropped
                // and the server's message is shown as a long toast; activityEggInfo keeps its old
                // value.
                if (message.errorCode != (int)ServerErrorCode.SUCCESS)
                {
                    GuideManager.getInstance().EndGuid();
                    Waiting.HideWaiting();
                    Toast.showToast(message.errorMessage, ToastConfig.ToastShowLength.longLen);
                }
                else
                {
                    GuideManager.getInstance().AddStep(this.m_cameraList);

                    // Only a newly unlocked activity stores the egg info, shows the new-item
                    // marker on the tab and starts the countdown. Any other status hides the
                    // marker and leaves activityEggInfo as it was.
                    if (message.status == (int)CommandArg.EggActivitStatus.ACTIVITY_NEW_UNLOCK)
                    {
                        this.m_newRequest.gameObject.SetActive(true);
                        this.activityEggInfo = new ActivityEggInfo();
                        this.activityEggInfo.eggInfo = message.eggInfo;
                        this.activityEggInfo.activityTime = message.activityTime;
                        this.activityEggInfo.status = message.status;
                        this.activityEggInfo.starPlantId = message.starPlantId;
                        this.activityLeftTime = message.leftTime;
                        StartCoroutine(ActivityTime());
                    }
                    else
                    {
                        this.m_newRequest.gameObject.SetActive(false);                      
                    }

                    // The lucky egg panel is set up on every successful reply, whatever the
                    // activity status.
                    this.uiLuckyEgg.initLuckyEgg();
                }
            }
        }
        else
        {
            // On a transport-level error only the waiting indicator is hidden.
            Waiting.HideWaiting();
        }
    }
    #endregion

    #region  选项卡
    /// <summary>
    /// The switch reads m_tabIndex, not idx; both callers assign m_tabIndex before calling, so the
    /// two match. Each case turns on its own tab's parts and turns off the others.
    /// </summary>
    void ShowContent(int idx)
    {
        switch (m_tabIndex)
        {
            // 幸运蛋
            case (int)PetShopTabIndex.LuckyEggLottey:
                ShowEggBalance();
                this.m_luckyEggModel.SetActive(true);
                this.m_luckyEggLotteryButton.SetActive(true);
                // If the button's UICamera is disabled, it is turned back on so the lottery button
                // takes input again.
                if (!this.m_luckyEggLotteryButton.GetComponent<UICamera>().enabled)
                {
                    this.m_luckyEggLotteryButton.GetComponent<UICamera>().enabled = true;
                }
                this.m_commonPlantInfo.SetActive(false);
                this.m_eggModel.SetActive(false);
                this.m_activityEggLotteryButton.SetActive(false);
                break;

            // 活动兑换界面                
            case (int)PetShopTabIndex.ActivityEggLottery:
                ShowEggBalance();
                this.m_level.text = "99";
                this.m_commonPlantInfo.SetActive(true);

                // activityEggInfo is null before the server reply and after the countdown expires;
                // both cases get the no-activity view.
                if (this.activityEggInfo != null)
                {
                    this.uiActivityEgg.InitForActivity();
                }
                else
                {
                    this.uiActivityEgg.InitForNotAcitvity();
                }

                this.m_eggModel.SetActive(true);
                this.m_activityEggLotteryButton.SetActive(true);
                if (!this.m_activityEggLotteryButton.GetComponent<UICamera>().enabled)
                {
                    this.m_activityEggLotteryButton.GetComponent<UICamera>().enabled = true;
                }
                this.m_luckyEggModel.SetActive(false);
                this.m_luckyEggLotteryButton.SetActive(false);
                break;

            // 植物兑换
            case (int)PetShopTabIndex.PetLottery:
                // The exchange tab shows the card balance in place of money and diamonds, then
                // asks the exchange layer for its products with argument 1.
                ShowShopBalance();
                this.uiPlantExchange.GetPlantProduct(1);
                this.m_level.text = "1";
                this.m_commonPlantInfo.SetActive(true);
                this.m_eggModel.SetActive(false);
                this.m_activityEggLotteryButton.SetActive(false);
                this.m_luckyEggModel.SetActive(false);
                this.m_luckyEggLotteryButton.SetActive(false);
                // Any of the plant detail fields or the star list that is hidden is re-activated,
                // so all of them are visible whenever this tab opens.
                if (!this.m_uiPetExchangeDetailInfo.m_attackTypeText.gameObject.activeSelf)
                {
                    this.m_uiPetExchangeDetailInfo.m_attackTypeText.gameObject.SetActive(true);
                }
                if (!this.m_uiPetExchangeDetailInfo.m_familyText.gameObject.activeSelf)
                {
                    this.m_uiPetExchangeDetailInfo.m_familyText.gameObject.SetActive(true);
                }
                if (!this.m_uiPetExchangeDetailInfo.m_attackType.gameObject.activeSelf)
                {
                    this.m_uiPetExchangeDetailInfo.m_attackType.gameObject.SetActive(true);
                }
                if (!this.m_uiPetExchangeDetailInfo.m_family.gameObject.activeSelf)
                {
                    this.m_uiPetExchangeDetailInfo.m_family.gameObject.SetActive(true);
                }
                if (!this.m_uiPetExchangeDetailInfo.m_plantDesc.gameObject.activeSelf)
                {
                    this.m_uiPetExchangeDetailInfo.m_plantDesc.gameObject.SetActive(true);
                }

                if (!this.m_petExchangeStarList.gameObject.activeSelf)
                {
                    this.m_petExchangeStarList.gameObject.SetActive(true);
                }
                break;
        }
    }
    #endregion

    #region  余额
    /// <summary>
    /// The egg tabs show money and diamonds and hide the exchange card balance; ShowShopBalance is
    /// the exact inverse.
    /// </summary>
    private void ShowEggBalance()
    {
        this.m_playerMoney.gameObject.SetActive(true);
        this.m_playerMoneyIcon.gameObject.SetActive(true);
        this.m_playerDiamond.gameObject.SetActive(true);
        this.m_playerDiamondIcon.gameObject.SetActive(true);
        this.m_playerExchangeCard.gameObject.SetActive(false);
        this.m_playerExchangeCardIcon.gameObject.SetActive(false);
    }

    private void ShowShopBalance()
    {
        this.m_playerMoney.gameObject.SetActive(false);
        this.m_playerMoneyIcon.gameObject.SetActive(false);
        this.m_playerDiamond.gameObject.SetActive(false);
        this.m_playerDiamondIcon.gameObject.SetActive(false);
        this.m_playerExchangeCard.gameObject.SetActive(true);
        this.m_playerExchangeCardIcon.gameObject.SetActive(true);
    }
    #endregion

    #region 活动倒计时
    /// <summary>
    /// One countdown step waits 60 seconds and takes 60000 off activityLeftTime, then either
    /// updates the label and schedules the next step or expires the activity. Example: starting
    /// from 150000, the label shows 90000 and then 30000, and the third step reaches -30000 and
    /// expires.
    /// </summary>
    private IEnumerator ActivityTime()
    {
        yield return new WaitForSeconds(60.0f);

        //活动倒计时减少时间
        this.activityLeftTime -= 1000 * 60;
        if (activityLeftTime > 0)
        {
            // The label text is only updated while its game object is active.
            if (this.uiActivityEgg.m_activityEggLeftTime.gameObject.activeSelf)
            {
                this.uiActivityEgg.m_activityEggLeftTime.text = CommonFunc.GetLeftTime(activityLeftTime);
            }

            // Each step starts the next one as a new coroutine, so only one step is pending at a
            // time; Unity stops the chain when this object is destroyed.
            StartCoroutine(ActivityTime());
        }
        else
        {
            // Expiry clears the activity info so a later ShowContent picks the no-activity view,
            // and it redraws the activity tab straight away if that tab is showing.
            this.activityEggInfo = null;
            this.m_newRequest.gameObject.SetActive(false);
            if(m_tabIndex == (int)PetShopTabIndex.ActivityEggLottery)
            {
                this.uiActivityEgg.InitForNotAcitvity();
            }
        }
    }
    #endregion
}
