/*
 * Scene controller that switches between the world map, stage map, quick challenge and activity
 * instance panels. On Start it reads the one-shot ShowStage and ShowTaskStage flags from
 * CurrectInstanceInfo, clears them and opens the stage map. It also opens the activity panel when
 * ActivityInstancesData asks for it.
 */
using UnityEngine;


public class InstanceSceneManager : MonoBehaviour
{
    /// <summary>
    /// 地图选择
    /// </summary>
    public WorldMapUI UI_WorldMap;
    /// <summary>
    /// 关卡选择
    /// </summary>
    public StageMap StageMap;
    /// <summary>
    /// 快速挑战
    /// </summary>
    public QuickChallenge qChallenge;
    /// <summary>
    /// 活动副本
    /// </summary>
    public ActivityInstance ActivityInstance;
    private void EnableStageMap()
    {
        // Set every time the stage map is opened, before the map is activated.
        UICameraConfig.m_onClickDelta = 200;
        StageMap.gameObject.SetActive(true);
    }
    void Start()
    {
        if (CurrectInstanceInfo.getInstance().ShowStage)
        {
            // Cleared before opening, so the stage map opens only on the first Start after the
            // flag is set.
            CurrectInstanceInfo.getInstance().ShowStage = false;
            EnableStageMap();
        }

        if (CurrectInstanceInfo.getInstance().ShowTaskStage)
        {
            CurrectInstanceInfo.getInstance().ShowTaskStage = false;
            // Avoids opening the stage map a second time when ShowStage has already opened it.
            if (!StageMap.gameObject.activeSelf)
            {
                EnableStageMap();
            }
        }

        // Unlike the other two flags, this one is not cleared here.
        if (ActivityInstancesData.getInstance().ShowActivityInstance)
        {
            ActivityInstance.gameObject.SetActive(true);
        }

        CommonFunc.CreateUIChatRoomJustShowLayer(false);
    }

    public void showWorldMap()
    {
        StageMap.gameObject.SetActive(false);
        SoundPlayer.getInstance().playBgMusicById(1003);
    }

    public void showStageMap()
    {
        EnableStageMap();
    }

    public void showActivityInstance()
    {
        ActivityInstance.gameObject.SetActive(true);
    }

    /// <summary>
    /// 战斗原型回来的时候刷新副本地图
    /// </summary>
    public void refreshMaps()
    {
        UI_WorldMap.RefreshWorldMap();
        // The world map is always refreshed; the stage map only while it is visible.
        if (StageMap.gameObject.activeSelf)
        {
            StageMap.refreshStageMap();
        }
    }

    public void showQuickChallenge() 
    {
        qChallenge.initQuickChallenge();
    }
}
