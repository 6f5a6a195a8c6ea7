/*
 * Fills a single stage button on the stage map. It sets the slot number, the boss icon, the
 * enabled or greyed state, the boss badge, the level-requirement label, the earned stars and the
 * active-task marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStageBtnWidget : MonoBehaviour {
    public UILabel UI_LevelRequire;
    public UITexture UI_StageIcon;
    public cap_instance_stage Stage;
    public UIStageStarShow m_UIStageStarShow;
    public GameObject m_smallBoss;
    public GameObject m_bigBoss;
    public GameObject m_task;
    public UILabel m_idx;

    public void setStageBtn(cap_instance_stage stage, bool showLevel, bool enable, int boss,int i) {
        // The slot index is 0-based, so the label shows i + 1.
        m_idx.text = string.Empty + (i +1);
        Stage = stage;
        ResourceLoader.GetInstance().GetIconById(Stage.stage_boss_icon, UI_StageIcon);

        MenuGroupItem menu = gameObject.GetComponent<MenuGroupItem>();

        // Disabled buttons stop reacting to presses through the menu item and are tinted grey.
        if (enable) {
            menu.mNoPress = false;
            UI_StageIcon.color = Color.white;
        } else {
            menu.mNoPress = true;
            UI_StageIcon.color = Color.grey;
        }

        // A boss value of 0 shows no badge, 1 shows the small-boss badge and any other value shows
        // the big-boss badge.
        if (boss == 0) {
            m_smallBoss.SetActive(false);
            m_bigBoss.SetActive(false);
        } else if (boss == 1) {
            m_bigBoss.SetActive(false);
            m_smallBoss.SetActive(true);
        } else {
            m_smallBoss.SetActive(false);
            m_bigBoss.SetActive(true);
        }

        if (showLevel) {
            UI_LevelRequire.text = "Lv." + stage.player_min_level + StringInfo.getString(StringInfo.STR_OPEN);
            UI_LevelRequire.gameObject.SetActive(true);
        } else {
            UI_LevelRequire.gameObject.SetActive(false);
        }

        int starNum = 0;
        List<InstancesStageGrade> li = UserInstanceData.GetInstance().GetInstancesStageGradeList();
        // Stars come from the stored grade matching this stage's mode, the current instance and
        // the stage id; if several match, the last one wins, and 0 stars are shown when none
        // match.
        foreach (var cur in li) {
            if (cur.instancesStageInfo.instancesInfo.instancesMode == stage.mode
                && cur.instancesStageInfo.instancesInfo.instancesId == CurrectInstanceInfo.getInstance().InstanceInfo.instance_id
                && cur.instancesStageInfo.stageId == stage.stage_id) {
                starNum = cur.starLevel;
            }
        }
        m_UIStageStarShow.ShowStar(starNum);

        // Shows the task marker when a task is active for this stage in the current instance.
        bool isDoing = UserTaskData.GetInstance().CheckInstanceTask(CurrectInstanceInfo.getInstance().InstanceInfo.instance_id,stage.stage_id);
        if(isDoing) {
            m_task.SetActive(true);
        } else {
            m_task.SetActive(false);
        }
    }
}
