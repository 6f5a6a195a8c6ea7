/*
 * Drives one world-map group button and its four per-instance star widgets. setInstanceGroupBtn
 * hands the group to every star widget, sets cloud and to-do visibility from the open and enabled
 * flags, and then calls refreshInstanceMap. That method looks up the group's instances and stages
 * to mark each slot as playable and to set its flags. A click on a star widget copies its group
 * and instance into CurrectInstanceInfo and opens the stage map through SceneManager, which the
 * caller must assign beforehand.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInstanceGroupBtnWidget : MonoBehaviour {

    /// <summary>
    /// Must be set before setInstanceGroupBtn, because refreshInstanceMap reads its group_id.
    /// </summary>
    public cap_instance_group InstanceGroup;
    [HideInInspector]
    [SerializeField]
    public InstanceSceneManager SceneManager;
    public List<StageStarNum> m_starList;
    public GameObject m_cloud;

    public void setInstanceGroupBtn(bool isOpen, bool enable)
    {
        // Assumes m_starList holds at least four entries, since every loop in this method indexes
        // 0 to 3 directly.
        for(int i = 0; i < 4; i++)
        {
            m_starList[i].m_instance_group = InstanceGroup;
        }
        for( int i = 0; i < 4; i++ )
        {
            m_starList[i].RefreshAllFlag();
        }
        // Only an open and enabled group hides the cloud, and that case leaves each m_todo as it
        // was. Every other case shows each slot's m_todo object and the cloud.
        if( isOpen )
        {
            if( enable )
            {
                m_cloud.gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    m_starList[i].m_todo.gameObject.SetActive(true);
                }
                m_cloud.gameObject.SetActive(true);
            }
        }
        else
        {
            for(int i = 0; i < 4; i++)
            {
                m_starList[i].m_todo.gameObject.SetActive(true);
            }
            m_cloud.gameObject.SetActive(true);
        }
        refreshInstanceMap();
    }
    private int GetInstanceIdx(StageStarNum stageStarNum)
    {
        // Matches by reference and returns -1 when the widget is not in the list.
        for(int i = 0; i < m_starList.Count; ++i)
        {
            if(m_starList[i] == stageStarNum)
            {
                return i;
            }
        }
        return -1;
    }
    private void OnSecondInstanceGroupClick(GameObject obj)
    {
        StageStarNum stage_star = obj.GetComponent<StageStarNum>();
        if (stage_star != null)
        {
            // The group and instance are stored first, then SetCurrentNotClearStage runs on the
            // same shared current info, and the stage map is shown last.
            CurrectInstanceInfo.getInstance().InstanceGroupInfo = stage_star.m_instance_group;
            CurrectInstanceInfo.getInstance().InstanceInfo = stage_star.Instance;
            CurrectInstanceInfo.getInstance().SetCurrentNotClearStage();
            SceneManager.showStageMap();
        }
    }

    public void refreshInstanceMap()
    {
        int group_id = InstanceGroup.group_id;
        List<cap_instance> instanceList = PersistenceGameData.GetInstance().GetInstanceListByGroupId(group_id, 1);
        for (int k = 0; k < 4; k++)
        {
            // Slots past the group's instance count get no instance. For example, three instances
            // leave slot 3 empty and disabled.
            if ( k >= instanceList.Count )
            {
                m_starList[k].setInstanceBtn(null, false);
            }
            else
            {
                cap_instance instance = instanceList[k];
                List<cap_instance_stage> stageList = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instance.instance_id, 1);
                if (stageList == null || stageList.Count == 0)
                {
                    m_starList[k].setInstanceBtn(instanceList[k], false);
                }
                else
                {
                    cap_instance_stage stage = stageList[0];
                    // A slot is enabled when its first stage is cleared or is the next one to
                    // play. The second flag below uses the last stage instead, so it is true only
                    // once the final stage is cleared.
                    if (UserInstanceData.GetInstance().IsStageCleared(instance.instance_id, stage.stage_id, 1) || UserInstanceData.GetInstance().IsStageNext(instance.instance_id, stage.stage_id, 1))
                    {
                        m_starList[k].setInstanceBtn(instance, true);
                    }
                    else
                    {
                        m_starList[k].setInstanceBtn(instance, false);
                    }
                    bool last_stage_is_clear = false;
                    cap_instance_stage laststage = stageList[stageList.Count-1];
                    if( UserInstanceData.GetInstance().IsStageCleared(instance.instance_id, laststage.stage_id, 1) )
                    {
                        last_stage_is_clear = true;
                    }
                    m_starList[k].SetFlags(UserInstanceData.GetInstance().IsDoingInstanceId(instance.instance_id), last_stage_is_clear);
                }
            }
        }
    }
}
