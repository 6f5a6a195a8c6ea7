/*
 * Drives the stage-selection map of the current instance. Enabling the object registers it for the
 * back key, layers, guide and data-change notices, and disabling it unregisters them.
 * refreshStageMap fills up to ten stage buttons on two pages, selects the stage stored in
 * CurrectInstanceInfo and scrolls to its page. The two arrow buttons page the list with a
 * temporary SpringPanel. Normal battle sends a single fight request and loads the battle scene
 * from its reply, while quick battle opens the quick challenge panel for VIP players.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TaltaNex.Network;
using UnityEngine;

public class StageMap : BackDeal {

    public UIStageBtnWidget[] UI_StageBtns;
    public UIButtonMessage UI_QuickBattleBtn;
    public InstanceSceneManager SceneManager;
    public List<Camera> m_cameraList;
    public RequestButton m_TaskFlag;
    public UILabel m_startBattleButtonText;
    public UILabel m_quickBattleButtonText;
    public MenuGroup m_stageList;
    public UIDraggablePanel m_panel;
    public UIStageDetailInfo m_stageDetailInfo;
    public UIButton m_leftBtn;
    public UIButton m_rightBtn;
    /// <summary>
    /// Set while a page tween runs so that arrow clicks are ignored until TweenFinished clears it.
    /// </summary>
    private bool isPageMoving;
    /// <summary>
    /// With one extra page the pages are 0 and 1; page 1 holds stage buttons 6 to 10.
    /// </summary>
    private int totalPageNum = 1;
    private int currentPageNum;

    /// <summary>
    /// Restores the click delta to 0.2 a tenth of a second after the map is enabled.
    /// </summary>
    private IEnumerator ResetOnClickTime() {
        yield return new WaitForSeconds(0.1f);
        UICameraConfig.m_onClickDelta = 0.2f;
    }


    void OnEnable() {
        // The coroutine is started by name, so renaming ResetOnClickTime breaks it without a
        // compile error.
        base.StartCoroutine("ResetOnClickTime");

        SoundPlayer.getInstance().playBgMusicById(1013);
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addLayer(gameObject);
        GuideManager.getInstance().AddStep(m_cameraList);

        refreshStageMap();

        refreshTaskStatus();
        // The handler is removed in OnDisable with a new delegate of the same method, which works
        // because delegates with equal target and method compare equal.
        UserTaskData.GetInstance().refreshTaskFlagNotify += new UserTaskData.RefreshTaskFlagNotify(refreshTaskStatus);

        InitUIText();
        UserData.GetInstance().AddNotify(refreshStageMap);
    }
    /// <summary>
    /// Finds the position of the current stage in the stage list for the current instance and mode,
    /// falling back to the first slot when it is absent.
    /// </summary>
    private int GetStageIdx() {
        List<cap_instance_stage> li = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(CurrectInstanceInfo.getInstance().StageInfo.instance_id, CurrectInstanceInfo.getInstance().Mode);
        for(int i=0;i<li.Count;i++) {
            if(li[i].stage_id == CurrectInstanceInfo.getInstance().StageInfo.stage_id) {
                return i;
            }
        }
        return 0;
    }
    private void InitUIText() {
        m_startBattleButtonText.text = StringInfo.getString(StringInfo.STR_STAGE_BATTLE_BUTTON);
        m_quickBattleButtonText.text = StringInfo.getString(StringInfo.STR_STAGE_QUICK_BATTLE_BUTTON);
    }

    void OnDisable() {
        // Undoes the OnEnable registrations; the guide step added there is not removed here.
        UserData.GetInstance().RemoveNotify(refreshStageMap);

        UserTaskData.GetInstance().refreshTaskFlagNotify -= new UserTaskData.RefreshTaskFlagNotify(refreshTaskStatus);
        BackDealManager.getInstance().Del(this);
        LayerManager.removeLayer(gameObject);
    }

    public void refreshStageMap() {

        // Arrows are reset to the page-0 state before Init decides which page to show.
        m_leftBtn.gameObject.SetActive(false);
        m_rightBtn.gameObject.SetActive(true);
        initStageBtns();
        refreshQuickBtns();
        // The index is read before onStageChange, because onStageChange overwrites the current
        // stage with the button at that index.
        int idx= GetStageIdx();
        m_stageList.SetNewSelectItem(idx);
        onStageChange(idx);
        Init(idx);
        m_stageDetailInfo.refreshPhysical();

    }

    /// <summary>
    /// Fills the ten button slots from the mode-1 stage list; slots beyond the list are hidden.
    /// </summary>
    private void initStageBtns() {
        List<cap_instance_stage> li = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id,1);

        for (int i = 0; i < 10; i++) {
            if (i < li.Count) {
                cap_instance_stage stage = li[i];
                int mode = 1;
                int boss = 0;
                // Slot 5 is marked as the small boss and slot 10 as the big boss.
                if(i == 4) {
                    boss =1;
                } else if(i == 9) {
                    boss = 2;
                }

                // Cleared stages are enabled; the next stage is enabled only if the player meets
                // its level requirement, otherwise it shows the required level and stays disabled;
                // all other stages are disabled with no level label.
                if (UserInstanceData.GetInstance().IsStageCleared(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, stage.stage_id, mode)) {
                    UI_StageBtns[i].setStageBtn(stage, false, true, boss,i);
                } else if (UserInstanceData.GetInstance().IsStageNext(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, stage.stage_id, mode)) {
                    if (stage.player_min_level <= UserData.GetInstance().GetPlayerInfo().level) {
                        UI_StageBtns[i].setStageBtn(stage, false, true, boss,i);
                    } else {
                        UI_StageBtns[i].setStageBtn(stage, true, false, boss,i);
                    }
                } else {
                    UI_StageBtns[i].setStageBtn(stage, false, false, boss,i);
                }
            } else {
                UI_StageBtns[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stage indexes 5 and above live on the second page, so the page counter is set to 0 and a
    /// right-page tween is started; lower indexes snap the panel back to its origin if it has
    /// moved.
    /// </summary>
    void Init(int idx) {
        isPageMoving = false;
        if(idx >= 5) {
            // right
            currentPageNum = 0;  // 方便右移
            OnRightClicked(null);
        } else  {
            currentPageNum = 0;
            if (m_panel.transform.localPosition.x != 0) {
                m_panel.ResetPositionByOrigiPosition();
            }
        }
    }
        
    void OnLeftClicked(GameObject go) {
        springPanelScript = m_panel.gameObject.GetComponent<SpringPanel>();
        Debug.Log("OnLeftClicked" + !isPageMoving);
        Debug.Log(currentPageNum == 1);
        Debug.Log(springPanelScript == null || !springPanelScript.enabled);
        // Paging left only works from page 1, while no tween is running and no SpringPanel is
        // active.
        if (!isPageMoving && currentPageNum == 1) {
            if (springPanelScript == null || !springPanelScript.enabled) {
                TweenBegin(false);
            }
        }
    }

    void OnRightClicked(GameObject go) {
        springPanelScript = m_panel.gameObject.GetComponent<SpringPanel>();
        // Paging right only works below the last page, under the same tween and SpringPanel
        // checks.
        if (!isPageMoving && currentPageNum < totalPageNum)
        {
            if (springPanelScript == null || !springPanelScript.enabled) {
                TweenBegin(true);
            }
        }
    }

    /// <summary>
    /// SpringPanel added by TweenBegin and destroyed by TweenFinished; the click handlers also read
    /// it to see whether a spring is still running.
    /// </summary>
    private SpringPanel springPanelScript;

    void TweenBegin(bool forward) {
        isPageMoving = true;
        Debug.Log("TweenBegin" + forward);
        // Page 1 sits at x = -620 and page 0 at x = 0; the page counter moves before the tween
        // starts.
        float distanceToMove = -620;
        if (forward) {
            currentPageNum ++;
        } else {
            currentPageNum --;
            distanceToMove = 0;
        }
        // A new SpringPanel is added for each tween; TweenFinished destroys it, so only one should
        // exist at a time.
        springPanelScript = m_panel.gameObject.AddComponent<SpringPanel>();
        springPanelScript.onFinished = TweenFinished;

        springPanelScript.target = new Vector3(distanceToMove, m_panel.transform.localPosition.y,
            m_panel.transform.localPosition.z);
        springPanelScript.strength = 13f;
    }

    /// <summary>
    /// Shows only the arrow that leads to the other page, then unlocks paging.
    /// </summary>
    void TweenFinished() {
        Debug.Log("TweenFinished");
        if (currentPageNum == 0) {
            m_leftBtn.gameObject.SetActive(false);
            m_rightBtn.gameObject.SetActive(true);
        } else {
            m_leftBtn.gameObject.SetActive(true);
            m_rightBtn.gameObject.SetActive(false);
        }
        isPageMoving = false;

        Destroy(springPanelScript);
    }

    private void refreshQuickBtns() {
        // Quick battle is offered only for a stage that is already cleared and is not the next
        // stage to play.
        if (!UserInstanceData.GetInstance().IsStageNext(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, CurrectInstanceInfo.getInstance().StageInfo.stage_id, CurrectInstanceInfo.getInstance().Mode)
            && UserInstanceData.GetInstance().IsStageCleared(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, CurrectInstanceInfo.getInstance().StageInfo.stage_id, CurrectInstanceInfo.getInstance().Mode)) {
            UI_QuickBattleBtn.gameObject.SetActive(true);
        } else {
            UI_QuickBattleBtn.gameObject.SetActive(false);
        }
    }

    public void refreshTaskStatus() {
        if (UserTaskData.GetInstance().CheckNeedFlag()) {
            m_TaskFlag.showNewRequest(true);
        } else {
            m_TaskFlag.showNewRequest(false);
        }
    }

    /// <summary>
    /// Switches the current stage to the button at this index in mode 1, then refreshes the
    /// quick-battle button and the detail panel for it.
    /// </summary>
    private void onStageChange(int idx) {
        CurrectInstanceInfo.getInstance().Mode = 1;
        CurrectInstanceInfo.getInstance().StageInfo = m_stageList.m_MenuGroup[idx].GetComponent<UIStageBtnWidget>().Stage;
        refreshQuickBtns();

        m_stageDetailInfo.SetInfo(idx, CurrectInstanceInfo.getInstance().StageInfo);
    }

    private void onNormalBattleClicked() {
        // Stops with a toast when the stage is not available for the current instance and mode.
        if (!UserInstanceData.GetInstance().IsStageAvailable(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, CurrectInstanceInfo.getInstance().StageInfo.stage_id, CurrectInstanceInfo.getInstance().Mode)) {
            Toast.showToast(StringInfo.getString(StringInfo.STR_CAN_NOT_DO_TASK), ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        Waiting.ShowWaiting();

        PKNPCReq req = new PKNPCReq();

        req.palyerArrayInfoList = UserInstanceData.GetInstance().GetPlayerArray();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        InstancesInfo instancesInfo = new InstancesInfo();
        instancesInfo.instancesId = (byte)CurrectInstanceInfo.getInstance().InstanceInfo.instance_id;
        instancesInfo.instancesMode = (byte)CurrectInstanceInfo.getInstance().Mode;
        InstancesStageInfo instancesStageInfo = new InstancesStageInfo();
        instancesStageInfo.instancesInfo = instancesInfo;
        instancesStageInfo.stageId = (byte)CurrectInstanceInfo.getInstance().StageInfo.stage_id;
        req.instancesStageInfo = instancesStageInfo;

        // Connects on channel 20 before sending; the reply comes back with code 222003.
        JR_NetworkManager.getInstance().connectServer(20);
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }

    private void onQuickBattleClicked() {
        // Quick battle needs VIP and enough stamina for at least one run; non-VIP players get a
        // dialog offering VIP.
        if (UserData.GetInstance().GetPlayerInfo().vipEnable == 1) {
            if (UserData.GetInstance().GetPlayerInfo().physical < CurrectInstanceInfo.getInstance().StageInfo.physical_delta_value) {
                Toast.showToast(StringInfo.getString(StringInfo.STR_PHYSICAL_NOT_ENOUGH), ToastConfig.ToastShowLength.minddleLen);
            } else {
                SceneManager.showQuickChallenge();
            }
        } else {
            DialogBtnDefine vipBtn = new DialogBtnDefine();
            vipBtn.BtnText = StringInfo.getString(StringInfo.STR_TOBE_VIP);
            vipBtn.ClickBtnListener = gameObject;
            // The VIP button calls OnVip by its name, so that method name must stay in step with
            // this string.
            vipBtn.ClickFuncName = "OnVip";
            vipBtn.obj = gameObject;
            DialogBtnDefine cancelBtn = new DialogBtnDefine();
            cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
            DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_TOBE_VIP_TIP), vipBtn, cancelBtn);
        }
    }

    private void OnVip() {

        CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/VIP/UIVIPLayer", null, new Vector3(0, 0, -2));
    }

    private void onTeamClicked() {
        CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/Team", null, new Vector3(0, 0, -10));
    }

    private void onTaskClicked() {
        CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/TaskLayer/QuestTask", transform.parent, Vector3.zero);
    }

    public override void DealBackKey() {
        onCloseClicked();
    }

    private void onCloseClicked() {
        SceneManager.showWorldMap();
    }

    //====================RequestResp=========================
    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) {
        // Handles the normal-battle reply, sets up the battle and loads the battle scene.
        switch (errorType) {
            case JR_NetContants.MessageError.SUCCESS: {
                    switch (msg.head.code) {
                        case 222003: {
                                Waiting.HideWaiting();

                                PKNPCResp resp = (PKNPCResp)msg.message;
                                if (resp.errorCode == 0) {
                                    int guideId = resp.guideId;

                                    // For task "10001" the guide id from the reply is replaced by
                                    // the newest local guide id plus one.
                                    if (resp.taskId == "10001") {
                                        guideId = GuideManager.getInstance().GetGuideNewestId() + 1;
                                        Debug.Log("guideId = " + guideId);
                                    }

                                    GuideManager.getInstance().SetGuideId(guideId);

                                    BattleProcess.getInstance().setPKInfo(resp.pkInfo, resp.attackerPkAdvanceNumInfoList, new List<PkAdvanceNumInfo>());
                                    PVEBattleInfo.getInstance().initWithPKNPCResp(resp);
                                    // Stage type 1 is a normal fight; every other type is run as a
                                    // boss fight.
                                    if (CurrectInstanceInfo.getInstance().StageInfo.stage_type == 1) {
                                        BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVE_Normal);
                                    } else {
                                        BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVE_Boss);
                                    }
                                    // The skip-battle control is hidden for players without VIP.
                                    if (UserData.GetInstance().GetPlayerInfo().vipEnable != 1) {
                                        BattleProcess.getInstance().setHideSkipBattle(true);
                                    } else {
                                        BattleProcess.getInstance().setHideSkipBattle(false);
                                    }

                                    SpriteHouseData.GetInstance().UpdatePlantsInfo(resp.livePlantLeveInfoList);
                                    SpriteHouseData.GetInstance().UpdatePlantsInfo(resp.propertyArrayPlantDetailInfoList);

                                    // The stage is marked cleared and its star grade stored before
                                    // the battle scene loads, but only when the player is the
                                    // winner.
                                    if (BattleProcess.getInstance().getWinnerId() == UserData.GetInstance().GetPlayerInfo().playerInfoId) {
                                        UserInstanceData.GetInstance().SetStageClear(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, CurrectInstanceInfo.getInstance().StageInfo.stage_id, CurrectInstanceInfo.getInstance().Mode);
                                        UserInstanceData.GetInstance().SetInstancesStageGradeStar(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id, CurrectInstanceInfo.getInstance().StageInfo.stage_id, resp.pkInfo.starLevel, CurrectInstanceInfo.getInstance().Mode);

                                    }

                                    // Set before loading the battle scene.
                                    CurrectInstanceInfo.getInstance().ShowStage = true;
                                    CommonFunc.LoadNewLevel("BattleScene");
                                } else {
                                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            default: {            
                    switch (msg.head.code) {
                        // Among failed replies, only code 122003 hides the waiting indicator here.
                        case 122003: {
                                Waiting.HideWaiting();
                            }
                            break;
                        default:
                            break;
                    }
                }
                
                break;
        }
    }
}
