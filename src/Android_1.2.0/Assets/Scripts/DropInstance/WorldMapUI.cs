/*
 * Runs the world map screen. On start it registers for back-key handling and layering, plays its
 * music, fills every group button from persisted group data and the player's progress, and hands
 * the cameras to the guide system. Each frame it shifts the cloud layer with a parallax factor
 * whenever the UI root moves, and re-centres the cloud panel's clip region to match. Leaving by
 * button or back key loads the main menu scene, and OnDestroy undoes the registrations.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldMapUI : BackDeal
{
    public InstanceSceneManager SceneManager;
    public UIInstanceGroupBtnWidget[] UI_InstanceBtns;

    public List<Camera> m_CamerList;

    public Transform m_wholeCloudPos;
    private UIPanel m_CloudPanel;
    public Transform m_uiPos;
    private Vector3 oldUIPos;  
    void Start ()
    {
        m_wholeCloudPos.gameObject.SetActive(true);
        BackDealManager.getInstance().Add(this);
        SoundPlayer.getInstance().playBgMusicById(1003);
        MatchMainLayer.SetIsDirectEnterMatch(false);

        LayerManager.getInstance().addLayer(this.gameObject);
        RefreshWorldMap();
        GuideManager.getInstance().AddStep(m_CamerList);

        // Recorded at the end of Start so the first Update compares against the starting position.
        oldUIPos = m_uiPos.localPosition;
    } 

    void SetCloudPanel( Vector3 cloundPos)
    {
        if( m_CloudPanel == null )
        {
            m_CloudPanel = m_wholeCloudPos.GetComponent<UIPanel>();
        }
        // Only the clip centre x changes. It is set to the negated cloud x, so the clip centre
        // moves opposite to the panel's own shift.
        m_CloudPanel.clipRange = new Vector4( -cloundPos.x , m_CloudPanel.clipRange.y , m_CloudPanel.clipRange.z , m_CloudPanel.clipRange.w );
    }
    void Update()
    {
        if( oldUIPos != m_uiPos.localPosition)
        {
            // The cloud moves 1.2 times the UI's x movement. For example, the UI sliding 10 units
            // right moves the cloud 12 units right, and the clip centre becomes minus the new
            // cloud x.
            float offx = (m_uiPos.localPosition.x - oldUIPos.x) * 1.2f;
            m_wholeCloudPos.localPosition = new Vector3( m_wholeCloudPos.localPosition.x + offx, m_wholeCloudPos.localPosition.y, m_wholeCloudPos.localPosition.z );
            SetCloudPanel(m_wholeCloudPos.localPosition);
            oldUIPos = m_uiPos.localPosition;
        }
    }
    public void RefreshWorldMap()
    {
        List<cap_instance_group> instanceGroupList = PersistenceGameData.GetInstance().GetInstanceGroupList();
        // Each button ends in exactly one state. Buttons beyond the group list, groups whose
        // is_open is not 1, groups with no instances, and first instances with no stages are all
        // shown closed.
        for (int k = 0; k < this.UI_InstanceBtns.Length; k++)
        {
            if (k >= instanceGroupList.Count)
            {
                UI_InstanceBtns[k].setInstanceGroupBtn(false, false);
            }
            else
            {
                cap_instance_group instanceGroup = instanceGroupList[k];
                // The group and SceneManager are assigned before setInstanceGroupBtn, which reads
                // the group to refresh its instance slots.
                UI_InstanceBtns[k].InstanceGroup = instanceGroup;
                UI_InstanceBtns[k].SceneManager = SceneManager;
                if ( instanceGroup.is_open != 1 )
                {
                    UI_InstanceBtns[k].setInstanceGroupBtn(false, false);
                }
                else
                {
                    List<cap_instance> instanceList = PersistenceGameData.GetInstance().GetInstanceListByGroupId(instanceGroup.group_id, 1);
                    if (instanceList == null || instanceList.Count == 0)
                    {
                        UI_InstanceBtns[k].setInstanceGroupBtn(false, false);
                    }
                    else
                    {
                        cap_instance instance = instanceList[0];
                        List<cap_instance_stage> stageList = PersistenceGameData.GetInstance().GetStageListByInstanceIdAndMode(instance.instance_id, 1);
                        if (stageList == null || stageList.Count == 0)
                        {
                            UI_InstanceBtns[k].setInstanceGroupBtn(false, false);
                        }
                        else
                        {
                            cap_instance_stage stage = stageList[0];
                            // The group is open and enabled when the first stage of its first
                            // instance is cleared or is next to play. Otherwise it is open but
                            // still clouded.
                            if (UserInstanceData.GetInstance().IsStageCleared(instance.instance_id, stage.stage_id, 1) || UserInstanceData.GetInstance().IsStageNext(instance.instance_id, stage.stage_id, 1))
                            {
                                UI_InstanceBtns[k].setInstanceGroupBtn(true, true);
                            }
                            else
                            {
                                UI_InstanceBtns[k].setInstanceGroupBtn(true, false);
                            }
                        }
                    }
                }
            }
        }
    }




    void OnDestroy()
    {
        BackDealManager.getInstance().Del(this);
        LayerManager.removeLayer(this.gameObject);
    }

    void OnMyCityClicked(GameObject obj)
    {
        CommonFunc.LoadNewLevel("MainMenuScene");
    }

    void OnExit(GameObject obj)
    {
        // Exit and the back key both route to the same main menu load.
        OnMyCityClicked(null);
    }

    public override void DealBackKey()
    {
        OnMyCityClicked(null);
    }

}
