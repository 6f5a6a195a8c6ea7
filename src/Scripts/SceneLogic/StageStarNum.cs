/*
 * Drives one instance button on a stage map. setInstanceBtn stores the cap_instance and toggles
 * whether the button can be clicked, then SetFlags picks which status sprites to show. SetFlags
 * reads Instance through IfInstancePerfect, so setInstanceBtn has to run first.
 */
using System.Collections.Generic;
using UnityEngine;
 
public enum StageFlag {
    doing,
    star,
    done,
    empty
};

public class StageStarNum : MonoBehaviour {
    public cap_instance Instance;
    public UISprite m_fighting;
    public UILabel m_num;
    public UISprite m_finish;
    public UISprite m_perfect;
    public UISprite m_todo;
    public cap_instance_group m_instance_group;

    void Start() {
    }

    /// <summary>
    /// The UIButton and the UIButtonMessage are switched together, so a disabled button neither
    /// looks clickable nor sends its message.
    /// </summary>
    public void setInstanceBtn(cap_instance instance, bool enable) {
        Instance = instance;

        if (!enable) {
            GetComponent<UIButton>().isEnabled = false;
            GetComponent<UIButtonMessage>().enabled = false;
        } else {
            GetComponent<UIButton>().isEnabled = true;
            GetComponent<UIButtonMessage>().enabled = true;
        }
    }

    /// <summary>
    /// Hides the four status sprites but leaves m_num as it is.
    /// </summary>
    public void RefreshAllFlag() {
        m_fighting.gameObject.SetActive(false);
        m_finish.gameObject.SetActive(false);
        m_perfect.gameObject.SetActive(false);
        m_todo.gameObject.SetActive(false);
    }

    public void SetFlags(bool isDoing, bool isEasyStageCustomsClearance) {
        m_fighting.gameObject.SetActive(false);
        m_finish.gameObject.SetActive(false);
        m_perfect.gameObject.SetActive(false);

       
        if (isEasyStageCustomsClearance) {
            m_finish.gameObject.SetActive(true);
            m_num.color = new Color(1, 1, 1, 1);
        } else if (isDoing) {
            // Each call that reaches this branch creates a new FightingInstance prefab under this
            // object, 8 units up.
            var go = CommonFunc.CreateGameObjectByPath("Prefab/InstanceScene/Instance/FightingInstance", this.gameObject.transform,
                                                new Vector3(0, 8, 0));
            m_fighting.gameObject.SetActive(true);
            m_num.gameObject.SetActive(false);
        } else {
            m_todo.gameObject.SetActive(true);
            m_num.color = new Color(1, 1, 1, .6f);
        }

        if (IfInstancePerfect()) {
            m_perfect.gameObject.SetActive(true);
           
        } else {
            m_perfect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds up the star levels of every grade that matches a mode-1 stage of this instance and
    /// compares the total with three stars per stage. For example, 4 stages need exactly 12 stars.
    /// With no stages both sums are 0, so it returns true.
    /// </summary>
    bool IfInstancePerfect() {

        int num1 = 0;
        int num2 = 0;

        List<cap_instance_stage> li = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(Instance.instance_id,1);

        num2 = li.Count * 3;

        List<InstancesStageGrade> li1 = UserInstanceData.GetInstance().GetInstancesStageGradeList();
        foreach (var cur in li) {
            foreach(var cur1 in li1) {
                if (cur.instance_id == cur1.instancesStageInfo.instancesInfo.instancesId  && cur.stage_id == cur1.instancesStageInfo.stageId && cur.mode == cur1.instancesStageInfo.instancesInfo.instancesMode) {
                    num1 += cur1.starLevel;
                }
            }
        }

        if (num1 == num2) {
            return true;
        }

        return false;
    }
}
