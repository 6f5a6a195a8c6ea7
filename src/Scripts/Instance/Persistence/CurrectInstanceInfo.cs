/*
 * Singleton holding the currently chosen instance group, instance, stage and mode, plus one-shot
 * flags that InstanceSceneManager.Start reads and resets to decide whether to open the stage map.
 * The private constructor leaves getInstance as the only way to obtain it. SetCurrentNotClearStage
 * needs InstanceInfo to be set first, because it looks up that instance's stages.
 */
using System.Collections.Generic;

/// <summary>
/// 保存当前关卡信息
/// </summary>
public class CurrectInstanceInfo
{
    private static CurrectInstanceInfo m_Instance;

    private bool m_ShowStage;
    
    /// <summary>
    /// 任务页面点击的副本信息，在stagemap中播放引导动画
    /// </summary>
    private bool m_ShowTaskStage;
    private cap_instance_group m_InstanceGroupInfo;
    private cap_instance m_InstanceInfo;
    private cap_instance_stage m_StageInfo;
    private int m_Mode;

    private int m_instanceIdx;

    private CurrectInstanceInfo()
    {
        clearCurrectInstance();
    }

    public bool ShowStage
    {
        get { return m_ShowStage; }
        set { m_ShowStage = value; }
    }

    public bool ShowTaskStage
    {
        get { return m_ShowTaskStage; }
        set { m_ShowTaskStage = value; }
    }

    public cap_instance_group InstanceGroupInfo
    {
        get { return m_InstanceGroupInfo; }
        set { m_InstanceGroupInfo = value; }
    }

    public cap_instance InstanceInfo
    {
        get { return m_InstanceInfo; }
        set { m_InstanceInfo = value; }
    }

    public cap_instance_stage StageInfo
    {
        get { return m_StageInfo; }
        set { m_StageInfo = value; }
    }

    public int Mode
    {
        get { return m_Mode; }
        set { m_Mode = value; }
    }

    public static CurrectInstanceInfo getInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new CurrectInstanceInfo();
        }
        return m_Instance;
    }

    public void clearCurrectInstance()
    {
        // Resets to defaults with mode 1; ShowTaskStage and m_instanceIdx are left as they are.
        m_ShowStage = false;
        m_InstanceGroupInfo = null;
        m_InstanceInfo = null;
        m_StageInfo = null;
        m_Mode = 1;
    }

    public void SetCurrentNotClearStage()
    {
        int instanceId = getInstance().InstanceInfo.instance_id;

        // Fetches the stage list for mode 1 only, whatever Mode currently holds.
        List<cap_instance_stage> list = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(getInstance().InstanceInfo.instance_id, 1);
        int maxClear = -1;
        // Scans backwards from the last stage, so the first cleared stage found is the highest
        // cleared one.
        for (int i = list.Count - 1; i >= 0 ; i--)
        {
            if (UserInstanceData.GetInstance().IsStageCleared(instanceId, list[i].stage_id, 1))
            {
                maxClear = i;
                break;
            }
        }

        // Moves one past the highest cleared stage unless it is already the last. For example,
        // with 5 stages and stages 0 to 2 cleared it selects index 3; with all cleared it stays on
        // index 4; with none cleared it goes from -1 to 0.
        if (maxClear < list.Count - 1)
        {
            maxClear++;
        }

        getInstance().StageInfo = list[maxClear];
    }
}
