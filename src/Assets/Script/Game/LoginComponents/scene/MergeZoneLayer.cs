/*
 * Runs the merge-zone flow for one target zone. On Start it registers with LayerManager and asks
 * the server for the player's mergeable roles and attached plants, stores them in MergeZoneData
 * and opens the role panel. The role, plant and nickname panels are child objects; each show
 * method deactivates the other two and calls init on the one it opens. PlayerAttachPlantLayer
 * writes selectPlantIdx, and selectRoleIdx and newName are public fields read when the merge
 * request is built. On a successful merge, the player, guide and refresh settings are stored, and
 * startGame either sends a demo-battle request or hands over to LoginSceneManager.enterGame.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

/// 合服界面
public class MergeZoneLayer : MonoBehaviour 
{
    /// <summary>
    /// Set by LoginSceneManager.showMergeZone immediately after the prefab is created, as is
    /// m_zoneId.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public LoginSceneManager SceneManager;

    /// 区服ID
    [HideInInspector]
    [SerializeField]
    public int m_zoneId;

    /// 主角选择界面
    public GameObject m_chooseRoleContent;

    /// 宠物选择界面
    public GameObject m_choosePlantContent;

    /// 设置昵称界面
    public GameObject m_setNickNameContent;

    /// 当前选中主角
    public int selectRoleIdx = 0;

    /// 当前选中宠物
    public int selectPlantIdx = 0;

    /// 新昵称
    public string newName = string.Empty;

    void Start()
    {
        LayerManager.getInstance().addLayer(gameObject);
        init();
    }

    private void init()
    {
        request_GetPlayerMergeZoneReq();
    }

    // 显示合并主角界面
    private void showChooseRoleContent()
    {
        // Only one of the three panels is active at a time, and init is called after
        // SetActive(true) each time a panel is shown.
        m_choosePlantContent.SetActive(false);
        m_setNickNameContent.SetActive(false);
        m_chooseRoleContent.SetActive(true);
        m_chooseRoleContent.GetComponent<ChooseRoleLayer>().init();
    }

    // 显示合并宠物界面
    public void showChoosePlantContent()
    {
        m_chooseRoleContent.SetActive(false);
        m_setNickNameContent.SetActive(false);
        m_choosePlantContent.SetActive(true);
        m_choosePlantContent.GetComponent<PlayerAttachPlantLayer>().init();
    }

    // 显示设置昵称界面
    public void showSetNickNameContent()
    {
        m_chooseRoleContent.SetActive(false);
        m_choosePlantContent.SetActive(false);
        m_setNickNameContent.SetActive(true);
        m_setNickNameContent.GetComponent<RenameLayer>().init();
    }

    /// 进入游戏
    public void enterGame()
    {
        request_MergeZoneReq ();
    }

    /// 启动游戏
    private void startGame(MergeZoneResp resp)
    {
        // The start tab and the plant choices from the response are stored before branching, so
        // both the demo battle and the normal entry see them.
        PlantSceneStartTabInfo.getInstance().setPlantSceneStartTabInfo(PlantSceneStartTab.poperty);
        ServerChoosePlantInfo.getInstance().setChoosePlantInfoList(resp.choosePlantInfoList);
        // A needChoosePlant of 1 routes to the demo battle request; any other value enters the
        // game directly through LoginSceneManager.
        if (resp.needChoosePlant == 1) {
            SendDemoBattle();
        } else {
            SceneManager.enterGame();
        }
    }

    private void SendDemoBattle() {
        JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "GetBattleDemoReq");
        SoundPlayer.getInstance().playBgMusicById(1001);
        request_GetBattleDemoReq();
    }

    /// 请求合服主角信息
    private void request_GetPlayerMergeZoneReq()
    {
        GetPlayerMergeZoneReq getPlayerMergeZoneReq = new GetPlayerMergeZoneReq();
        getPlayerMergeZoneReq.id = UserAccountData.GetInstance().GetJoyId();
        getPlayerMergeZoneReq.token = UserAccountData.GetInstance().GetJoyToken();
        getPlayerMergeZoneReq.zoneId = m_zoneId;
        // Id and token come from UserAccountData, which is filled at login. The waiting indicator
        // stays up until the response handler hides it.
        NetWorkManager.getInstance().sendRequest(20, getPlayerMergeZoneReq, response_GetPlayerMergeZoneResp);
        Waiting.ShowWaiting();
    }

    // 响应GetPlayerMergeZone
    private void response_GetPlayerMergeZoneResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        // The waiting indicator is hidden first, so it closes on every outcome: a server error
        // code, success or a failed connection.
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.RESPONSE)
        {
            GetPlayerMergeZoneResp getPlayerMergeZoneResp = recvData.message as GetPlayerMergeZoneResp;
            // A non-zero errorCode shows the server's message and leaves the layer as it is. On
            // zero, both lists are cached in MergeZoneData before the role panel opens, because
            // the panels read from there.
            if (getPlayerMergeZoneResp.errorCode != 0)
            {
                Toast.showToast(getPlayerMergeZoneResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                MergeZoneData.getInstance().MergePlayerList = getPlayerMergeZoneResp.mergePlayerList;
                MergeZoneData.getInstance().PlayerAttachPlantList = getPlayerMergeZoneResp.playerAttachPlantList;
                showChooseRoleContent();                
            }
        }
        else
        {
            Debug.LogError("GetPlayerMergeZone Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    /// 发送请求
    private void request_MergeZoneReq()
    {
        MergeZoneReq mergeZoneReq = new MergeZoneReq();
        mergeZoneReq.id = UserAccountData.GetInstance().GetJoyId();
        mergeZoneReq.token = UserAccountData.GetInstance().GetJoyToken();
        mergeZoneReq.dstZoneId = m_zoneId;
        // The selected role is looked up by selectRoleIdx. For example, with three roles and
        // selectRoleIdx 2, the third role's playerInfoId and zoneId go into the request.
        MergePlayer curSelectRole = MergeZoneData.getInstance().MergePlayerList[selectRoleIdx];
        PlayerAttachPlant curSelectPlant = null;
        List<PlayerAttachPlant> playerAttachPlantList = MergeZoneData.getInstance().PlayerAttachPlantList;
        // With no attached plants, the request carries 0 and an empty plant id instead of indexing
        // the list.
        if (playerAttachPlantList.Count > 0)
        {
            curSelectPlant = playerAttachPlantList[selectPlantIdx];
            mergeZoneReq.attachPlayerInfoId = curSelectPlant.playerInfoId;
            mergeZoneReq.attachPlayerPlantId = curSelectPlant.playerPlantId;
        }
        else
        {
            mergeZoneReq.attachPlayerInfoId = 0;
            mergeZoneReq.attachPlayerPlantId = string.Empty;
        }

        mergeZoneReq.selectPlayerInfoId = curSelectRole.playerInfoId;
        mergeZoneReq.selectZoneId = curSelectRole.zoneId;

        // newName is sent as it stands and starts as an empty string.
        mergeZoneReq.nickName = newName;
        NetWorkManager.getInstance().sendRequest(20, mergeZoneReq, response_MergeZoneResp);
        Waiting.ShowWaiting();
    }

    // 响应MergeZone
    private void response_MergeZoneResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.RESPONSE)
        {
            MergeZoneResp mergeZoneResp = recvData.message as MergeZoneResp;
            if(mergeZoneResp.errorCode != 0)
            {
                Toast.showToast(mergeZoneResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                // The player info must be stored before startGame, because the demo-battle request
                // reads its id and token from UserData.
                UserData.GetInstance().SetPlayerInfo(mergeZoneResp.playerInfo);
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@playerId = " + mergeZoneResp.playerInfo.playerInfoId);
                GuideManager.getInstance().SetGuideId(mergeZoneResp.guideId);
                GuideManager.getInstance().SetLastGuideId(mergeZoneResp.has_finish_guide_id);
                // These intervals are what LoginSceneManager.enterGame later reads to schedule its
                // timed tasks.
                AutoRefreshConfigData.GetInstance().SetAutoRefreshTime(mergeZoneResp.refreshIMSIntervalSecond, mergeZoneResp.refreshScrollMsgIntervalSecond, mergeZoneResp.refreshPhysicalIntervalSecond);
                startGame(mergeZoneResp);
            }
        }
        else
        {
            Debug.LogError("MergeZoneResp Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }
    
    /// 发送请求
    private void request_GetBattleDemoReq()
    {
        GetBattleDemoReq gameInitInfoReq = new GetBattleDemoReq();
        // Uses the player id and token from UserData, set by the merge response, not the account
        // id and token used by the earlier requests.
        gameInitInfoReq.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        gameInitInfoReq.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, gameInitInfoReq, response_GetBattleDemoResp);
    }

    // 响应GetBattleDemo
    private void response_GetBattleDemoResp(JR_NetContants.MessageError errorType, JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == JR_NetContants.MessageError.RESPONSE)
        {
            GetBattleDemoResp getBattleDemoResp = recvData.message as GetBattleDemoResp;
            // An error logs the code with the event and shows a toast. On success, the demo fight
            // data is given to BattleProcess with two empty advance lists before BattleDemoScene
            // loads.
            if(getBattleDemoResp.errorCode != 0)
            {
                JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "GetBattleDemoResqError"+getBattleDemoResp.errorCode);
                Toast.showToast(getBattleDemoResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            else
            {
                BattleProcess.getInstance().setPKInfo(getBattleDemoResp.pkInfo, new List<PkAdvanceNumInfo>(), new List<PkAdvanceNumInfo>());
                JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_PLAY_FIGHT, "GetBattleDemoResq Suc");
                Application.LoadLevel("BattleDemoScene");
            }
        }
        else
        {
            Debug.LogError("GetBattleDemo Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    private void getTestData()
    {
        List<MergePlayer> playerList = new List<MergePlayer>();
        for (int i = 0; i < 8; i++)
        {
            MergePlayer player = new MergePlayer();
            player.playerInfoId = i;
            player.nickName = i.ToString();
            player.zoneId = i;
            player.zoneName = i.ToString();
            player.headIcon = (short)Random.Range(2, 8);
            player.playerLevel = (short)(i+10);
            player.billingMoney = (i+1)*10000;
            player.diamond = (i+1)*1000;
            player.vipLevel = (short)(i);
            playerList.Add(player);
        }
        List<PlayerAttachPlant> plantList = new List<PlayerAttachPlant>();
        for (int i = 0; i < 4; i++)
        {
            PlayerAttachPlant plant = new PlayerAttachPlant();
            plant.plantId = 2106+i;
            plant.plantName = "宠物"+i;
            plant.plantLevel = (short)(i+10);
            plant.family = (byte)Random.Range(1, 4);
            plantList.Add(plant);
        }

        MergeZoneData.getInstance().MergePlayerList = playerList;
        MergeZoneData.getInstance().PlayerAttachPlantList = plantList;

        showChooseRoleContent();
    }
}
