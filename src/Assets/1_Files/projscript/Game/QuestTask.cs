/*
 * Shows a task window whose grid lists either risk tasks or daily tasks. Start registers it for
 * the back key and a layer, requests the task lists from the server, and subscribes to
 * UserTaskData's flag notification, which OnDestroy removes again. The server reply, or a TaskItem
 * after a reward is claimed, passes both lists to initTaskList. initTaskList stores them in
 * UserTaskData and rebuilds the grid for whichever tab m_IsRiskTask selects.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

public class QuestTask :  BackDeal
{
    /// <summary>
    /// True shows the risk task tab and false the daily tab; CreateTaskList reads it on every
    /// rebuild.
    /// </summary>
    private bool m_IsRiskTask;
    public Transform taskListGrid;
    public Camera m_camera;
    public UIAtlas m_TaskAltas;
    public RequestButton m_dialyTaskRequestBtn;
    
    void Start ()
    {
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addOnSpeicalCommonLayer(this.gameObject, true);
        m_IsRiskTask = true;
        refreshDailyTaskStatus();
        requestTask();
        // Subscribed here and removed in OnDestroy, so the shared UserTaskData does not call back
        // into a destroyed window.
        UserTaskData.GetInstance().refreshTaskFlagNotify += refreshDailyTaskStatus;
    }
    
    /// <summary>
    /// Toggles the new-request marker on the daily task button from UserTaskData's flag. It runs at
    /// start, after each successful fetch, and on every flag notification.
    /// </summary>
    public void refreshDailyTaskStatus()
    {
        if (UserTaskData.GetInstance().CheckNeedDailyFlag())
        {
            m_dialyTaskRequestBtn.showNewRequest(true);
        }
        else
        {
            m_dialyTaskRequestBtn.showNewRequest(false);
        }
    }
    
    void OnDestroy ()
    {
        UserTaskData.GetInstance().refreshTaskFlagNotify -= refreshDailyTaskStatus;
        BackDealManager.getInstance().Del(this);
    }
    
    public override void DealBackKey()
    {
        OnExitClicked();
    }
    
    public void OnExitClicked ()
    {
        LayerManager.removeOnSpeicalCommonLayer(this.gameObject); 
        Destroy (this.gameObject);      
    }

    
    public void requestTask ()
    {
        // The waiting overlay is hidden again in onNetworkResponse.
        Waiting.ShowWaiting();
        GetTaskReq req = new GetTaskReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.taskType = 0;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }

    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            // Only a reply with this code is handled as the task list response.
            if (msg.head.code == 221030)
            {
                Waiting.HideWaiting();
                GetTaskResp resp = (GetTaskResp)msg.message;
                if (resp.errorCode == ErrorCode.ERROR_CODE_NO_ERROR)
                {
                    // Stores both lists and rebuilds the visible tab before the guide advances and
                    // the daily marker is refreshed.
                    initTaskList(resp.taskInfo, resp.dailyTaskInfoList);
                    GuideManager.getInstance().AddStep(m_camera); 
                    refreshDailyTaskStatus();
                }
                else
                {
					// On a server error the guide is ended and the server's message is shown.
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

    private void CreateRiskTaskList()
    {
        List<TaskInfo> taskList = UserTaskData.GetInstance().getRiskTaskList();
        // Clearing first means a null or empty list leaves the grid empty rather than still
        // showing the previous tab's items.
        CommonFunc.DestroyAllChild(taskListGrid);
        if (taskList == null)
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_GET_TASK_FAIL), ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        if (taskList.Count == 0) {
            Toast.showToast (StringInfo.getString (StringInfo.STR_NO_TASK), ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        // Creates one TaskItem prefab per task and passes it the task's zero-based position and
        // this window, so the item can trigger a rebuild later.
        for (int i = 0; i < taskList.Count; i++)
        {
            GameObject taskItem = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/TaskLayer/TaskItem", taskListGrid, Vector3.zero);
            taskItem.GetComponent<TaskItem>().initTaskItem(taskList[i], i, this);
        }
    }
    
    private void CreateDailyTaskList()
    {        	
        List<TaskInfo> taskList = UserTaskData.GetInstance().getDialyTaskList();
        CommonFunc.DestroyAllChild(taskListGrid);
        if (taskList.Count == 0) {
            Toast.showToast (StringInfo.getString (StringInfo.STR_NO_TASK), ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        for (int i = 0; i < taskList.Count; i++)
        {
            GameObject taskItem = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/TaskLayer/TaskDailyItem", taskListGrid, Vector3.zero);
            taskItem.GetComponent<TaskDailyItem>().initTaskItem(taskList[i], i, this);
        }   
    }
    
    private void CreateTaskList ()
    {
        if (m_IsRiskTask)
        {
            CreateRiskTaskList();
        }
        else {
            CreateDailyTaskList();
        }
        taskListGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void initTaskList(List<TaskInfo> info, List<TaskInfo> dailytTaskList)
    {
        UserTaskData.GetInstance().SetRiskTaskList(info);
        UserTaskData.GetInstance().SetDailyTaskList(dailytTaskList);        
        CreateTaskList();
    }

    /// <summary>
    /// Index 0 selects the risk tab and any other index selects the daily tab. The grid is then
    /// rebuilt from the lists already stored in UserTaskData, without a new request.
    /// </summary>
    void TaskTypeChange(int idx)
    {             
        if (idx == 0) {
            m_IsRiskTask = true;            
        } else {
            m_IsRiskTask = false;
        }
        CreateTaskList();
    }
}
