/*
 * Fills a stage detail panel from the current instance group and a chosen stage: group name, stage
 * number, physical cost, a 3D model and a grid of drop items. The physical label and slider are
 * kept current by subscribing refreshPhysical to UserData notifications in Awake and unsubscribing
 * in OnDestroy. SetInfo may be called repeatedly, since it clears old drop items and reuses one
 * camera layer depth.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIStageDetailInfo : MonoBehaviour {
    public UILabel m_instanceName;
    public UILabel m_title;
    public UILabel m_stageLevel;
    public UILabel m_physicalCost;
    public UISlider m_physicalSlider;
    public ManagePlantModel m_model;
    public UILabel m_PVEInfoContent;
    public UIGrid m_dropout;
    /// <summary>
    /// Zero means no layer has been allocated yet; SetInfo allocates one on first use and keeps it
    /// for later calls.
    /// </summary>
    private int m_cameraDepth = 0;
    public UILabel m_physicalLabel;

    /// <summary>
    /// Returns the 1-based position of the current instance in its group's list for the current
    /// mode, or 1 when it isn't found.
    /// </summary>
    private int GetInstanceIdx() {
        List<cap_instance> li = PersistenceGameData.GetInstance().GetInstanceListByGroupId(CurrectInstanceInfo.getInstance().InstanceGroupInfo.group_id,
            CurrectInstanceInfo.getInstance().Mode);
        for(int i=0;i<li.Count;i++) {
            if (li[i].instance_id == CurrectInstanceInfo.getInstance().InstanceInfo.instance_id) {
                return i + 1;
            }
        }
        return 1;
    }

    public void SetInfo(int idx, cap_instance_stage instanceStage) {
        int instanceGroupId = CurrectInstanceInfo.getInstance().InstanceGroupInfo.group_id;
        cap_instance_group instanceGroup = PersistenceGameData.GetInstance().GetInstanceGroupInfo(instanceGroupId);

        m_instanceName.text = instanceGroup.group_name;

        m_title.text = instanceGroup.group_name;
        // For example, the third instance in the group with idx 1 gives "3-2".
        m_stageLevel.text = string.Empty + GetInstanceIdx() + "-" + (idx + 1);
        m_physicalCost.text = string.Empty + instanceStage.physical_delta_value;
        m_model.initPlantModel(instanceStage.model_id);
        if (m_cameraDepth == 0) {
            m_cameraDepth = LayerManager.getInstance().addLayerWithoutMaskLowerLayer();
        }
        m_model.setModelCamera(true, m_cameraDepth);

        m_PVEInfoContent.text = instanceStage.stage_name;


        // Old drop items are removed first so repeated calls don't stack them.
        CommonFunc.DestroyAllChild(m_dropout.transform);

        // Entries are comma-separated, each an integer and a string joined by '~', such as
        // "101~5,102~1"; empty entries from stray commas are skipped.
        string[] li = instanceStage.dropout_list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < li.Length; i++) {
            string[] dropItem = li[i].Split(new char[] { '~' });
            var go = CommonFunc.CreateGameObjectByPath("Prefab/InstanceScene/Instance/UIDropListItem",
                                                       m_dropout.transform, new Vector3(0, 0, 0));
            var UIDropListItem = go.GetComponent<UIDropListItem>();
            UIDropListItem.SetInfo(int.Parse(dropItem[0]), dropItem[1]);
        }
        m_dropout.Reposition();
    }

    void Awake() {
        UserData.GetInstance().AddNotify(refreshPhysical);
        refreshPhysical();
    }

    void OnDestroy() {
        UserData.GetInstance().RemoveNotify(refreshPhysical);
    }

    public void refreshPhysical() {
        m_physicalLabel.text = string.Empty + UserData.GetInstance().GetPlayerInfo().physical
            + "/" + UserData.GetInstance().GetPlayerInfo().maxphysical;

        // Current over max, so 30 of 60 gives 0.5.
        m_physicalSlider.sliderValue = (float)UserData.GetInstance().GetPlayerInfo().physical
            / (float)UserData.GetInstance().GetPlayerInfo().maxphysical;
    }

    void OnPhysical(GameObject item) {
        CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/Complement/HealthComplement",
            null, new Vector3(0, 0, -2));
    }
}
