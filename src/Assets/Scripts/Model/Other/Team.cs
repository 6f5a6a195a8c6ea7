/*
 * Runs the team editing screen. Start creates the PlantArray prefab, hands its
 * ManageArrayAndProperty the shared UI pieces and a camera, and fills it from the stored array,
 * property slots and owned plants. OnConfirmArrayClicked snapshots the edited array and five
 * property slots and sends a reset request. Only the success reply writes those snapshots to
 * UserInstanceData and raises fightValueChange. Leaving with unsaved edits shows an exit-or-save
 * dialog and sets isWaiting_exit, so a later successful save also closes the screen. While a guide
 * runs, exactly two plants must be in the array.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class Team : BackDeal
{
    public List<Camera> m_cameraList;
    public UILabel m_powerNum;
    public UILabel m_tip;
    /// <summary>
    /// Snapshots built in OnConfirmArrayClicked; they are written to UserInstanceData only when the
    /// reset reply succeeds.
    /// </summary>
    List<PlayerArrayInfo> currentArrayInfo;
    List<PlayerPropertyArray> currentPropertyInfo;
    /// <summary>
    /// Set when the unsaved-changes dialog is shown, so that a successful save then closes the
    /// layer.
    /// </summary>
    bool isWaiting_exit = false;

    public Transform m_plantArrayParent;
    public GameObject m_array;

    public ManageArrayAndProperty m_manageArrayAndProperty;

    public delegate void TeamCloseNotify();
    /// <summary>
    /// Raised on close and then cleared, so its handlers run at most once.
    /// </summary>
    public event TeamCloseNotify m_teamCloseNotify;

    public delegate void CallTeamNotify(Team team);
    /// <summary>
    /// Raised on close with this instance; unlike m_teamCloseNotify it is not cleared.
    /// </summary>
    public event CallTeamNotify callTeamNotify;

    public delegate void FightValueChange(int fight);
    /// <summary>
    /// Raised after a successful save with the manager's total fight value.
    /// </summary>
    public event FightValueChange fightValueChange;

    void Awake()
    {
#region 层级
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
#endregion
    }

    // Use this for initialization
    void Start()
    {
        BackDealManager.getInstance().Add(this);

        // The prefab sits at z -10 under m_plantArrayParent. Its manager receives the array
        // object, the tip object and the first camera, so m_cameraList must not be empty.
        GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/Common/TeamLayer/PlantArray", m_plantArrayParent, new Vector3(0,0,-10));
        m_manageArrayAndProperty = go.GetComponent<ManageArrayAndProperty>();
        m_manageArrayAndProperty.m_array = m_array;
        m_manageArrayAndProperty.m_bottomTip = m_tip.gameObject;
        // Removed again in OnDestroy.
        m_manageArrayAndProperty.m_plantArrayChange += PlantArrayChange;
        m_manageArrayAndProperty.mCamera = m_cameraList[0];

        // Init must run after the manager is wired, because it reads the manager's sub-parts.
        Init();
    }

    /// <summary>
    /// A power of -1 keeps the shown power and an empty tip keeps the shown tip, so the manager can
    /// update either one alone.
    /// </summary>
    void PlantArrayChange(int totalPowerNum, string tip)
    {
        if (totalPowerNum != -1)
        {
            m_powerNum.text = totalPowerNum.ToString();
        }
        if (tip != string.Empty)
        {
            m_tip.text = tip;
        }
    }

    void Init()
    {
        List<PlayerArrayInfo> arrayList = UserInstanceData.GetInstance().GetPlayerArray();
        m_manageArrayAndProperty.m_managePlantArrayEx.initPlantArray(arrayList, 3);

        List<PlayerPropertyArray> propertyList = UserInstanceData.GetInstance().GetPlayerProperty();
        m_manageArrayAndProperty.m_managePlantProperty.initPlantProperty(propertyList);
        // Confirm on the property part is routed here; CloseTeamLayer removes the route.
        m_manageArrayAndProperty.m_managePlantProperty.addNotify(OnConfirmArrayClicked);

        List<user_plant> plantList = SpriteHouseData.GetInstance().GetPlantList();
        m_manageArrayAndProperty.m_manageOwnedPlant.initOwnedPlant(plantList, null, arrayList, propertyList, m_manageArrayAndProperty);

        GuideManager.getInstance().AddStep(m_cameraList);
    }

    /// <summary>
    /// Blocks only while a guide is active and the array does not hold exactly 2 plants; in that
    /// case it toasts and returns false.
    /// </summary>
    bool checkGuideState(List<PlayerArrayInfo> arrayInfo)
    {
        if (GuideManager.getInstance().IsGuidingState() 
			&& arrayInfo.Count != 2)
        {
            Toast.showToast("请出战2只宠物.", ToastConfig.ToastShowLength.shortLen);
            return false;
        }
        return true;
    }

    void OnConfirmArrayClicked()
    {
        List<PlayerArrayInfo> newArrayInfo = m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo();
        List<PlayerPropertyArray> newPropertyInfo = m_manageArrayAndProperty.m_managePlantProperty.getPlantPropertyInfo();

        // A null array from the manager is reported as a reset failure and nothing is sent.
        if (newArrayInfo == null)
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_RESET_FAIL), ToastConfig.ToastShowLength.minddleLen);
        }
        else if (checkGuideState(newArrayInfo))
        {
            // New objects carry only plant id and position, so later edits in the manager do not
            // alter this snapshot.
            currentArrayInfo = new List<PlayerArrayInfo>(newArrayInfo.Count);
            foreach (PlayerArrayInfo info in newArrayInfo)
            {
                PlayerArrayInfo infoNew = new PlayerArrayInfo();
                infoNew.player_plant_id = info.player_plant_id;
                infoNew.array_pos = info.array_pos;
                currentArrayInfo.Add(infoNew);
            }
			// Always five slots with types 1 to 5. Each slot takes its level from stored data and,
			// if an edited entry has the same type, that entry's plant and level; otherwise it
			// keeps an empty plant id. If only type 2 was edited, slots 1, 3, 4 and 5 get empty
			// ids and stored levels.
			currentPropertyInfo = new List<PlayerPropertyArray>(5);
            for (int i = 0; i < 5; i++)
            {
                PlayerPropertyArray info = new PlayerPropertyArray();
                info.playerPlantId = string.Empty;
                info.arrayType = (byte)(i + 1);

                foreach (PlayerPropertyArray infoCur in UserInstanceData.GetInstance().GetPlayerProperty())
                {
                    if (info.arrayType == infoCur.arrayType)
                    {
                        info.arrayLevel = infoCur.arrayLevel;
                    }
                }

                foreach (PlayerPropertyArray infoNew1 in newPropertyInfo)
                {
                    if (info.arrayType == infoNew1.arrayType)
                    {
                        info.playerPlantId = infoNew1.playerPlantId;
                        info.arrayLevel = infoNew1.arrayLevel;
                    }
                }
                currentPropertyInfo.Add(info);
            }
            // The edited lists themselves are sent, while the snapshots wait for the reply.
            SendResetPlayerArrayReq(newArrayInfo, newPropertyInfo);
        }
    }

    /// <summary>
    /// Sends the array list as given, plus exactly five property entries of types 1 to 5. Each
    /// entry takes the plant id of the last matching entry in propertyInfo, or an empty id if there
    /// is none.
    /// </summary>
    void SendResetPlayerArrayReq(List<PlayerArrayInfo> arrayInfo, List<PlayerPropertyArray> propertyInfo)
    {
        Waiting.ShowWaiting();
        ResetFightProArrayReq requestMsg = new ResetFightProArrayReq();
        requestMsg.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        requestMsg.token = UserData.GetInstance().GetPlayerInfoToken();
        requestMsg.palyerArrayInfoList = arrayInfo;

		int totalType = 5;
        requestMsg.propertyArrayPlantList = new List<PropertyArrayPlant>();
        for (int i = 0; i < totalType; i++)
        {
            PropertyArrayPlant arrayPlant = new PropertyArrayPlant();
            arrayPlant.arrayType = (byte)(i + 1);
            arrayPlant.playerPlantId = string.Empty;
            foreach (PlayerPropertyArray info in propertyInfo)
            {
                if (arrayPlant.arrayType == info.arrayType)
                {
                    arrayPlant.playerPlantId = info.playerPlantId;
                }
            }
            requestMsg.propertyArrayPlantList.Add(arrayPlant);
        }

        NetWorkManager.getInstance().sendRequest(20, requestMsg, onNetworkResponse);
    }

    /// <summary>
    /// Serves only the reset request, so the reply is cast directly. A server error ends the guide
    /// and toasts the message. Success stores the snapshots, raises fightValueChange, advances the
    /// guide, toasts, and closes if the exit dialog was shown.
    /// </summary>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NoError)
        {
            Waiting.HideWaiting();
            ResetFightProArrayResp responseMsg = (ResetFightProArrayResp)msg.message;

            if (responseMsg.errorCode != 0)
            {
                GuideManager.getInstance().EndGuid();
                Toast.showToast(responseMsg.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                UserInstanceData.GetInstance().SetPlayerArrayAndProperty(currentArrayInfo, currentPropertyInfo, true);

                if (fightValueChange != null)
                {
                    fightValueChange(m_manageArrayAndProperty.getTotalFightValue());
                }

                GuideManager.getInstance().AddStep();
                Toast.showToast(StringInfo.getString(StringInfo.STR_RESET_SUC), ToastConfig.ToastShowLength.shortLen);
                if (isWaiting_exit)
                {
                    CloseTeamLayer();
                }
            }
        }
        else
        {
            Waiting.HideWaiting();
        }
    }

    /// <summary>
    /// The guide check uses the stored array, not the edited one. With edits pending it shows a
    /// dialog whose save button calls OnConfirmArrayClicked and whose exit button calls
    /// CloseTeamLayer; the save definition is passed first. With no edits it closes at once.
    /// </summary>
    void OnExitClicked()
    {
        if (checkGuideState(UserInstanceData.GetInstance().GetPlayerArray()))
        {
            if (checkArrayChange() || checkPropertyChange())
            {
                DialogBtnDefine leftDef = new DialogBtnDefine();
                leftDef.BtnText = StringInfo.getString(StringInfo.STR_EXIT);
                leftDef.ClickBtnListener = gameObject;
                leftDef.ClickFuncName = "CloseTeamLayer";

                DialogBtnDefine rightDef = new DialogBtnDefine();
                rightDef.BtnText = StringInfo.getString(StringInfo.STR_SAVE);
                rightDef.ClickBtnListener = gameObject;
                rightDef.ClickFuncName = "OnConfirmArrayClicked";
                rightDef.obj = gameObject;

                DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_EXIT_ALERT_2), rightDef, leftDef, null);
                isWaiting_exit = true;
            }
            else
            {
                CloseTeamLayer();
            }
        }
    }

    /// <summary>
    /// Clears the pending-exit flag and reruns the exit check, which shows the dialog and sets the
    /// flag again if edits are still pending.
    /// </summary>
    void OnCancelClicked()
    {
        isWaiting_exit = false;
        OnExitClicked();
    }

    public override void DealBackKey()
    {
        OnExitClicked();
    }

    void OnDestroy()
    {
        BackDealManager.getInstance().Del(this);
        // Guarded because Start may not have created the manager before destruction.
        if (m_manageArrayAndProperty != null)
        {
            m_manageArrayAndProperty.m_plantArrayChange -= PlantArrayChange;
        }
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }

    /// <summary>
    /// Notifies listeners, drops the confirm route on the property part and then destroys the
    /// layer; the manager must exist at this point.
    /// </summary>
    void CloseTeamLayer()
    {
        if (m_teamCloseNotify != null)
        {
            m_teamCloseNotify();
            m_teamCloseNotify = null;
        }
        if (callTeamNotify != null)
        {
            callTeamNotify(this);
        }

        m_manageArrayAndProperty.m_managePlantProperty.removeNotify(OnConfirmArrayClicked);
        Destroy(gameObject);
    }

    /// <summary>
    /// Missing data on either side counts as no change. Otherwise a different count, an old plant
    /// absent from the new list, or an old plant at a new position counts as change: old A@1,B@2
    /// against new A@1,B@3 returns true at B.
    /// </summary>
    bool checkArrayChange()
    {
        List<PlayerArrayInfo> oldArrayInfo = UserInstanceData.GetInstance().GetPlayerArray();
        List<PlayerArrayInfo> newArrayInfo = m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo();
        if (oldArrayInfo == null || newArrayInfo == null)
        {
            return false;
        }
        else
        {
            if (oldArrayInfo.Count != newArrayInfo.Count)
            {
                return true;
            }
            foreach (PlayerArrayInfo oldInfo in oldArrayInfo)
            {
                bool isContain = false;
                foreach (PlayerArrayInfo newInfo in newArrayInfo)
                {
                    if (oldInfo.player_plant_id == newInfo.player_plant_id)
                    {
                        isContain = true;
                        if (oldInfo.array_pos != newInfo.array_pos)
                        {
                            return true;
                        }
                    }
                }
                if (!isContain)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Rebuilds the edited slots as OnConfirmArrayClicked does, except that a matching edited entry
    /// replaces the slot object whole. Only plant ids are compared per type, so a level difference
    /// alone is not a change. An old entry whose type is outside 1 to 5 finds no match and counts
    /// as change.
    /// </summary>
    bool checkPropertyChange()
    {
        List<PlayerPropertyArray> oldPropertyInfo = UserInstanceData.GetInstance().GetPlayerProperty();
        List<PlayerPropertyArray> newPropertyInfo = new List<PlayerPropertyArray>();
        // newPropertyInfo was just created, so only a null stored list takes this branch.
        if (oldPropertyInfo == null || newPropertyInfo == null)
        {
            return false;
        }
        else
        {
            //拼接新的节灵台信息
            int allPropertyNum = 5;
            for (int i = 0; i < allPropertyNum; i++)
            {
                PlayerPropertyArray info = new PlayerPropertyArray();
                info.arrayType = (byte)(i + 1);
                info.playerPlantId = string.Empty;

                //设置等级
                foreach (PlayerPropertyArray oldInfo in oldPropertyInfo)
                {
                    if (info.arrayType == oldInfo.arrayType)
                    {
                        info.arrayLevel = oldInfo.arrayLevel;
                    }
                }

                //设置节灵台的宠物
                foreach (PlayerPropertyArray newInfo in m_manageArrayAndProperty.m_managePlantProperty.getPlantPropertyInfo())
                {
                    if (info.arrayType == newInfo.arrayType)
                    {
                        info = newInfo;
                    }
                }
                newPropertyInfo.Add(info);
            }


            //比较
            foreach (PlayerPropertyArray oldInfo in oldPropertyInfo)
            {
                bool isContain = false;
                foreach (PlayerPropertyArray newInfo in newPropertyInfo)
                {
                    if (oldInfo.arrayType == newInfo.arrayType)
                    {
                        isContain = true;
                        if (oldInfo.playerPlantId != newInfo.playerPlantId)
                        {
                            return true;
                        }
                    }
                }
                if (!isContain)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
