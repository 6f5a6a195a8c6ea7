/*
 * Shows a list of reward activities and lets the player claim their prizes. AwardLayer gets the
 * activity list from the server, or reads the copy cached in ActivityData, and creates one
 * AwardItem row for each activity. It picks each row's button state from the activity's status and
 * opens a detail panel when a row is clicked. A virtual prize is claimed by a receive request; a
 * real prize opens a contact panel. After a claim, the dialog's button callback clears all rows
 * and asks for the list again, so replies and rebuilds are chained through onNetworkResponse.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;


/// <summary>
/// One activity row: it holds its labels and state objects plus the data that SetActivityItem
/// copies in, which AwardLayer reads back later in OnActivityItem and OnGetPrize.
/// </summary>
public class AwardItem : MonoBehaviour {
    public int m_activityId = 0;
    public byte m_bizType = 0;
    public UILabel m_activityName = null;
    public UITexture m_activityIcon = null;
    /// <summary>
    /// m_enable, m_notGet, m_get and m_doing are the four button states; AwardLayer's status
    /// methods turn on exactly one of them.
    /// </summary>
    public GameObject m_enable = null;
    public GameObject m_notGet = null;
    public GameObject m_get = null;
    public GameObject m_doing = null;
    public UILabel m_activityProcess = null;

    /// <summary>
    /// Text with NGUI color tags built by SetActivityItem and shown as is in the detail panel.
    /// </summary>
    public string m_activityDate = null;
    public string m_activityDesc = null;
    public List<PrizeInfo> m_prizeInfoList = null;
    //奖励按钮的文字
    public UILabel m_doingButtonText = null;
    public UILabel m_enableButtonText = null;
    public UILabel m_getButtonText = null;
    public UILabel m_notGetButtonText = null;
    /// <summary>
    /// OnGetPrize sends a receive request when this is 0 and opens the real-prize panel for any
    /// other value.
    /// </summary>
    public int m_isReal = 0;

    /// <summary>
    /// All four labels must be set on the prefab; AwardLayer calls this right after creating each
    /// row.
    /// </summary>
    public void SetButtonText()
    {
        m_doingButtonText.text = StringInfo.getString(StringInfo.STR_ACTIVITY_DOING);
        m_enableButtonText.text = StringInfo.getString(StringInfo.STR_ACTIVITY_NOT_COMPLETE);
        m_getButtonText.text = StringInfo.getString(StringInfo.STR_ACTIVITY_TAKE);
        m_notGetButtonText.text = StringInfo.getString(StringInfo.STR_ACTIVITY_NOT_TAKE);
    }
    public void InitPrizeInfoList() {
        m_prizeInfoList = new List<PrizeInfo>();
    }
    /// <summary>
    /// Used for activities with a nonzero target; mark is the activity status (-1 in progress, 0
    /// done but not claimed, 1 claimed). AwardLayer turns the progress label on again right after
    /// this call, whatever ShowOrHideProcess chose.
    /// </summary>
    public void SetActivityItem(string name, int currentProcess, int targetNum, long beginTime, long endTime, string desc,  List<PrizeInfo> list,int id,byte type,int iconId,int isReal,int mark) {
        ShowOrHideProcess(mark);
        m_activityName.text = name;
        // With 3 of 10 this gives "[FFFFFF][[-]3[FFFFFF]/10][-]", which shows as "[3/10]"; only
        // the current count keeps the label's own color.
        m_activityProcess.text = "[FFFFFF][[-]" + currentProcess.ToString() + "[FFFFFF]/" + targetNum.ToString() +"][-]";
        // This overload puts spaces around the separator string; the other overload does not.
        m_activityDate = GetDate(beginTime) + "[FFFFFF] "+StringInfo.getString(StringInfo.STR_MIDDLE)+" [-]" + GetDate(endTime);
        m_activityDesc = desc;
        m_prizeInfoList = list;
        m_activityId = id;
        m_bizType = type;
        m_isReal = isReal;
        ResourceLoader.GetInstance().GetIconById(iconId, m_activityIcon);
        
    }

    /// <summary>
    /// Used when targetNum is 0; it does not touch the progress label, which AwardLayer hides
    /// through ActivityDoingStatus.
    /// </summary>
    public void SetActivityItem(string name, long beginTime, long endTime, string desc, List<PrizeInfo> list, int id, byte type, int iconId,int isReal) {
        m_activityName.text = name;
        m_activityDate = GetDate(beginTime) + "[FFFFFF]"+ StringInfo.getString(StringInfo.STR_MIDDLE) + "[-]" + GetDate(endTime);
        m_activityDesc = desc;
        m_prizeInfoList = list;
        m_activityId = id;
        m_bizType = type;
        m_isReal = isReal;
        ResourceLoader.GetInstance().GetIconById(iconId, m_activityIcon);

    }

    /// <summary>
    /// Pads to two digits: 7 gives "07", 12 stays "12".
    /// </summary>
    string GetXXFormat(long data) {
        if (data >= 10) {
            return string.Empty + data;
        }
        return "0" + data;
    }

    /// <summary>
    /// time is in milliseconds since the Unix epoch. A tick is 100 ns, so multiplying by 10000
    /// gives ticks: 86,400,000 becomes 1970-01-02 00:00. The DateTime is of unspecified kind, so
    /// ToLocalTime treats it as UTC. The result is "MM/dd HH:mm" with no year.
    /// </summary>
    string GetDate(long time)
    {
        System.DateTime startTime = new System.DateTime(1970, 1, 1);//固定，不用修改
        long t = startTime.Ticks;
        System.DateTime ttt = new System.DateTime(t + time * 10000);  //time是go的时间戳
        ttt = ttt.ToLocalTime();

        string ret = GetXXFormat(ttt.Month) + "/" + GetXXFormat(ttt.Day) + " " + GetXXFormat(ttt.Hour) + ":" + GetXXFormat(ttt.Minute);
        return ret;
    }

    /// <summary>
    /// Hides the progress label for status 0 and 1 and shows it for any other value.
    /// </summary>
    void ShowOrHideProcess(int mark) {
        //进行中的
        if (mark == 0 || mark == 1) {
            m_activityProcess.gameObject.SetActive(false);
        } else {
            m_activityProcess.gameObject.SetActive(true);
        }
    }

    
}

/// <summary>
/// Panel that fetches and lists activities, shows their details and handles prize claims and the
/// dialogs that follow.
/// </summary>
public class AwardLayer : BackDeal {

    
    /// <summary>
    /// Points at ActivityData's list and is replaced on every rebuild.
    /// </summary>
    List<ActivitiesInfo> m_activitiesInfoList = null;
    public GameObject m_ActivityDetail = null;
    //领取实物奖励的界面
    public GameObject m_takeReal = null;
    public UILabel CurrentActivityNum = null;
    public Transform m_ActivityParent = null;
    public Transform m_PrizeParent = null;
    public UILabel m_ActivityDesc = null;
    public UILabel m_ActivityDate = null;
    public UILabel m_ActivityPrize = null;//奖励文字

    /// <summary>
    /// These fields keep the last receive reply's dialog setup between the reply and OnCloseDialog;
    /// levelUpInfo is applied only when the dialog closes.
    /// </summary>
    private List<DialogIconDefine> prizeIconList;
    private DialogBtnDefine okBtn;
    private DialogBtnDefine cancelBtn;
    private PlayerUpgradeInfo levelUpInfo;

    //当前的活动数量
    public UILabel m_currentNum1 = null;
    public UILabel m_currentNum2 = null;

    //活动详情标题
    public UILabel m_detailTitle = null;

    //活动时间标题
    public UILabel m_time = null;
    //活动内容
    public UILabel m_content = null;
    //奖励
    public UILabel m_prize = null;

    /// <summary>
    /// Row size and origin given to GetListItemPosition, laid out in a single column.
    /// </summary>
    int m_activityItemWidth = 368;
    int m_activityItemHeight = 100;
    Vector3 m_activityItemPos = new Vector3(0, 5, -1);

    /// <summary>
    /// Each time the panel is shown, the labels are localized and both popups start hidden; this
    /// does not request the list.
    /// </summary>
    void OnEnable() {
        InitUIText();
        m_ActivityDetail.SetActive(false);
        m_takeReal.SetActive(false);
    }
    //初始化UI上的文字
    void InitUIText() {
        m_currentNum1.text = StringInfo.getString(StringInfo.STR_ACTIVITY_CURRENT_NUM_1);
        m_currentNum2.text = StringInfo.getString(StringInfo.STR_ACTIVITY_CURRENT_NUM_2);
        m_detailTitle.text = StringInfo.getString(StringInfo.STR_ACTIVITY_DETAIL_TITLE);
        m_time.text = StringInfo.getString(StringInfo.STR_ACTIVITY_TIME);
        m_content.text = StringInfo.getString(StringInfo.STR_ACTIVITY_CONTENT);
        m_prize.text = StringInfo.getString(StringInfo.STR_ACTIVITY_PRIZE);
    }
    /// <summary>
    /// The back key only closes an open detail panel; otherwise it does nothing here.
    /// </summary>
    public override void DealBackKey() {
        if (m_ActivityDetail.activeSelf) {
            OnDetailCloseButtonClick();
        } 
    }
    /// <summary>
    /// 获取活动列表
    /// </summary>
    void SendAcitivityRequest() {
        // The reply comes back to onNetworkResponse as code 221127, which hides the waiting
        // indicator shown below.
        GetActivitiesInfoReq sendMessage = new GetActivitiesInfoReq();
        sendMessage.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        sendMessage.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, sendMessage, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    void OnDestroy() {
        BackDealManager.getInstance().Del(this);
    }

 

    /// <summary>
    /// Adds rows without removing old ones, so callers destroy m_ActivityParent's children first,
    /// as OnCloseDialog does.
    /// </summary>
    public void GetActivityListInfoByLocal() {
        m_activitiesInfoList = new List<ActivitiesInfo>();
        m_activitiesInfoList = ActivityData.getInstance().GetActivitiesInfoList();
        CurrentActivityNum.text = m_activitiesInfoList.Count.ToString();//显示当前的活动数量
        for (int i = 0; i < m_activitiesInfoList.Count; ++i) {
            // Position of row i in one column, spaced by the item width and height.
            Vector3 itemPosition = CommonFunc.GetListItemPosition(m_activityItemPos, 1, i, m_activityItemWidth, m_activityItemHeight);
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Award/AwardItem", m_ActivityParent, itemPosition);
            AwardItem scritp = item.GetComponent<AwardItem>();

            // Links the row to the parent's draggable panel so that dragging a row scrolls the
            // list.
            UIDragPanelContents panelContent = item.GetComponent<UIDragPanelContents>();
            panelContent.draggablePanel = m_ActivityParent.GetComponent<UIDraggablePanel>();

            //设置按钮的文字
            scritp.SetButtonText();

            // A nonzero target gets the progress overload and a state from the status; a target of
            // 0 always gets the "doing" state.
            if (m_activitiesInfoList[i].targetNum != 0) {
                scritp.SetActivityItem(m_activitiesInfoList[i].activitiesName, m_activitiesInfoList[i].currentProcess, m_activitiesInfoList[i].targetNum, m_activitiesInfoList[i].beginTime,
                    m_activitiesInfoList[i].endTime, m_activitiesInfoList[i].activitiesDesc, m_activitiesInfoList[i].prizeInfoList, m_activitiesInfoList[i].activitiesId,
                    m_activitiesInfoList[i].bizType, m_activitiesInfoList[i].activitiesIcon,m_activitiesInfoList[i].isReal, m_activitiesInfoList[i].activitiesStatus);
                switch (m_activitiesInfoList[i].activitiesStatus) {
                    case -1://进行中
                        ActivityEnableStatus(scritp);
                        break;
                    case 0://已完成,未领取
                        ActivityNotGetStatus(scritp);
                        // Only a claimable row routes its button's message to this layer, where
                        // OnGetPrize finds the row through the button's parent.
                        UIButtonMessage btnMsg = scritp.m_notGet.GetComponent<UIButtonMessage>();
                        btnMsg.target = this.gameObject;
                        break;
                    case 1://已完成，已经领取
                        ActivityGetStatus(scritp);
                        break;
                    default:
                        break;
                    
                }
                scritp.m_activityProcess.gameObject.SetActive(true);
            } else {
                scritp.SetActivityItem(m_activitiesInfoList[i].activitiesName, m_activitiesInfoList[i].beginTime, m_activitiesInfoList[i].endTime
                    , m_activitiesInfoList[i].activitiesDesc, m_activitiesInfoList[i].prizeInfoList, 
                    m_activitiesInfoList[i].activitiesId, m_activitiesInfoList[i].bizType, m_activitiesInfoList[i].activitiesIcon,m_activitiesInfoList[i].isReal);
                ActivityDoingStatus(scritp);
            }

            // Routes the row's own click to this layer, which opens the detail view.
            UIButtonMessage itemBtnMsg = item.GetComponent<UIButtonMessage>();
            itemBtnMsg.target = this.gameObject;
        }
    }
    /// <summary>
    /// 网络请求返回处理
    /// </summary>
    /// <param name="errorType"></param>
    /// <param name="msg"></param>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) {
        // On success the reply code picks the handler: 221127 is the list and 221124 is a claim.
        if (errorType == JR_NetContants.MessageError.NONE) {
            switch (msg.head.code) {
                //获取活动列表
                case 221127:
                    Waiting.HideWaiting();
                    GetActivitiesInfoResp resp1 = (GetActivitiesInfoResp)msg.message;
                    if (resp1.errorCode == 0) {
                        // The list is stored before the rebuild because GetActivityListInfoByLocal
                        // reads it back from ActivityData.
                        ActivityData.getInstance().SetActivitiesInfoList(resp1.activitiesInfoList);
                        ActivityData.getInstance().SetShowCanReceiveAwardFlag();
                        GetActivityListInfoByLocal();
                    } else {
                        Toast.showToast(resp1.errorMessage, ToastConfig.ToastShowLength.longLen);
                    }
                    break;
                //领取奖励请求
                case 221124:
                    Waiting.HideWaiting();
                    ReceivePrizeResp resp2 = (ReceivePrizeResp)msg.message;
                    if (resp2.errorCode == 0) {

                        // A fresh icon list holds only goods with isShow == 1.
                        prizeIconList = new List<DialogIconDefine>();
                        //先遍历添加个奖励的物品
                        for (int index = 0; index < resp2.goodsInfoList.Count; ++index) {
                            if (resp2.goodsInfoList[index].isShow == 1) {
                                DialogIconDefine _icon = new DialogIconDefine();
                                _icon.IconId = resp2.goodsInfoList[index].goodsIcon;
                                _icon.Number = resp2.goodsInfoList[index].goodsNum;
                                _icon.name = resp2.goodsInfoList[index].goodsName;
                                prizeIconList.Add(_icon);
                            }
                        }


                        // Both buttons call OnCloseDialog, which applies the experience and
                        // refreshes the list.
                        okBtn = new DialogBtnDefine();
                        okBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);
                        okBtn.ClickBtnListener = this.gameObject;
                        okBtn.ClickFuncName = "OnCloseDialog";
                        okBtn.closeDialog = true;
                        cancelBtn = new DialogBtnDefine();
                        cancelBtn.ClickBtnListener = this.gameObject;
                        cancelBtn.ClickFuncName = "OnCloseDialog";
                        cancelBtn.closeDialog = true;

                        // The new instance is replaced at once by the reply's upgrade info.
                        levelUpInfo = new PlayerUpgradeInfo();
                        levelUpInfo = resp2.upgradeInfo;
                        // If no goods are marked to show, a text dialog lists every good instead,
                        // one per line, such as "name×2".
                        if (prizeIconList.Count > 0) {
                            DialogManager.showIconListDialog(StringInfo.getString(StringInfo.STR_ACTIVITY_GET_PRIZE_TIP), okBtn, cancelBtn, prizeIconList);
                        } else {
                            //如果有其他的物品
                            string str = StringInfo.getString(StringInfo.STR_ACTIVITY_GET_PRIZE_TIP) + "\n";
                            for (int i = 0; i < resp2.goodsInfoList.Count; ++i) {
                                str += resp2.goodsInfoList[i].goodsName + "×" + resp2.goodsInfoList[i].goodsNum + "\n";
                            }
                            DialogManager.showOneBtnTextDialog(str, okBtn);
                        }
                        // Balances change right away; level and experience change only when the
                        // dialog is closed.
                        UserData.GetInstance().ChangeUserBalance(resp2.balanceInfoList);
                    } else {
                        Toast.showToast(resp2.errorMessage, ToastConfig.ToastShowLength.longLen);
                    }


                    break;
                default:
                    break;
            }
        } else {

            //先取消等待
            switch (msg.head.code) {
                case 121127:
                    Waiting.HideWaiting();
                    break;
                case 121124:
                    Waiting.HideWaiting();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Copies the level fields into the stored player info and writes it back; isUpgrade == 1 also
    /// shows the level-up tip.
    /// </summary>
    void ChangeUserExp(PlayerUpgradeInfo info) {
        PlayerInfo user =  UserData.GetInstance().GetPlayerInfo();

        user.level = info.level;
        user.exp = info.exp;
        user.expGap = info.expGap;
        user.effortExp = info.effortExp;
        user.maxhp = info.maxHp;

        UserData.GetInstance().SetPlayerInfo(user);

        //如果要升级
        if (info.isUpgrade == 1) {
            CommonFunc.showLevelUpTip(info);
        }
    }

    /// <summary>
    /// 已经领取过了，设置成灰色
    /// </summary>
    /// <param name="activityItem"></param>
    void ActivityGetStatus(AwardItem activityItem) {
        activityItem.m_get.SetActive(true);
        activityItem.m_notGet.SetActive(false);//如果领取过了就将这个按钮设置成灰色
        activityItem.m_enable.SetActive(false);
        activityItem.m_doing.SetActive(false);
    }
    void ActivityNotGetStatus(AwardItem activityItem) {
        activityItem.m_get.SetActive(false);
        activityItem.m_notGet.SetActive(true);
        activityItem.m_enable.SetActive(false);
        activityItem.m_doing.SetActive(false);
    }
    void ActivityEnableStatus(AwardItem activityItem) {
        activityItem.m_get.SetActive(false);
        activityItem.m_notGet.SetActive(false);
        activityItem.m_enable.SetActive(true);
        activityItem.m_doing.SetActive(false);
    }
    /// <summary>
    /// The doing state also hides the progress label, since these rows have no target.
    /// </summary>
    void ActivityDoingStatus(AwardItem activityItem) {
        activityItem.m_get.SetActive(false);
        activityItem.m_notGet.SetActive(false);
        activityItem.m_enable.SetActive(false);
        activityItem.m_doing.SetActive(true);
        activityItem.m_activityProcess.gameObject.SetActive(false);
    }
    /// <summary>
    /// 弹出查看活动的详细内容
    /// </summary>
    /// <param name="item"></param>
    void OnActivityItem(GameObject item) {
        m_ActivityDetail.SetActive(true);
        AwardItem script = item.GetComponent<AwardItem>();
        //显示活动详情
        m_ActivityDesc.text = script.m_activityDesc;
        //显示时间
        m_ActivityDate.text = script.m_activityDate;
        //设置是否显示奖励的文字提示
        if (script.m_prizeInfoList.Count == 0) {
            m_ActivityPrize.gameObject.SetActive(false);
        } else {
            m_ActivityPrize.gameObject.SetActive(true);
        }

        for (int i = 0; i < script.m_prizeInfoList.Count; ++i) {
            GameObject prize = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Award/AwardPrizeNode", m_PrizeParent, Vector3.zero);
            AwardPrizeNode s = prize.GetComponent<AwardPrizeNode>();
            s.SetPrizeItem(script.m_prizeInfoList[i].prizeName, script.m_prizeInfoList[i].prizeNum, script.m_prizeInfoList[i].prizeSmallIconId);
            m_PrizeParent.GetComponent<UIGrid>().Reposition();
        }
    }
    /// <summary>
    /// //关闭按钮
    /// </summary>
    void OnDetailCloseButtonClick() {
        // Destroying the prize nodes keeps the next opening from stacking a second set.
        m_ActivityDetail.SetActive(false);
        CommonFunc.DestroyAllChild(m_PrizeParent);
    }
    /// <summary>
    /// 领取按钮
    /// </summary>
    /// <param name="item"></param>
    void OnGetPrize(GameObject item) {

        //请求送奖接口
        AwardItem scrip = item.transform.parent.GetComponent<AwardItem>();

        // The clicked button is a child of the row, so the row's data comes from the button's
        // parent.
        if (scrip.m_isReal == 0) {//虚拟奖品
            // The reply arrives in onNetworkResponse as code 221124.
            ReceivePrizeReq sendMessage = new ReceivePrizeReq();
            sendMessage.slient = false;
            sendMessage.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
            sendMessage.token = UserData.GetInstance().GetPlayerInfoToken();
            sendMessage.bizId = scrip.m_activityId;
            sendMessage.bizType = scrip.m_bizType;
            NetWorkManager.getInstance().sendRequest(20, sendMessage, onNetworkResponse);
            Waiting.ShowWaiting();
        } else {//实物奖品
            // A real prize opens the contact panel and gives it this layer and the row's bizType
            // and id. The tip lists each prize as "name x N,".
            m_takeReal.SetActive(true);
            ComfirmReal confirm = m_takeReal.gameObject.GetComponent<ComfirmReal>();
            confirm.m_activityLayer = this;
            //领取实物，弹出领取提示 恭喜您参加[测试二]获得了[台式改良鱼缸]，请留下您的联系方式，我们的工作人员将在七日之内联系您。
            string tip = "恭喜您参加" + scrip.m_activityName.text + "获得了";
            for (int i = 0; i < scrip.m_prizeInfoList.Count; ++i) {
                tip += scrip.m_prizeInfoList[i].prizeName +"x"+scrip.m_prizeInfoList[i].prizeNum+",";
            }
            tip += "请留下您的联系方式，我们的工作人员将在7日之内联系您。";
            
            confirm.SetTip(tip, scrip.m_bizType, scrip.m_activityId);
        }
    }
    /// <summary>
    /// Order matters: the experience is applied, the old rows are destroyed, and then the list is
    /// requested again, because the rebuild adds rows without clearing them.
    /// </summary>
    public void OnCloseDialog() {
       
        ChangeUserExp(levelUpInfo);
        CommonFunc.DestroyAllChild(m_ActivityParent);
        SendAcitivityRequest();
        
    }

    //实物的返回
    public void OnCloseDialog2() {

        CommonFunc.DestroyAllChild(m_ActivityParent);
        SendAcitivityRequest();
    }
}
