/*
 * One row in the task window's list, filled from a TaskInfo by initTaskItem. The task status picks
 * which handler the option button sends to. OnDoTask sets the shared CurrectInstanceInfo and opens
 * or refreshes the stage map, while OnGetReward submits the task to the server. A successful reply
 * updates experience and balances and hands the new task lists back to the owning QuestTask for a
 * rebuild.
 */
using UnityEngine;
using TaltaNex.Network;

public class TaskItem : MonoBehaviour
{
    private QuestTask taskManager;
    private TaskInfo currentTaskInfo;
    public UILabel No;
    public UILabel taskName;
    public UILabel taskDescription;
    public UILabel taskReward;
    public UIButtonMessage optionButton;
    public UILabel m_over;
    
    /// <summary>
    /// Instance target for an unfinished task; it is null when UserTaskData has none for the task
    /// id, which keeps the go button hidden.
    /// </summary>
    private const_task currentTaskAchieve;

    public virtual void initTaskItem(TaskInfo info, int index, QuestTask manager)
    {
        this.taskManager = manager;
        this.currentTaskInfo = info;
        // Rows are numbered from 1, so index 0 shows "1".
        No.text = (index + 1).ToString();
        taskName.text = info.taskName;
        taskDescription.text = info.taskDesc + "  [ffff00](" + info.process + ")[-]";
        string rewardDesc = string.Empty;
        for (int i = 0; i < info.prize.Count; i++)
        {
            // Example: prizes Gold 100 and Gem 5 give "Gold x100 ;  Gem x5 ;  ", with the trailing
            // separator included.
            rewardDesc += info.prize[i].prizeName + " x" + info.prize[i].prizeNum + " ;  ";
        }
        taskReward.text = rewardDesc;
                
        // Statuses 1, 2 and 3 each set the button and the done label; any other status leaves them
        // as the prefab had them.
        if (info.taskStatus == 1)
        {
            // the task is not finished
			this.m_over.gameObject.SetActive(false);
			currentTaskAchieve = UserTaskData.GetInstance().getInstanceTask(info.taskId);
			if(currentTaskAchieve == null)
			{
				optionButton.gameObject.SetActive(false);
			}else{
				optionButton.gameObject.SetActive(true);
                optionButton.GetComponentInChildren<UISprite>().spriteName = "Task_Go";
                // UIButtonMessage calls the method named here by message, so this string chooses
                // between OnDoTask and OnGetReward.
                optionButton.functionName = "OnDoTask";
			}
            
        }
        else if (info.taskStatus == 2)
        {
            this.m_over.gameObject.SetActive(false);
            optionButton.GetComponentInChildren<UISprite>().spriteName = "Task_Gain";
            optionButton.functionName = "OnGetReward";
        }
        else if (info.taskStatus == 3)
        {
            optionButton.gameObject.SetActive(false);
            m_over.gameObject.SetActive(true);
        }
    }

    void OnDoTask ()
    {
		if(currentTaskAchieve == null)
		{
			return;
		}
		int instanceId = currentTaskAchieve.instance_id;
		int stageId = currentTaskAchieve.stage_id;
		int mode = currentTaskAchieve.instance_mode;
		// On the furthest cleared instance, the stage is capped one past the last cleared stage.
		// For example, task stage 5 with stage 2 cleared opens stage 3.
		if(instanceId == UserInstanceData.GetInstance().GetMaxClearInstanceId())
		{
			stageId = Mathf.Min (stageId, UserInstanceData.GetInstance().getMaxClearStageId()+1);
		}
		
		CurrectInstanceInfo.getInstance().InstanceGroupInfo = PersistenceGameData.GetInstance().GetInstanceGroupInfo(currentTaskAchieve.instance_group_id);
		CurrectInstanceInfo.getInstance().InstanceInfo = PersistenceGameData.GetInstance().GetInstanceInfo(instanceId, mode);
		CurrectInstanceInfo.getInstance().StageInfo = PersistenceGameData.GetInstance().GetStageInfo(instanceId, stageId, mode);
		CurrectInstanceInfo.getInstance().Mode = mode;
		
		// When already in the instance scene, this closes the task window and redraws the existing
		// stage map instead of reloading the scene.
		if (Application.loadedLevelName == "InstanceScene") {
			StageMap stageMap = (StageMap)FindObjectOfType(typeof(StageMap));
			if (stageMap) {
				taskManager.OnExitClicked ();
				stageMap.refreshStageMap();
			}
		} else {
			CurrectInstanceInfo.getInstance().ShowTaskStage = true;
			CommonFunc.LoadNewLevel("InstanceScene");
		}
    }

    void OnGetReward()
    {
        Waiting.ShowWaiting();
        SubmitTaskAwardReq req = new SubmitTaskAwardReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.taskId = currentTaskInfo.taskId;
        req.taskType = currentTaskInfo.taskType;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }

    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            // The waiting overlay is hidden for any delivered reply, before the reply code is
            // checked.
            Waiting.HideWaiting();
            if (msg.head.code == 221031)
            {
                SubmitTaskAwardResp resp = (SubmitTaskAwardResp)msg.message;
                if (resp.errorCode == ErrorCode.ERROR_CODE_NO_ERROR)
                {
					Camera cam = NGUITools.FindInParents<Camera> (gameObject);
					GuideManager.getInstance().AddStep(cam);
                    SoundPlayer.getInstance().playSoundEffectById(15);
                    // Hands the refreshed lists to the owning window, which stores them and
                    // rebuilds its grid.
                    this.taskManager.initTaskList(resp.taskInfo, resp.dailyTaskInfoList);
                    
                    this.checkLevelUp(resp.upgradeInfo);
                    foreach(var balance in resp.balanceInfo)
                    {
                        UserData.GetInstance().ChangeUserBalance(balance);
                    }
					
					Toast.showToast (StringInfo.getString(StringInfo.STR_SUBMIT_SUC), ToastConfig.ToastShowLength.shortLen);
                }
                else
                {
					GuideManager.getInstance().EndGuid();
                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                }
            }
        }
        else
        {
            Waiting.HideWaiting();
        }          
    }

    /// <summary>
    /// Experience values are always copied. Level, exp gap and max HP are copied only when
    /// isUpgrade is 1, after the level-up tip is shown, and the edited PlayerInfo is then stored
    /// back.
    /// </summary>
    private void checkLevelUp(PlayerUpgradeInfo info)
    {
        PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();
        playerInfo.effortExp = info.effortExp;
        playerInfo.exp = info.exp;
        if (info.isUpgrade == 1)
        {
            CommonFunc.showLevelUpTip(info);
            playerInfo.level = info.level;
            playerInfo.expGap = info.expGap;
            playerInfo.maxhp = (short)info.maxHp;
        }

        UserData.GetInstance().SetPlayerInfo(playerInfo);
    }
}
