/*
 * Runs the pet advancement screen. initAdvancedLayer binds it to the pet being advanced and loads
 * the 6-star, same-family candidates. Each slot button opens AdvancedSelectList, which calls back
 * into addPlantToTip with the chosen pet. The two slots hold the pets to be consumed, never the
 * advanced pet itself. advancedTempList collects their ids for the request. onAdvancedEvent checks
 * the preconditions and asks for confirmation, and onPlantDoAdvanceResp applies a successful
 * result and clears both slots.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

public class AdvancedLayer : MonoBehaviour
{
    public UILabel advanceMoney;
    //第一个按钮，按下的时候会弹出第二个按钮，第二个按钮相当于Tip
    private user_plant m_currentPlantInfo;
    public UIButton m_back;
    public UILabel m_advanceNum;
    /// <summary>
    /// Which slot the next pick from the list fills: 1 for the main-slot button, 2 for the deputy
    /// one, -1 once a pick has been applied.
    /// </summary>
    private int withButtonClick = -1;

    /// <summary>
    /// Icon objects shown over the two slot buttons; onAdvancedEvent treats a null value as an
    /// empty slot.
    /// </summary>
    private GameObject mainPlantBtTip;
    private GameObject deputyPlantBtTip;

    //用来储存用户当前拥有的宠物列表
    private List<user_plant> m_userPlantList;

    public AdvancedSelectList selectListManager;
    public UIButton mainPlantButton;
    public UIButton deputyPlantButton;

    /// <summary>
    /// Pets currently chosen for each slot, used to replace a slot's entry in advancedTempList and
    /// to delete the consumed pets after success.
    /// </summary>
    private user_plant mainPlantBt;
    private user_plant deputyPlantBt;

    //神兽进阶说明
    public UILabel m_des;
    public UILabel m_DeputyPetPointLabel;
    public UILabel m_MainPetPointLabel;

    private ManagePlantEvolution m_managePlantEvolution;

    //一键进阶的副宠列表
    private List<user_plant> advancedTempList = new List<user_plant>();

    /// <summary>
    /// Empties both slots by destroying their icons, clearing the bonus labels and nulling the
    /// chosen pets, so GetCanSelectedList offers every candidate again.
    /// </summary>
    void InitPlantBtTip()
    {
        if (mainPlantBtTip != null)
        {
            Destroy(mainPlantBtTip);
            m_DeputyPetPointLabel.text = string.Empty;
            mainPlantBtTip = null;
        }

        if (deputyPlantBtTip != null)
        {
            Destroy(deputyPlantBtTip);
            m_MainPetPointLabel.text = string.Empty;
            deputyPlantBtTip = null;
        }

        mainPlantBt = null;
        deputyPlantBt = null;
    }

    void OnDisable()
    {
        // Any hide, including the back button and reaching the advance cap, leaves the slots empty
        // for the next open.
        InitPlantBtTip();
    }

    /// <summary>
    /// Refuses while the advanced pet is under 6 stars, otherwise opens the list without the pets
    /// already in a slot and remembers slot 1 as the target.
    /// </summary>
    void OnMainPlantAdd(GameObject obj)
    {
        if (m_currentPlantInfo.plantDetail.plant_process < 6)
        {
            Toast.showToast("当前宠物未达6星，不可进阶!", ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        //初始化列表
        selectListManager.initAdvancePlantCanSelectedList(GetCanSelectedList(), m_currentPlantInfo.plantDetail.family);
        withButtonClick = 1;
    }

    void OnDeputyPlantAdd(GameObject obj)
    {
        if (m_currentPlantInfo.plantDetail.plant_process < 6)
        {
            Toast.showToast("当前宠物未达6星，不可进阶!", ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        //初始化列表
        selectListManager.initAdvancePlantCanSelectedList(GetCanSelectedList(), m_currentPlantInfo.plantDetail.family);
        withButtonClick = 2;
    }

    /// <summary>
    /// Hiding the object also runs OnDisable, so the slots are reset along with the temp list.
    /// </summary>
    void onAdvancedLayerBackEvent(GameObject obj)
    {
        gameObject.SetActive(false);
        m_managePlantEvolution.onAdvancedLayerBackEvent();
        advancedTempList.Clear();
    }


    /// <summary>
    /// Reached by name through the confirm dialog's ClickFuncName, so renaming it breaks the OK
    /// button; the waiting overlay is hidden again in onPlantDoAdvanceResp.
    /// </summary>
    void AdvancePlant()
    {
		advancedRequest();
		Waiting.ShowWaiting();
    }

    /// <summary>
    /// Checks run in a fixed order: star level first, then both slots filled, then coins against
    /// getAdvanceCoinCost. Only when all pass is the two-button confirmation shown.
    /// </summary>
    void onAdvancedEvent(GameObject obj)
    {
        if (m_currentPlantInfo.plantDetail.plant_process < 6)
        {
            Toast.showToast("当前宠物未达6星，不可进阶!", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        if (mainPlantBtTip == null || deputyPlantBtTip == null)
        {
            Toast.showToast("请添加副宠", ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();
        if (playerInfo.billingMoney < getAdvanceCoinCost())
        {
            Toast.showToast("金币不足。", ToastConfig.ToastShowLength.shortLen);
            return;
        }

        string content = "1、进阶之后2只副宠将会消失\n2、副宠的经验值全部增加到主宠";

        DialogBtnDefine defineCancel = new DialogBtnDefine();
        defineCancel.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
        defineCancel.closeDialog = true;

        DialogBtnDefine defineOk = new DialogBtnDefine();
        defineOk.BtnText = StringInfo.getString("确定进阶");
        defineOk.ClickBtnListener = gameObject;
        defineOk.ClickFuncName = "AdvancePlant";
        defineOk.closeDialog = true;

        DialogManager.showTwoBtnTextCommonDialog(content, defineOk, defineCancel);
    }

    /// <summary>
    /// Swaps the slot's previous pet for the new one, so advancedTempList holds at most one pet per
    /// slot. Example: the main slot holds A and the list is [A, B]; picking C for the main slot
    /// removes A and gives [B, C]. It must run before addPlantToTip overwrites mainPlantBt or
    /// deputyPlantBt, because it reads the old occupant from them. Any value other than 1 is
    /// treated as the deputy slot.
    /// </summary>
    private void AddToAdvancedTempList(user_plant plant, int withButtonClick)
    {
        if (withButtonClick == 1)
        {
            if (mainPlantBt != null)
            {
                for (int i = advancedTempList.Count - 1; i >= 0; i--)
                {
                    if (advancedTempList[i].plantInfo.playerPlantId == mainPlantBt.plantInfo.playerPlantId)
                    {
                        advancedTempList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        else
        {
            if (deputyPlantBt != null)
            {
                for (int i = advancedTempList.Count - 1; i >= 0; i--)
                {
                    if (advancedTempList[i].plantInfo.playerPlantId == deputyPlantBt.plantInfo.playerPlantId)
                    {
                        advancedTempList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        advancedTempList.Add(plant);
    }
    /// <summary>
    ///  根据传过来的UserPlant显示Tip
    /// </summary>
    /// <param name="userPlant"></param>
    public void addPlantToTip(user_plant userPlant)
    {
        // With no candidates at all, nothing is recorded.
        if (m_userPlantList.Count == 0)
        {
            return;
        }         
                
        var plant = userPlant;

        AddToAdvancedTempList(plant, withButtonClick);

        switch (withButtonClick)
        {
            case 1:
                {
                    if (mainPlantBtTip != null)
                    {
                        Destroy(mainPlantBtTip);
                        mainPlantBtTip = null;
                    }

                    // The bonus label compares plant_id, the species, with the advanced pet. A
                    // same-species ratio of 0.5 shows as "50%".
                    mainPlantBt = userPlant;

                    if (mainPlantBt.plantDetail.plant_id == m_currentPlantInfo.plantDetail.plant_id)
                    {
                        m_MainPetPointLabel.text = "提升比例:" + SpriteHouseData.GetInstance().GetSamePlantBonusRatio() * 100 + "%";
                    }
                    else
                    {
                        m_MainPetPointLabel.text = "提升比例:" + SpriteHouseData.GetInstance().GetDiffPlantBonusRatio() * 100 + "%";
                    }
                    // The icon is created at the slot button's local position and then moved to z
                    // -10, keeping its x and y.
                    mainPlantBtTip = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode", transform, mainPlantButton.transform.localPosition);
                    mainPlantBtTip.GetComponent<IconNode>().initIconNode(plant.plantInfo.plantIconId, plant.plantInfo.plantLevel, plant.plantDetail.family);
                    mainPlantBtTip.transform.localPosition = new Vector3(mainPlantBtTip.transform.localPosition.x, mainPlantBtTip.transform.localPosition.y, -10);
                }
                break;
            case 2:
                {
                    if (deputyPlantBtTip != null)
                    {
                        Destroy(deputyPlantBtTip);
                        deputyPlantBtTip = null;
                    }

                    deputyPlantBt = userPlant;

                    if (deputyPlantBt.plantDetail.plant_id == m_currentPlantInfo.plantDetail.plant_id)
                    {
                        m_DeputyPetPointLabel.text = "提升比例:" + SpriteHouseData.GetInstance().GetSamePlantBonusRatio() * 100 + "%";
                    }
                    else
                    {
                        m_DeputyPetPointLabel.text = "提升比例:" + SpriteHouseData.GetInstance().GetDiffPlantBonusRatio() * 100 + "%";
                    }
                    deputyPlantBtTip = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode", transform, deputyPlantButton.transform.localPosition);
                    deputyPlantBtTip.GetComponent<IconNode>().initIconNode(plant.plantInfo.plantIconId, plant.plantInfo.plantLevel, plant.plantDetail.family);
                    deputyPlantBtTip.transform.localPosition = new Vector3(deputyPlantBtTip.transform.localPosition.x, deputyPlantBtTip.transform.localPosition.y, -10);
                }
                break;
		}
		// Reset so a later pick is not applied to a slot unless a slot button was pressed again.
		withButtonClick = -1;
	}


    void advancedRequest()
    {
        // The stage sent is the recorded advance count plus one, or 1 when the pet has no record;
        // a pet advanced once sends 2.
        List<PlayerPlantAdvanceInfo> list = SpriteHouseData.GetInstance().getPlayerPlantAdvanceInfoList();
        byte mainCurrentStage = 1;
        foreach (PlayerPlantAdvanceInfo item in list)
        {
            if (item.playerPlantId == m_currentPlantInfo.plantInfo.playerPlantId)
            {
                mainCurrentStage = (byte)(item.advanceNum + 1);
                break;
            }
        }

        PlantDoAdvanceReq req = new PlantDoAdvanceReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.mainPlayerPlantId = m_currentPlantInfo.plantInfo.playerPlantId;
        req.mainCurrentStage = mainCurrentStage;

        List<SimpleString> assistPlayerPlantIdList = new List<SimpleString>();
        foreach (user_plant plant in advancedTempList)
        {
            SimpleString tmp = new SimpleString();
            tmp.m_str = plant.plantInfo.playerPlantId;
            Debug.Log(plant.plantInfo.playerPlantId);
            assistPlayerPlantIdList.Add(tmp);
        }
        req.assistPlayerPlantIdList = assistPlayerPlantIdList;

        // The assist ids are already copied into req, so clearing the temp list right after
        // sending does not change the request.
        NetWorkManager.getInstance().sendRequest(20, req, onPlantDoAdvanceResp);
        advancedTempList.Clear();
    }

    void onPlantDoAdvanceResp(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        // Waiting is hidden only when the message arrived without a network error.
        if (errorType == JR_NetContants.MessageError.NoError)
        {
			Waiting.HideWaiting();
            PlantDoAdvanceResp resp = (PlantDoAdvanceResp)msg.message;
            if (resp.errorCode == 0)
            {

                GameObject tip = (GameObject)Instantiate(Resources.Load("Prefab/PlantMain/AdvancedTip"));
                Debug.Log("tip gameObj:" + tip.gameObject.name + "," + tip+ "," + tip.GetComponent<AdvancedTip>() + m_currentPlantInfo.GetAdvanceNum() + 2);
                tip.GetComponent<AdvancedTip>().initMixResultTip();

                //进阶结果
                UserData.GetInstance().ChangeUserBalance(resp.balanceInfoList);

                // The consumed ids must be read here, before InitPlantBtTip below nulls
                // mainPlantBt and deputyPlantBt.
                List<string> plantIdList = new List<string>();
                if (mainPlantBt != null)
                {
                    plantIdList.Add(mainPlantBt.plantInfo.playerPlantId);
                }
                if (deputyPlantBt != null)
                {
                    plantIdList.Add(deputyPlantBt.plantInfo.playerPlantId);
                }

                m_currentPlantInfo.ChangePlayerPlantDetailInfo(resp.playerPlantDetailInfo);
                m_managePlantEvolution.ChangeCurrentPlant(m_currentPlantInfo);
                // Removes the two consumed pets from the local pet data, matching their
                // disappearance on the server.
                SpriteHouseData.GetInstance().DelPlantByPlayerPlantIdList(plantIdList);

                m_managePlantEvolution.plantSceneManager.refreshPlantInfo(m_currentPlantInfo.plantInfo.playerPlantId);

                SpriteHouseData.GetInstance().SetNewAdvanceInfo(m_currentPlantInfo, m_currentPlantInfo.GetAdvanceNum() + 1, resp.additionProperty);
                // Both the stored advance info and the label use GetAdvanceNum() + 1, read after
                // the detail info has been replaced.
                m_advanceNum.text = string.Empty + (m_currentPlantInfo.GetAdvanceNum() + 1) + "阶";

                InitPlantBtTip();
                // At two advances the cap screen replaces this layer.
                if (m_currentPlantInfo.GetAdvanceNum() == 2)
                {
                    m_managePlantEvolution.ShowAdvanceMax();
                    gameObject.SetActive(false);
                }
            }
            else
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
            }
        }
    }


    /// <summary>
    /// 获取可选择的副宠列表（排除已选中的主副宠）
    /// </summary>
    /// <returns></returns>
    List<user_plant> GetCanSelectedList()
    {
        List<user_plant> canSelectedList = new List<user_plant>();

        // Candidates are matched by playerPlantId; with both slots empty the result holds the
        // whole candidate list.
        foreach (user_plant plant in m_userPlantList)
        {
            if (mainPlantBt != null && mainPlantBt.plantInfo.playerPlantId == plant.plantInfo.playerPlantId)
            {
                continue;
            }
            if (deputyPlantBt != null && deputyPlantBt.plantInfo.playerPlantId == plant.plantInfo.playerPlantId)
            {
                continue;
            }

            canSelectedList.Add(plant);
        }

        return canSelectedList;
    }

    public void initAdvancedLayer(user_plant currentPlantInfo, ManagePlantEvolution managePlantEvolution)
    {
        // A pet already advanced twice goes straight to the cap screen, and no state on this layer
        // is set.
        if (currentPlantInfo.GetAdvanceNum() == 2)
        {
            managePlantEvolution.ShowAdvanceMax();
            gameObject.SetActive(false);
            return;
        }

        // The description embeds the current same-species and different-species ratios as
        // percentages.
        m_des.text = "1、进阶主宠，副宠当前星级必须为6星且为同系。\n"
            + "2、进阶后副宠消失，副宠的经验全部增加到主宠\n"
            + "3、副宠与主宠相同可提升主宠" + SpriteHouseData.GetInstance().GetSamePlantBonusRatio() * 100
            + "%的属性，不同则提升" + SpriteHouseData.GetInstance().GetDiffPlantBonusRatio() * 100 + "%的属性\n"
            + "4、提升的属性包含生命，攻击，物防，魔防\n"
            + "5、进阶加成的属性不会影响到组合，阵法\n"
            + "6、宠物进阶2次后额外开启一个被动技能格";

        m_MainPetPointLabel.text = string.Empty;
        m_DeputyPetPointLabel.text = string.Empty;
        advancedTempList = new List<user_plant>();
        m_managePlantEvolution = managePlantEvolution;
        // m_currentPlantInfo must be set before getAdvanceCoinCost runs below, since the cost
        // lookup reads it.
        m_currentPlantInfo = currentPlantInfo;
        // The candidate query takes the advanced pet's own id as well as its family.
        m_userPlantList = SpriteHouseData.GetInstance().getPlantByFamilyAndMaxProcess(currentPlantInfo.plantDetail.family, currentPlantInfo.plantInfo.playerPlantId); //直接获取满足要求的（星级，家族）宠物列表
        advanceMoney.text = string.Empty + getAdvanceCoinCost();
        m_advanceNum.text = string.Empty + (currentPlantInfo.GetAdvanceNum() + 1) + "阶";

        InitPlantBtTip();
        //如果达到6星，则不可返回
        if (currentPlantInfo.plantDetail.plant_process >= 6)
        {
            m_back.gameObject.SetActive(false);
        }
        else
        {
            m_back.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// 获取进阶费用
	/// </summary>
	/// <returns></returns>
    int getAdvanceCoinCost()
    {
        // Scans every advance record, so if several match, the last one wins; no match counts as
        // zero advances.
        List<PlayerPlantAdvanceInfo> list = SpriteHouseData.GetInstance().getPlayerPlantAdvanceInfoList();

        int advanceNum = 0;
        foreach (PlayerPlantAdvanceInfo item in list)
        {
            if (m_currentPlantInfo.plantInfo.playerPlantId == item.playerPlantId)
            {
                advanceNum = item.advanceNum;
            }
        }

        const_buy_event buyEvent = null;
        // Buy event 8 prices the first advance and buy event 9 prices any later one.
        if (advanceNum == 0)
        {
            buyEvent = PersistenceGameData.GetInstance().getBuyEventById(8);
        }
        else
        {
            buyEvent = PersistenceGameData.GetInstance().getBuyEventById(9);
        }

        if (buyEvent != null)
        {
            return buyEvent.money_cost;
        }
        else
        {
            // Fallback cost used when the buy event is missing.
            return 9000000;
        }
    }
}
