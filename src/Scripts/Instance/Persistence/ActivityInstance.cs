/*
 * Drives a screen that lists activity instances grouped into up to three tabs, where the player
 * picks an instance, inspects its drop goods and starts a challenge. On enable it either requests
 * the tab data from the server or, when ActivityInstancesData.ShowActivityInstance is set after a
 * battle, rebuilds from the cached data at the saved tab and instance. Choosing a tab resets the
 * instance selection and rebuilds the item objects under DragGrid through ShowContent and
 * ShowInstanceList. Starting a challenge checks stamina and remaining challenges, then sends a
 * request; the response stores battle state, the selected indices and the flag before loading the
 * battle scene. Update keeps the scroll arrows and the drop-goods popup in step with the drag
 * panel's position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

/// <summary>
/// Registered with BackDealManager in OnEnable and removed in OnExitClicked, so DealBackKey reaches
/// this screen only while it is open.
/// </summary>
public class ActivityInstance : BackDeal
{
    public MenuGroup m_tabMenu;

    /// <summary>
    /// Filled from ActivityInstancesData by ShowMenuTabInfo; every tab index used elsewhere points
    /// into this list.
    /// </summary>
    private List<ActivityInstancesTabInfo> m_tabList;
    /// <summary>
    /// The selected tab's instances; entry i matches m_instanceObjList[i] and the m_instanceIdx
    /// given to that item.
    /// </summary>
    private List<ActivityInstancesTabBasicInfo> m_instanceList;
    private List<GameObject> m_instanceObjList;

    public UIDraggablePanel DragPanel;
    public UIGrid DragGrid;
    /// <summary>
    /// Last seen panel position; Update compares against it to notice any scroll.
    /// </summary>
    private Vector3 oldDragPanelPos;

    public UILabel m_title;
    public UILabel m_endTime;
    public PhysicsBar m_physicsBar;

    /// <summary>
    /// -1 means no tab shown yet, so the first OnTabSelect(0) is not skipped as a repeat.
    /// </summary>
    private int m_oldSelectTabIdx = -1;
    private int m_newSelectTabIdx;

    private int m_oldSelectInstanceIdx = -1;
    private int m_newSelectInstanceIdx;

    public Transform[] m_dropGoodsDetailPos;
    public DropGoodsDetailItem m_dropGoodsDetail;

    public GameObject m_leftScrollBtn;
    public GameObject m_rightScrollBtn;

    /// <summary>
    /// Used for the scroll-arrow limits, page scrolling and the drop-detail slot; three items fit
    /// on one page.
    /// </summary>
    private float instanceItemWidth = 205;
    private int instanceNumPerPage = 3;

    /// <summary>
    /// Added to DragPanel on demand by the scroll buttons and destroyed again in TweenFinished.
    /// </summary>
    private SpringPanel springPanelScript;

    public Camera m_camera;

    private void OnEnable()
    {
        m_dropGoodsDetail.gameObject.SetActive(false);

        // Resetting the old indices to -1 makes the coming tab selection rebuild the list even if
        // the same tab was open before.
        m_newSelectTabIdx = 0;
        m_oldSelectTabIdx = -1;

        m_oldSelectInstanceIdx = -1;
        m_newSelectInstanceIdx = 0;

        SoundPlayer.getInstance().playBgMusicById(1013);
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addLayer(gameObject);

        DragGrid.Reposition();

        // Paired with RemoveNotify in OnExitClicked so stamina changes update the bar only while
        // the screen is open.
        UserData.GetInstance().AddNotify(new DataChangeNotify(refreshPhysicsBar));

        // Flag false is a normal entry, so the list is fetched; flag true means a return from
        // battle, so the flag is cleared and the list is rebuilt from cached data at the indices
        // saved by the challenge response.
        if (!ActivityInstancesData.getInstance().ShowActivityInstance)
        {
            GetServerActivityInstanceInfo();
        }
        else
        {
            ActivityInstancesData.getInstance().ShowActivityInstance = false;
            GetLocalActivityInstanceInfo();

            GuideManager.getInstance().AddStep(m_camera);
        }

        // Shows the current stamina at once instead of waiting for a data-change notification.
        refreshPhysicsBar();
    }

    private void Update()
    {
        // The drop-goods popup is placed from the panel position at click time, so any movement of
        // the panel hides it.
        if (DragPanel.gameObject.transform.localPosition != oldDragPanelPos)
        {
            if (m_dropGoodsDetail.gameObject.activeSelf)
            {
                m_dropGoodsDetail.HideSelfImmediate();
            }

            oldDragPanelPos = DragPanel.gameObject.transform.localPosition;
        }

        if (m_instanceObjList != null)
        {
            // With three or fewer items everything fits on one page, so both arrows stay hidden.
            if (m_instanceObjList.Count <= instanceNumPerPage)
            {
                m_leftScrollBtn.gameObject.SetActive(false);
                m_rightScrollBtn.gameObject.SetActive(false);
                return;
            }

            // Half an item of tolerance at each end; with 5 items of width 205 the limits are
            // -102.5 and -205*(5-3)+102.5 = -307.5, so x=0 shows only the right arrow, x=-410 only
            // the left and x=-205 both.
            if (DragPanel.gameObject.transform.localPosition.x >= -instanceItemWidth / 2)
            {
                m_leftScrollBtn.gameObject.SetActive(false);
                m_rightScrollBtn.gameObject.SetActive(true);                
            }
            else if (DragPanel.gameObject.transform.localPosition.x <= -instanceItemWidth * (m_instanceObjList.Count - instanceNumPerPage) + instanceItemWidth / 2)
            {
                m_leftScrollBtn.gameObject.SetActive(true);
                m_rightScrollBtn.gameObject.SetActive(false);                
            }
            else
            {
                m_leftScrollBtn.gameObject.SetActive(true);
                m_rightScrollBtn.gameObject.SetActive(true);                
            }
        }
    }
    /// <summary>
    /// 刷新体力显示
    /// </summary>
    private void refreshPhysicsBar()
    {
        m_physicsBar.setPhysics(UserData.GetInstance().GetPlayerInfo().physical, UserData.GetInstance().GetPlayerInfo().maxphysical);
    }
    /// <summary>
    /// 弹出体力补充界面，体力补充界面在Physics里面设置
    /// </summary>
    private void onPhysicsClicked()
    {
        // Closes the drop-goods popup before opening the stamina purchase view.
        CheckHideDropGoodsDetail();
        CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/Complement/HealthComplement", null, new Vector3(0, 0, -2));
    }

    /// <summary>
    /// 从Data层获取数据
    /// </summary>
    private void GetLocalActivityInstanceInfo()
    {
        // Tabs are set up first because ShowActivityInstanceContent indexes m_tabList, which
        // ShowMenuTabInfo assigns.
        ShowMenuTabInfo();

        ShowActivityInstanceContent(ActivityInstancesData.getInstance().ChallengeTabIdx, ActivityInstancesData.getInstance().ChallengeInstanceIdx);
    }

    /// <summary>
    /// 向服务端请求数据
    /// </summary>
    private void GetServerActivityInstanceInfo()
    {
        GetActivityInstancesReq GetActivityInstancesReq = new GetActivityInstancesReq();
        GetActivityInstancesReq.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        GetActivityInstancesReq.token = UserData.GetInstance().GetPlayerInfoToken();
        // The reply arrives in onNetworkResponse, which hides the waiting indicator on both
        // success and error codes.
        NetWorkManager.getInstance().sendRequest(20, GetActivityInstancesReq, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }
    /// <summary>
    /// 网络回调
    /// </summary>
    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        // Both request kinds share this callback, so the message code decides which branch runs.
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            //获取副本列表协议回调
            if (msg.head.code == 222014)
            {
                // Hidden before the error check so an early return does not leave the indicator
                // up.
                Waiting.HideWaiting();

                GetActivityInstancesResp getActivityInstancesResp = msg.message as GetActivityInstancesResp;

                // On a server error the guide is ended and no list is built.
                if (getActivityInstancesResp.errorCode != 0)
                {
                    GuideManager.getInstance().EndGuid();
                    Toast.showToast(getActivityInstancesResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                    return;
                }

                GuideManager.getInstance().AddStep();

                // Cached so a return from battle can rebuild the screen without another request.
                ActivityInstancesData.getInstance().SetActivityInstancesTabInfo(getActivityInstancesResp.activityInstancesTabInfoList);

                // ShowMenuTabInfo reads from the data layer, so it must run after the cache is
                // filled.
                ShowMenuTabInfo();

                // Opens on the first tab at the instance chosen by GetMinClearInstance; this
                // indexes element 0, so the tab list must not be empty.
                int selectIdx = GetMinClearInstance(getActivityInstancesResp.activityInstancesTabInfoList[0].activityInstancesTabBasicInfoList);
                ShowActivityInstanceContent(0, selectIdx);
            }

            //挑战指定副本的协议回调
            if (msg.head.code == 222015)
            {
                Waiting.HideWaiting();

                PKActivityInstancesResp pKActivityInstancesResp = msg.message as PKActivityInstancesResp;

                if (pKActivityInstancesResp.errorCode != 0)
                {
                    Toast.showToast(pKActivityInstancesResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                    return;
                }
                               
                // Copies the battle-related fields into a PKNPCResp, the type
                // PVEBattleInfo.initWithPKNPCResp takes.
                PKNPCResp pKActivityNP = new PKNPCResp();
                pKActivityNP.pkInfo = pKActivityInstancesResp.pkInfo;
                pKActivityNP.pkLotteryPrizeInfoList = pKActivityInstancesResp.pkLotteryPrizeInfoList;
                pKActivityNP.livePlantLeveInfoList = pKActivityInstancesResp.livePlantLeveInfoList;
                pKActivityNP.propertyArrayPlantDetailInfoList = pKActivityInstancesResp.propertyArrayPlantDetailInfoList;
                pKActivityNP.playerPlantExpDeltaList = pKActivityInstancesResp.playerPlantExpDeltaList;

                PVEBattleInfo.getInstance().initWithPKNPCResp(pKActivityNP);

                // The defender side gets an empty advance-number list.
                BattleProcess.getInstance().setPKInfo(pKActivityInstancesResp.pkInfo, pKActivityInstancesResp.attackerPkAdvanceNumInfoList, new List<PkAdvanceNumInfo>());

                BattleProcess.getInstance().setBattleType(BattleConfig.BattleType.PVE_Activitiy);

                //如果VIP等级不够，不能跳战斗
                if (UserData.GetInstance().GetPlayerInfo().vipEnable != 1)
                {
                    BattleProcess.getInstance().setHideSkipBattle(true);
                }
                else
                {
                    BattleProcess.getInstance().setHideSkipBattle(false);
                }

                //记录挑战次数
                if (BattleProcess.getInstance().getWinnerId() == UserData.GetInstance().GetPlayerInfo().playerInfoId) //battle win
                {
                    ActivityInstancesData.getInstance().GetActivityInstancesTabInfoList()[m_newSelectTabIdx].activityInstancesTabBasicInfoList[m_newSelectInstanceIdx].challengeNum = pKActivityInstancesResp.challengeNum;
                    //修改体力
                    PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();
                    playerInfo.physical = pKActivityInstancesResp.physicalValue;
                    UserData.GetInstance().SetPlayerInfo(playerInfo);
                }

                //刷新副本
                ActivityInstancesData.getInstance().ChallengeTabIdx = m_newSelectTabIdx;
                ActivityInstancesData.getInstance().ChallengeInstanceIdx = m_newSelectInstanceIdx;
                                
                //更新阵型植物信息
                SpriteHouseData.GetInstance().UpdatePlantsInfo(pKActivityInstancesResp.livePlantLeveInfoList);
                //更新卡片信息
                SpriteHouseData.GetInstance().UpdatePlantsInfo(pKActivityInstancesResp.propertyArrayPlantDetailInfoList);

                // Read and cleared in OnEnable when this screen is shown again.
                ActivityInstancesData.getInstance().ShowActivityInstance = true;

                //跳转进战斗画面
                CommonFunc.LoadNewLevel("BattleScene");
            }
        }
        else
        {
            //获取数据，发生错误
            if (msg.head.code == 122014)
            {
                // A failed list request ends the guide as well as hiding the waiting indicator.
                GuideManager.getInstance().EndGuid();
                Waiting.HideWaiting();
            }

            //PK协议出错
            if (msg.head.code == 122015)
            {
                Waiting.HideWaiting();
            }
        }
    }
    /// <summary>
    /// 获取当前选中Tab下被最先挑战的副本序号
    /// </summary>
    private int GetMinClearInstance(List<ActivityInstancesTabBasicInfo> instanceList)
    {
        // Returns the first instance whose challengeNum is not zero, the same test
        // CheckClearInstance uses for an instance that can still be challenged; counts [0,0,2,1]
        // give 2, all zeros give the last index, and an empty list gives -1.
        for (int i = 0; i < instanceList.Count; i++)
        {
            if (instanceList[i].challengeNum != 0)
            {
                return i;
            }
        }

        return instanceList.Count - 1;
    }
    /// <summary>
    /// 显示当前活动副本的信息，参数为Tab的序号，副本的序号
    /// </summary>
    private void ShowActivityInstanceContent(int tabIdx, int instanceIdx)
    {
        // OnTabSelect rebuilds the list at index 0 when the tab changes; ShowInstanceList then
        // rebuilds it at the wanted index, and it must come second because it reads
        // m_newSelectTabIdx.
        OnTabSelect(tabIdx);
        ShowInstanceList(instanceIdx);
    }
    /// <summary>
    /// Tab选中的回调函数，参数为选中的Tab的序号
    /// </summary>
    private void OnTabSelect(int idx)
    {
        m_newSelectTabIdx = idx;
        // Selecting the tab already shown does nothing, which keeps the current instance
        // selection.
        if (m_oldSelectTabIdx == m_newSelectTabIdx)
        {
            return;
        }

        CheckHideDropGoodsDetail();

        // reset
        m_newSelectInstanceIdx = 0;
        // A new tab always starts with its first instance selected.
        m_oldSelectInstanceIdx = m_newSelectInstanceIdx;

        m_oldSelectTabIdx = m_newSelectTabIdx;

        m_tabMenu.SetNewSelectItem(idx);

        ShowContent();
    }
    /// <summary>
    /// 副本选中的回调函数，参数为选中副本的GameObject对象
    /// </summary>
    private void OnInstanceSelect(GameObject obj)
    {
        CheckHideDropGoodsDetail();

        // The index comes from the m_instanceIdx that ShowInstanceList gave the item, so it also
        // indexes m_instanceObjList.
        m_newSelectInstanceIdx = obj.GetComponent<ActivityInstanceItem>().m_instanceIdx;

        if (m_oldSelectInstanceIdx == m_newSelectInstanceIdx)
        {
            return;
        }

        // Moves the selection animation from the old item to the new one before the old index is
        // overwritten.
        m_instanceObjList[m_newSelectInstanceIdx].GetComponent<ActivityInstanceItem>().ShowInstanceSelectAnim(m_instanceObjList[m_newSelectInstanceIdx]);
        m_instanceObjList[m_oldSelectInstanceIdx].GetComponent<ActivityInstanceItem>().HideInstanceSelectAnim(m_instanceObjList[m_oldSelectInstanceIdx]);

        m_oldSelectInstanceIdx = m_newSelectInstanceIdx;
    }
    /// <summary>
    /// 显示Tab列表信息
    /// </summary>
    private void ShowMenuTabInfo()
    {
        m_tabList = ActivityInstancesData.getInstance().GetActivityInstancesTabInfoList();

        // At most three tab slots exist; extra tabs in the data are not shown.
        for (int i = 0; i < Mathf.Min(m_tabList.Count, 3); i++)
        {
            m_tabMenu.m_MenuGroup[i].GetComponent<ActivityInstanceTabItem>().SetTabInfo(m_tabList[i].tabId, m_tabList[i].tabName);
        }

        // Hides the slots past the last tab: one tab hides slots 2 and 1, two tabs hide slot 2;
        // with no tabs Max keeps slot 0 active.
        for (int i = 2; i > Mathf.Max(m_tabList.Count - 1, 0); i--)
        {
            m_tabMenu.m_MenuGroup[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 显示副本列表信息
    /// </summary>
    private void ShowInstanceList(int idx)
    {
        // Both indices are set so that the next OnInstanceSelect hides the animation on this item.
        m_newSelectInstanceIdx = idx;
        m_oldSelectInstanceIdx = m_newSelectInstanceIdx;

        ClearInstanceList();

        m_instanceObjList = new List<GameObject>();

        m_instanceList = m_tabList[m_newSelectTabIdx].activityInstancesTabBasicInfoList;

        for (int i = 0; i < m_instanceList.Count; i++)
        {
            GameObject tempObj = CommonFunc.CreateGameObjectByPath("Prefab/InstanceScene/Instance/ActivityInstance/ActivityInstanceItem", DragGrid.transform, Vector3.zero);
            tempObj.GetComponent<ActivityInstanceItem>().SetInstanceItemInfo(i, m_instanceList[i]);
            tempObj.GetComponent<ActivityInstanceItem>().m_activityInstance = this;
            // Button messages from the item go to this object, and dragging the item scrolls
            // DragPanel.
            tempObj.GetComponent<UIButtonMessage>().target = this.gameObject;
            tempObj.GetComponent<UIDragPanelContents>().draggablePanel = DragPanel;
            m_instanceObjList.Add(tempObj);
        }

        // The initially selected item shows its selection animation without going through
        // OnInstanceSelect.
        m_instanceObjList[m_newSelectInstanceIdx].GetComponent<ActivityInstanceItem>().m_selectAnim.gameObject.SetActive(true);

        // scroll layout to the first unclear instance
        int xOffset = 0;
        // Number of cells to scroll so the selected item is visible; with 6 items, index 0 gives
        // 0, index 5 (last) gives 3 to show items 3 to 5, and index 2 gives 1 to show items 1 to 3
        // with the selection in the middle. With three or fewer items it stays 0.
        if (m_newSelectInstanceIdx == 0)
        {
            xOffset = 0;
        }
        else if (m_instanceObjList.Count > 3)
        {
            if (m_newSelectInstanceIdx == m_instanceObjList.Count - 1)
            {
                xOffset = m_newSelectInstanceIdx - 2;
            }
            else
            {
                xOffset = m_newSelectInstanceIdx - 1;
            }
        }

        DragGrid.Reposition();

        DragPanel.ResetPosition();
        // Baseline taken after the reset, so the following move counts as a change in Update.
        oldDragPanelPos = DragPanel.gameObject.transform.localPosition;
        // Negative x moves the content left by xOffset cells.
        DragPanel.MoveRelative(new Vector3(-xOffset * DragGrid.cellWidth, 0, 0));
    }
    /// <summary>
    /// 清空副本
    /// </summary>
    private void ClearInstanceList()
    {
        // Nothing to destroy or reposition when the grid is already empty.
        if (DragGrid.gameObject.transform.childCount != 0)
        {
            CommonFunc.DestroyAllChild(DragGrid.gameObject.transform);
            DragGrid.Reposition();
            
            DragPanel.ResetPosition();            
            DragPanel.MoveRelative(new Vector3(0, 0, 0));
        }
    }
    /// <summary>
    /// 重新显示副本列表信息
    /// </summary>
    private void ShowContent()
    {
        // The header shows the selected tab's name and end time, then the list restarts at the
        // first instance.
        m_title.text = m_tabList[m_newSelectTabIdx].instancesName;
        m_endTime.text = m_tabList[m_newSelectTabIdx].endTime;

        ShowInstanceList(0);
    }
    /// <summary>
    /// 挑战指定副本按钮的回调函数
    /// </summary>
    private void OnStartChallenge()
    {
        CheckHideDropGoodsDetail();

        // Stamina is checked before the cleared state; each check shows its own toast and stops
        // the request.
        if (!CheckPlayerPhysics())
        {
            return;
        }

        if (!CheckClearInstance())
        {
            return;
        }

        // The request names the tab and instance by their IDs, mode and stage from the selected
        // entries, not by list index.
        PKActivityInstancesReq PKActivityInstancesReq = new PKActivityInstancesReq();
        PKActivityInstancesReq.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        PKActivityInstancesReq.token = UserData.GetInstance().GetPlayerInfoToken();
        PKActivityInstancesReq.tabId = m_tabList[m_newSelectTabIdx].tabId;
        PKActivityInstancesReq.instancesId = m_instanceList[m_newSelectInstanceIdx].instancesId;
        PKActivityInstancesReq.instancesMode = m_instanceList[m_newSelectInstanceIdx].instancesMode;
        PKActivityInstancesReq.instancesStageId = m_instanceList[m_newSelectInstanceIdx].instancesStageId;
        NetWorkManager.getInstance().sendRequest(20, PKActivityInstancesReq, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }

    /// <summary>
    /// 检查该副本是否已经通关
    /// </summary>
    private bool CheckClearInstance()
    {
        // A challengeNum of 0 means no challenges remain for this instance.
        if (m_instanceList[m_newSelectInstanceIdx].challengeNum == 0)
        {
            Toast.showToast("该副本已通关，请挑战其他副本", ToastConfig.ToastShowLength.minddleLen);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 检查玩家体力是否足够
    /// </summary>
    private bool CheckPlayerPhysics()
    {
        // Stamina equal to the cost is enough.
        if (UserData.GetInstance().GetPlayerInfo().physical < m_instanceList[m_newSelectInstanceIdx].consumePhysical)
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_PHYSICAL_NOT_ENOUGH), ToastConfig.ToastShowLength.minddleLen);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 弹出team界面，team界面在Team里面设置
    /// </summary>
    private void onTeamClicked()
    {
        CheckHideDropGoodsDetail();
        GameObject teamObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/Team", null, new Vector3(0, 0, -10));

        Team team = teamObj.GetComponent<Team>();
        // Both handlers are removed again in closeTeam when the team view reports it is closing.
        team.callTeamNotify += new Team.CallTeamNotify(closeTeam);
        team.fightValueChange += new Team.FightValueChange(refreshItemSuggestFightValueColor);
    }

    private void closeTeam(Team team)
    {
        // Delegates built from the same target and method compare equal, so these new instances
        // remove the ones added in onTeamClicked.
        team.callTeamNotify -= new Team.CallTeamNotify(closeTeam);
        team.fightValueChange -= new Team.FightValueChange(refreshItemSuggestFightValueColor);
    }

    /// <summary>
    /// 队伍发生变动后，重新设置副本建议战力值颜色
    /// </summary>
    private void refreshItemSuggestFightValueColor(int totalPowerNum)
    {
        for (int i = 0; i < m_instanceObjList.Count; i++)
        {
            // Ratio of suggested fighting power to team power; fighting 3000 against 2000 gives
            // 1.5. A total of 0 makes this float division give Infinity, or NaN when fighting is
            // also 0.
            float percent = m_instanceList[i].fighting / (float)totalPowerNum;
            
            m_instanceObjList[i].GetComponent<ActivityInstanceItem>().setValueColor(percent);
        }
    }

    public override void DealBackKey()
    {
        OnExitClicked();
    }

    private void OnExitClicked()
    {
        // Undoes the registrations made in OnEnable before the screen is deactivated.
        LayerManager.removeLayer(gameObject);
        BackDealManager.getInstance().Del(this);
        UserData.GetInstance().RemoveNotify(new DataChangeNotify(refreshPhysicsBar));
        gameObject.SetActive(false);
    }

    public void DropGoodsClick(int instanceIdx, int dropGoodsIdx, GameObject clickObj)
    {
        // The popup is reparented to one of the fixed slots, chosen by the item's on-screen
        // column.
        m_dropGoodsDetail.gameObject.transform.parent = m_dropGoodsDetailPos[GetDropGoodsDetailPos(instanceIdx)];
        m_dropGoodsDetail.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_dropGoodsDetail.gameObject.SetActive(true);

        m_dropGoodsDetail.SetDetailContent(m_instanceList[instanceIdx].activityInstancesTabDropInfo[dropGoodsIdx].goodsName, m_instanceList[instanceIdx].activityInstancesTabDropInfo[dropGoodsIdx].goodsDesc, clickObj, 80);
    }

    private int GetDropGoodsDetailPos(int instanceIdx)
    {
        // Converts the list index into a visible column; at x=-420, |-430|/205 truncates to 2, so
        // instance 3 lands in column 1.
        int posIdx = instanceIdx - (int)(Mathf.Abs(DragPanel.gameObject.transform.localPosition.x - 10) / instanceItemWidth);

        if (posIdx == 0)
        {
            return 0;
        }
        else if (posIdx == 1)
        {
            return 1;
        }
        else if (posIdx == 2)
        {
            return 2;
        }

        // Any column outside 0 to 2 uses the middle slot.
        return 1;
    }

    public void CheckHideDropGoodsDetail()
    {
        if (m_dropGoodsDetail.gameObject.activeSelf)
        {
            m_dropGoodsDetail.HideSelfImmediate();
        }
    }

    private void LeftScrollBtnClick()
    {
        // Scrolls one page back (three items, +615), clamped at 0; from x=-410 the target 205
        // becomes 0.
        float tempx = DragPanel.gameObject.transform.localPosition.x + instanceItemWidth * instanceNumPerPage;

        float maxY = 0;
        Vector3 target = new Vector3(Mathf.Min(tempx, maxY), DragPanel.gameObject.transform.localPosition.y, DragPanel.gameObject.transform.localPosition.z);
        // Added lazily; TweenFinished destroys it, after which Unity's null check is true and the
        // next click adds a new one.
        if (springPanelScript == null)
            springPanelScript = DragPanel.gameObject.AddComponent<SpringPanel>();
        springPanelScript.enabled = true;

        springPanelScript.onFinished = TweenFinished;
        springPanelScript.target = target;
        springPanelScript.strength = 13;
    }

    private void RightScrollBtnClick()
    {
        float tempx = DragPanel.gameObject.transform.localPosition.x - instanceItemWidth * instanceNumPerPage;

        // Furthest scroll that still fills the last page; with 5 items this is -410, so from x=0
        // the target -615 is clamped to -410.
        float minY = -(m_instanceObjList.Count - instanceNumPerPage) * instanceItemWidth;
        Vector3 target = new Vector3(Mathf.Max(tempx, minY), DragPanel.gameObject.transform.localPosition.y, DragPanel.gameObject.transform.localPosition.z);
        if (springPanelScript == null)
            springPanelScript = DragPanel.gameObject.AddComponent<SpringPanel>();
        springPanelScript.enabled = true;

        springPanelScript.onFinished = TweenFinished;
        springPanelScript.target = target;
        springPanelScript.strength = 13;
    }

    private void TweenFinished()
    {
        // Removing the spring component when it finishes leaves the panel free to be dragged by
        // hand.
        UnityEngine.Object.Destroy(springPanelScript);
    }
}
