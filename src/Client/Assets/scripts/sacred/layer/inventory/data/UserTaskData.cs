/*
 * Keeps the player's adventure ("risk") and daily task lists as a singleton and derives red-dot
 * flags and a table of in-progress instance stage tasks from them. SetRiskTaskList and
 * SetDailyTaskList reorder the incoming list and rebuild that list's Hashtable and submit flag
 * through refreshInstanceTasks. TaskCompleted either raises the flags at once for completed ids or
 * defers some until checkCompleteToast, which removes them from the Hashtables. checkNeedNpcTalk
 * and CheckInstanceTask consult those Hashtables for the current stage. refreshTaskFlagNotify
 * subscribers are called after each refresh.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UserTaskData
{
    /// <summary>
    /// 副本关卡任务
    /// </summary>
    public const int INSTANCE_STAGE_TASK = 1;
    /// <summary>
    /// 采集材料任务
    /// </summary>
    public const int COLLECT_MATERIAL_TASK = 2;
    /// <summary>
    /// 研究技能任务
    /// </summary>
    public const int STUDY_SKILL_TASK = 3;
    /// <summary>
    /// 强化技能任务
    /// </summary>
    public const int UPGRADE_SKILL_TASK = 4;
    /// <summary>
    /// 幻化任务
    /// </summary>
    public const int PLANT_EVOLUTION_TASK = 5;
    /// <summary>
    /// 点金任务
    /// </summary>
    public const int GOLD_EXPLOIT_TASK = 6;

    /// <summary>
    /// 活动
    /// </summary>
    public const int ACTIVE = 7;

    /// <summary>
    /// 刷新精灵品质
    /// </summary>
    public const int REFRESH_PLANT_QUALITY = 8;

    /// <summary>
    /// 竞技场任务
    /// </summary>
    public const int PVP_CHALLENGE = 9;

    /// <summary>
    /// 邀请好友加入
    /// </summary>
    public const int INVITE_FRIEND = 10;
    /// <summary>
    /// 购买精灵背包仓库容量
    /// </summary>
    public const int BUY_CAPACITY = 11;
    /// <summary>
    /// 购买体力上限
    /// </summary>
    public const int BUY_HP = 12;
    /// <summary>
    /// 变成VIP
    /// </summary>
    public const int VIP = 13;
    /// <summary>
    /// 布阵       
    /// </summary>
    public const int PK_ARRAY_CHANGE = 14;
    /// <summary>
    /// 神器商店
    /// </summary>
    public const int BUY_PRODUCT = 15;
    /// <summary>
    /// 开采金矿
    /// </summary>
    public const int OPEN_GOLD_ORE = 16;
    /// <summary>
    /// 升级金矿
    /// </summary>
    public const int UPGRADE_GOLD_ORE = 17;
    /// <summary>
    /// 合成神器
    /// </summary>
    public const int COMPOSE_MATERIAL = 18;
    /// <summary>
    /// 刷新精灵资质
    /// </summary>
    public const int REFRESH_PLANT_APTITUDE = 19;
    /// <summary>
    /// 捕捉精灵
    /// </summary>
    public const int CATCH_PLANT = 20;
    /// <summary>
    /// 购买神器格子
    /// </summary>
    public const int BUY_MAGIC_REPO_GRID = 21;
    /// <summary>
    /// 累计获得星钻
    /// </summary>
    public const int COLLECT_STAR = 22;
    /// <summary>
    /// 塔任务
    /// </summary>
    public const int CHALLENGE_MYSTICAL_CAVE = 23;
    /// <summary>
    /// 精灵强化
    /// </summary>
	public const int STRENGTH_PLANT = 24;

    /// <summary>
    /// 世界BOSS挑战
    /// </summary>
    public const int PK_WORLD_BOSS = 27;
    /// <summary>
    /// 消耗体力
    /// </summary>
    public const int CONSUME_PHYSICAL = 28;
    /// <summary>
    /// 消耗钻石
    /// </summary>
    public const int DIAMOND_COST = 31;
    #region 常量定义

    /// <summary>
    /// 任务状态：进行中
    /// </summary>
    public const byte TASK_STATUS_DOING = 1;
    /// <summary>
    /// 任务状态：未提交
    /// </summary>
    public const byte TASK_STATUS_UNSUBMIT = 2;
    /// <summary>
    /// 任务状态：已提交
    /// </summary>
    public const byte TASK_STATUS_SUBMIT = 3;

    /// <summary>
    /// 类型：关卡开始
    /// </summary>
    public const int TALK_TYPE_START = 1;
    /// <summary>
    /// 类型：通关
    /// </summary>
    public const int TALK_TYPE_COMPLETE = 2;
    #endregion
    private static UserTaskData m_instance = null;
    public delegate void RefreshTaskFlagNotify();
    /// <summary>
    /// Raised at the end of every refreshInstanceTasks call, and in TaskCompleted when a tip is
    /// shown.
    /// </summary>
    public event RefreshTaskFlagNotify refreshTaskFlagNotify;

    /// <summary>
    /// 冒险任务列表
    /// </summary>
    private List<TaskInfo> m_RiskTaskList;
    /// <summary>
    /// 每日任务列表
    /// </summary>
    private List<TaskInfo> m_DailyTaskList;
	//副本可接冒险任务列表
	private Hashtable m_instanceRiskTasks;
	//副本可接每日任务列表
	private Hashtable m_instanceDialyTasks;
    //是否需要显示任务提交小红点
    private bool m_riskTaskNeedSubmit = false;
    /// <summary>
    /// This flag and the risk flag above are raised by refreshInstanceTasks when a list holds an
    /// unsubmitted task, and by TaskCompleted. Each is reset only when its list is set again.
    /// </summary>
    private bool m_dailyTaskNeedSubmit = false;

    /// <summary>
    /// Set by TaskCompleted when ids are held back. completedTaskIdStr collects those ids joined
    /// with commas until checkCompleteToast consumes and resets both fields.
    /// </summary>
    private bool delayTaskCompleted = false;
    private string completedTaskIdStr = null;

    /// <summary>
    /// The two Hashtables stay null until the matching list is first set, and getInstanceTask and
    /// CheckInstanceTask check for that.
    /// </summary>
    private UserTaskData()
    {
        m_DailyTaskList = new List<TaskInfo>();
        m_RiskTaskList = new List<TaskInfo>();
    }

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    public static UserTaskData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UserTaskData();
        }
        return m_instance;
    }

    /// <summary>
    /// 销毁实例
    /// </summary>
    public static void Destroy()
    {
        if (m_instance == null)
            return;

        Debug.Log("UserTaskData destroy");
        m_instance = null;
    }

    #region 任务信息

    /// <summary>
    /// 设置任务列表
    /// </summary>
    /// <param name="listInfo">List<TaskInfo></param>
    public void SetRiskTaskList(List<TaskInfo> listInfo)
    {
        // Sort builds a new list, so later changes to the caller's list are not seen here.
        // refreshContent 0 selects the risk branch of refreshInstanceTasks.
        m_RiskTaskList = Sort(listInfo);
		refreshInstanceTasks(null, 0);
    }

    /// <summary>
    /// 设置任务列表
    /// </summary>
    /// <param name="listInfo">List<TaskInfo></param>
    public void SetDailyTaskList(List<TaskInfo> listInfo)
    {
        // Same as the risk setter, except refreshContent 1 rebuilds the daily Hashtable and flag.
        m_DailyTaskList = Sort(listInfo);
		refreshInstanceTasks(null, 1);
    }

    /// <summary>
    /// Three passes give a stable order: unsubmitted tasks first, then in-progress, then submitted,
    /// each group keeping its input order. Tasks with any other status are dropped. Example:
    /// statuses [3,1,2,1] become [2,1,1,3].
    /// </summary>
    private List<TaskInfo> Sort(List<TaskInfo> infoList)
    {
        List<TaskInfo> newList = new List<TaskInfo>();
        for (int i = 0; i < infoList.Count; ++i)
        {
            if (infoList[i].taskStatus == TASK_STATUS_UNSUBMIT)
            {
                newList.Add(infoList[i]);
            }
        }
        for (int i = 0; i < infoList.Count; ++i)
        {
            if (infoList[i].taskStatus == TASK_STATUS_DOING)
            {
                newList.Add(infoList[i]);
            }
        }
        for (int i = 0; i < infoList.Count; ++i)
        {
            if (infoList[i].taskStatus == TASK_STATUS_SUBMIT)
            {
                newList.Add(infoList[i]);
            }
        }
        return newList;
    }

    /// <summary>
    /// 获取冒险任务列表
    /// </summary>
    /// <returns> List<TaskInfo> </returns>
    public List<TaskInfo> getRiskTaskList()
    {
        return m_RiskTaskList;
    }

    /// <summary>
    /// 获取每日任务列表
    /// </summary>
    /// <returns> List<TaskInfo> </returns>
    public List<TaskInfo> getDialyTaskList()
    {
        return m_DailyTaskList;
    }
    public bool CheckNeedFlag()
    {
        bool NEDD_SHOW = true;
        if (m_DailyTaskList == null && m_DailyTaskList.Count == 0)
        {
            return false;
        }
        // True when either the risk or the daily red-dot flag is raised.
        return (m_riskTaskNeedSubmit) || (m_dailyTaskNeedSubmit == NEDD_SHOW);
    }
    public bool CheckNeedDailyFlag()
    {
        bool NEDD_SHOW = true;
        if (m_DailyTaskList == null)
        {
            return false;
        }
        // Reports only the daily flag and ignores the risk flag.
        return m_dailyTaskNeedSubmit == NEDD_SHOW;
    }

	/// <summary>
	/// The arguments choose one of three modes. A non-null id string removes those ids from both
	/// Hashtables and raises the flag of each table that held one. Otherwise refreshContent 0 or 1
	/// rebuilds the risk or daily table from scratch. Any other refreshContent with null ids
	/// changes nothing but still notifies subscribers.
	/// </summary>
	private void refreshInstanceTasks(string completedTaskIds, int refreshContent)
	{
		if (completedTaskIds != null)
		{
			// Each id is trimmed before parsing, so "3, 4" works. An empty or non-numeric segment
			// makes int.Parse throw FormatException.
			string[] taskIdArray=completedTaskIds.Split(new char[]{','});
			foreach (string taskId in taskIdArray)
			{
				if( m_instanceRiskTasks.ContainsKey(int.Parse(taskId.Trim()))){
					m_instanceRiskTasks.Remove(int.Parse(taskId.Trim()));
					m_riskTaskNeedSubmit = true;
				}
				if( m_instanceDialyTasks.ContainsKey(int.Parse(taskId.Trim()))){
					m_instanceDialyTasks.Remove(int.Parse(taskId.Trim()));
					m_dailyTaskNeedSubmit = true;
				}
			}
		}else if (refreshContent == 0)
		{
			m_riskTaskNeedSubmit = false;
			m_instanceRiskTasks = new Hashtable();
			foreach (TaskInfo info in m_RiskTaskList)
			{
				// Only in-progress tasks whose table entry is an instance stage task are indexed.
				// Unsubmitted ones only raise the flag, and submitted ones are skipped. A taskId
				// repeated in the list makes Hashtable.Add throw ArgumentException.
				if (info.taskStatus == TASK_STATUS_DOING)
				{
					const_task taskInfo = PersistenceGameData.GetInstance().GetTaskById(info.taskId);
					if( taskInfo!=null && taskInfo.task_type == UserTaskData.INSTANCE_STAGE_TASK){
						m_instanceRiskTasks.Add(info.taskId, taskInfo);
					}
				}else if (info.taskStatus == TASK_STATUS_UNSUBMIT)
				{
					m_riskTaskNeedSubmit = true;
				}
			}
		}else if (refreshContent == 1)
		{
			m_dailyTaskNeedSubmit = false;
			m_instanceDialyTasks = new Hashtable();
			foreach (TaskInfo info in m_DailyTaskList)
			{
				if ( info.taskStatus == TASK_STATUS_DOING)
				{
					const_task taskInfo = PersistenceGameData.GetInstance().GetTaskById(info.taskId);
					if( taskInfo!=null && taskInfo.task_type == UserTaskData.INSTANCE_STAGE_TASK){
						m_instanceDialyTasks.Add(info.taskId, taskInfo);
					}
				}else if (info.taskStatus == TASK_STATUS_UNSUBMIT)
				{
					m_dailyTaskNeedSubmit = true;
				}
			}
		}
        if (refreshTaskFlagNotify != null)
        {
            refreshTaskFlagNotify();
        }
	}

    /// <summary>
    /// True if any of the given ids matches a task in the risk list. The daily version below works
    /// the same way on the daily list.
    /// </summary>
    private bool IsTaskInRiskTaskList(string[] taskIds)
    {
        foreach (string taskId in taskIds)
        {
            foreach (TaskInfo info in m_RiskTaskList)
            {
                if (info.taskId == int.Parse(taskId))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsTaskInDialyTaskList(string[] taskIds)
    {
        foreach (string taskId in taskIds)
        {
            foreach (TaskInfo info in m_DailyTaskList)
            {
                if (info.taskId == int.Parse(taskId))
                {
                    return true;
                }
            }
        }
        return false;
    }
	
	public void TaskCompleted(int responseCode, string taskIdStr){
		Debug.Log("taskComplete_taskID=" + taskIdStr + "=" + taskIdStr.Length + "=");
        Debug.Log("taskComplete_respCode=" + responseCode + "=");
		// Returns early because splitting an empty string yields one empty id that int.Parse would
		// reject.
		if( taskIdStr.Length ==0){
			return;
		}
        string[] taskIds = taskIdStr.Split(new char[]{','});
        bool showTip = false;
        //一些特殊操作触发的任务不弹出完成任务，而是在操作过程中检测弹出
        foreach (string taskId in taskIds)
        {
            const_task task = PersistenceGameData.GetInstance().GetTaskById(int.Parse(taskId.Trim()));
            if (task != null)
            {
                // An id is deferred instead of reported now in three cases: the response code is
                // not 221031 and the task is a stage, star, cave, PVP or world boss task; the code
                // is 222011 with a diamond task; or the code is 222012 with a physical-consumption
                // task. Deferred ids are appended to completedTaskIdStr and skip the flag checks.
                // Example: code 0 with a stage task defers, but code 221031 with the same task
                // falls through. Ids with no table entry are never deferred.
                if (responseCode != 221031 && (task.task_type == UserTaskData.INSTANCE_STAGE_TASK || task.task_type == UserTaskData.COLLECT_STAR || task.task_type == UserTaskData.CHALLENGE_MYSTICAL_CAVE || task.task_type == UserTaskData.PVP_CHALLENGE || task.task_type == UserTaskData.PK_WORLD_BOSS) ||
                    (responseCode == 222011 && task.task_type == UserTaskData.DIAMOND_COST) ||
                    (responseCode == 222012 && task.task_type == UserTaskData.CONSUME_PHYSICAL))
                {
                    delayTaskCompleted = true;
                    if (completedTaskIdStr == null)
                        completedTaskIdStr = taskId;
                    else
                        completedTaskIdStr = completedTaskIdStr + "," + taskId;
                    continue;
                }
            }
            // Both checks look for any id of the full array in the risk and daily lists, raise the
            // matching flag, and mark that a tip should be shown.
            if (IsTaskInRiskTaskList(taskIds))
            {
                m_riskTaskNeedSubmit = true;
                showTip = true;
            }
            if (IsTaskInDialyTaskList(taskIds))
            {
                m_dailyTaskNeedSubmit = true;
                showTip = true;
            }
        }

        // The notification and tip fire once after the loop, however many ids matched.
        if (showTip)
        {
            //task flag    主界面的tips
            if (refreshTaskFlagNotify != null) { refreshTaskFlagNotify(); }
            TaskCompleteTip.showTip();
        }
    }
	
	/// <summary>
	/// Handles deferred completions. If any ids were held back, it removes them from the stage
	/// Hashtables through refreshInstanceTasks, shows the tip and clears the pending state. It
	/// returns whether that happened.
	/// </summary>
	public bool checkCompleteToast() {
		if(delayTaskCompleted){
			refreshInstanceTasks(completedTaskIdStr, 2);
            TaskCompleteTip.showTip();
            delayTaskCompleted = false;
            completedTaskIdStr = null;
            return true;
		}
        return false;
	}
	
	
	/// <summary>
	/// 判断是否需要弹出NPC对话，如需要则直接返回响应的NPC对话内容
	/// </summary>
	/// <returns>The need npc talk.</returns>
	/// <param name="talkType">1：关卡开始时的对话      2：关卡完成时的对话</param>
	public List<const_dialog_content> checkNeedNpcTalk(int talkType)
	{
		if (CurrectInstanceInfo.getInstance().InstanceInfo == null) {
			return null;
		}
		int instanceId = CurrectInstanceInfo.getInstance ().InstanceInfo.instance_id;
		int stageId = CurrectInstanceInfo.getInstance ().StageInfo.stage_id;
		List<const_dialog_content> contents = null;
		// Dialogue is looked up only when an indexed in-progress stage task targets this instance
		// and stage. talkType, TALK_TYPE_START or TALK_TYPE_COMPLETE, is passed on to pick the
		// task. A null result means no dialogue.
		if( CheckInstanceTask(instanceId, stageId)){
			const_task task = PersistenceGameData.GetInstance ().getTaskByInstanceAndStageId (instanceId, stageId, talkType);
			if(task!=null){
				contents = PersistenceGameData.GetInstance ().getDialogContentByDialogId (task.dialog_id);
			}
		}
		return contents;
	}
	
	/// <summary>
	/// Checks the risk table first, then the daily one. The Hashtable indexer returns null for a
	/// missing key, so the result is null when neither table holds the id.
	/// </summary>
	public const_task getInstanceTask(int taskId){
        const_task taskinfo = null;
        if(m_instanceRiskTasks!=null){
            taskinfo = (const_task)m_instanceRiskTasks[taskId];
        }

        if (taskinfo == null && m_instanceDialyTasks != null)
        {
            taskinfo = (const_task)m_instanceDialyTasks[taskId];
        }
		return taskinfo;
	}
	
	/// <summary>
	/// Scans the values of both tables for a task matching both the instance and stage ids,
	/// skipping a table that is still null.
	/// </summary>
	public bool CheckInstanceTask(int instanceId, int stageId){
       if(m_instanceRiskTasks!=null){
           foreach(DictionaryEntry item in m_instanceRiskTasks){
               const_task taskinfo = (const_task)item.Value;
               if( taskinfo.instance_id == instanceId && taskinfo.stage_id == stageId){
                   return true;
               }
           }
       }
       if (m_instanceDialyTasks != null)
       {
           foreach (DictionaryEntry item in m_instanceDialyTasks)
           {
               const_task taskinfo = (const_task)item.Value;
               if (taskinfo.instance_id == instanceId && taskinfo.stage_id == stageId)
               {
                   return true;
               }
           }
       }
		return false;
	}

    #endregion
}
