/*
 * Lets the player run one stage several times in a single server request, with the run count
 * limited by current stamina. initQuickChallenge must run first: it shows the panel, reads stamina
 * and the stage's stamina cost, and sets the allowed range of runs. The slider and the two arrow
 * buttons adjust challengeNum within that range, and updateUI keeps the label and slider in step.
 * Confirming closes the panel and sends the request. The response is stored in resp_temp and then
 * turned into a batch settle screen, a local stamina deduction and updated plant data, or into an
 * error toast.
 */
using System.Collections.Generic;
using TaltaNex.Network;
using UnityEngine;

public class QuickChallenge : MonoBehaviour {

    public UILabel UILabel_title;
    public UILabel UILabel_tip;
    public UILabel UILabel_confirm;

    public GameObject View_qChallenge;
    public UILabel physicalRest;
    public UILabel qChallengeNum;
    public UISlider slider;

    /// <summary>
    /// Stamina snapshot taken in initQuickChallenge; the deduction after a successful run subtracts
    /// from this value, not from a fresh read.
    /// </summary>
    private int physical;
    private int physicalCost;
    private int maxChallengeNum;
    private int challengeNum;

    /// <summary>
    /// Holds the latest response between onNetworkResponse and challengeDidFinished, which reads it
    /// instead of taking a parameter.
    /// </summary>
    private QuickPKNPCResp resp_temp;

    /// <summary>
    /// Hides the panel and takes it off the special common layer that initQuickChallenge put it on.
    /// </summary>
    private void OnExit() {
        gameObject.SetActive(false);

        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }

    public void initQuickChallenge() {
        // The panel is registered on the layer before it is activated; OnExit undoes both steps.
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);

        gameObject.SetActive(true);

        View_qChallenge.SetActive(true);

        initUILabelText();

        physical = UserData.GetInstance().GetPlayerInfo().physical;
        physicalCost = CurrectInstanceInfo.getInstance().StageInfo.physical_delta_value;
        // Integer division drops the remainder, so 50 stamina at a cost of 6 allows 8 runs.
        maxChallengeNum = physical / physicalCost;

        // The selection always starts at one run, whatever the previous session chose.
        challengeNum = 1;

        physicalRest.text = "当前剩余体力： " + physical;

        updateUI();
    }

    private void initUILabelText() {
        UILabel_title.text = "快速战斗";
        UILabel_tip.text = "快速战斗会获得大量奖励，请腾出足够的空间存放";
        UILabel_confirm.text = "确  定";
    }

    private void updateUI() {
        qChallengeNum.text = "快速战斗次数： " + challengeNum;
        // The slider shows the fraction of the maximum, so 3 of 8 runs puts it at 0.375.
        slider.sliderValue = (float)challengeNum / maxChallengeNum;
    }

    private void OnSliderChange(float sliderValue) {
        // Maps the slider back to a count, so 0.4 with a maximum of 8 gives 3.2, which rounds to
        // 3; a result of 0 is raised to 1 so at least one run is always selected.
        int value = (int)Mathf.Round(Mathf.Lerp(0, maxChallengeNum, sliderValue));
        challengeNum = value <= 0 ? 1 : value;
        updateUI();
    }

    private void OnLeftSlider(GameObject go) {
        // The left arrow never goes below one run.
        if (challengeNum <= 1) {
            return;
        }

        challengeNum--;
        updateUI();
    }

    private void OnRightSlider(GameObject go) {
        // The right arrow never goes above the count that current stamina allows.
        if (challengeNum >= maxChallengeNum) {
            return;
        }
        challengeNum++;
        updateUI();
    }

    private void OnStartChallenge() {
        // The panel closes before the request goes out, so the result is shown by the progress
        // indicator and the settle screen, not by this panel.
        OnExit();
        requestQuickPKNPC();
    }

    // 查找目标战斗ID的植物获得Exp
    private int GetPlantExp(string plantPlayerId, List<PlayerPlantExpDelta> playerPlantExpDeltaList) {
        // Returns the experience of the first entry whose id matches, or 0 when the plant has no
        // entry.
        foreach (PlayerPlantExpDelta cur in playerPlantExpDeltaList) {
            if (plantPlayerId == cur.playerPlantId) {
                return cur.deltaExp;
            }
        }
        return 0;
    }

    private void challengeDidFinished() {
        // The progress indicator is hidden on both the success and the error path.
        RequestProgress.hide();

        if (resp_temp.errorCode == 0) {
            GameObject goSettleUI = CommonFunc.CreateGameObjectByPath("Prefab/SettleScene/SettleUI", null, new Vector3(0, 0, -2));
            SettleUI settleUIScript = goSettleUI.GetComponent<SettleUI>();
            List<SettlePlantInfo> plantInfoList = new List<SettlePlantInfo>();

            bool isReachMaxLevel = false;
            // Builds one settle row for each surviving plant, joining server level data with
            // static plant data looked up by npcId.
            for (int i = 0; i < resp_temp.livePlantLeveInfoList.Count; i++) {
                SettlePlantInfo plantInfo = new SettlePlantInfo();
                cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(resp_temp.livePlantLeveInfoList[i].npcId);
                plantInfo.plantFamily = plant.family;
                plantInfo.plantIconId = plant.plant_icon;
                plantInfo.plantId = plant.plant_id;
                plantInfo.plantLevel = resp_temp.livePlantLeveInfoList[i].level;
                plantInfo.plantName = plant.plant_name;
                plantInfo.plantExp = GetPlantExp(resp_temp.livePlantLeveInfoList[i].playerPlantId, resp_temp.playerPlantExpDeltaList);

                plantInfoList.Add(plantInfo);

                // Any plant flagged as reaching its max level, other than at level 99, makes the
                // settle screen show the max-level notice.
                if (resp_temp.livePlantLeveInfoList[i].isReachMaxLevel == 1 && resp_temp.livePlantLeveInfoList[i].level != 99) {
                    isReachMaxLevel = true;
                }
            }

            bool isPropertyArrayPlantLevelUp = false;
            List<PlayerPropertyArrayPlantExpInfo> pList = resp_temp.propertyArrayPlantDetailInfoList;
            // The property-array list can be null, in which case the flag stays false.
            if (pList != null) {
                for (int i = 0; i < pList.Count; i++) {
                    if (pList[i].isReachMaxLevel == 1 && pList[i].plantLevel != 99) {
                        isPropertyArrayPlantLevelUp = true;
                    }
                }
            }

            settleUIScript.initBatchSettle(resp_temp.attackerPlayerNBDelta, 0, resp_temp.winTimes, resp_temp.loseTimes, plantInfoList, resp_temp.pkLotteryPrizeInfoList,
                null, isReachMaxLevel, isPropertyArrayPlantLevelUp);

            PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();
            // Deducts cost times runs from the snapshot, so 50 - 6 * 3 leaves 32, then stores the
            // result as a short.
            playerInfo.physical = (short)(physical - physicalCost*challengeNum);
            UserData.GetInstance().SetPlayerInfo(playerInfo);
            // Both plant lists from the response are written to the local plant store after the
            // settle screen is built.
            SpriteHouseData.GetInstance().UpdatePlantsInfo(resp_temp.livePlantLeveInfoList);
            SpriteHouseData.GetInstance().UpdatePlantsInfo(resp_temp.propertyArrayPlantDetailInfoList);

        } else {
            Toast.showToast(resp_temp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
        }
    }

    private void requestQuickPKNPC() {
        // Shows progress with a second argument that grows by one for every five runs (12 runs
        // gives 3 + 2 = 5), and registers challengeDidFinished as its callback.
        RequestProgress.show("正在挑战，请稍候。。。", 3 + challengeNum / 5, challengeDidFinished);

        QuickPKNPCReq req = new QuickPKNPCReq();

        req.palyerArrayInfoList = UserInstanceData.GetInstance().GetPlayerArray();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        InstancesInfo instancesInfo = new InstancesInfo();
        // Instance id, mode and stage id are sent as single bytes, as is the run count below.
        instancesInfo.instancesId = (byte)CurrectInstanceInfo.getInstance().InstanceInfo.instance_id;
        instancesInfo.instancesMode = (byte)CurrectInstanceInfo.getInstance().Mode;
        InstancesStageInfo instancesStageInfo = new InstancesStageInfo();
        instancesStageInfo.instancesInfo = instancesInfo;
        instancesStageInfo.stageId = (byte)CurrectInstanceInfo.getInstance().StageInfo.stage_id;
        req.instancesStageInfo = instancesStageInfo;

        req.quickPkTimes = (byte)challengeNum;

        // Sent on channel 20; the reply arrives in onNetworkResponse with message code 222012.
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }

    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) {
        switch (errorType) {
        case JR_NetContants.MessageError.SUCCESS: {
                switch (msg.head.code) {
                case 222012: {
                        resp_temp = (QuickPKNPCResp)msg.message;
                        // On success the progress indicator is only told that the reply arrived;
                        // on failure challengeDidFinished is called directly so it hides the
                        // indicator and shows the server's error message.
                        if (resp_temp.errorCode == 0) {                          
                            RequestProgress.resposeReceived();
                        } else {
                            challengeDidFinished();
                        }
                    }
                    break;
                default:
                    break;
                }
            }
            break;
        // Any transport error logs and hides progress without touching resp_temp.
        default:
            Debug.LogError("QuickChallenge$onNetworkFail");
            RequestProgress.hide();
            break;
        }
    }
	
}
