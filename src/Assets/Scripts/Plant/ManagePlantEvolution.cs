/*
 * Fills an evolution panel for one plant and sends the evolution request to the server.
 * initPlantEvolution must run first: it loads the evolution record, then either switches to the
 * max or advanced view through checkEvolutionMax, or builds a preview of the evolved plant and
 * walks the cost list to set the labels, the two validity flags and the lack-material tip.
 * OnStartEvolution reads those flags to send the request directly, show a purchase dialog that
 * calls CheckAndRequestEvolutionPlant, or show a toast. requestEvolutionPlant sends message 20,
 * and onNetworkResponse writes balances, materials, the plant at currentPlantIndex, its list node
 * and the scene back.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;
using ProtocolBuffer;

public class ManagePlantEvolution : MonoBehaviour {
    public UIIconManager materialIcon;
    public UILabel materialNumLabel;
    public UILabel consumeInfo;
    public UILabel levelInfo;
    public Transform consumeView;
    public Transform EvolutionMaxView;
    public Transform advancedLayer;
    public PlantScene plantSceneManager;
    public ManageEvolutionResult evolutionResultManager;
    public PlantBaseInfo plantBaseInfoManager;
    /// <summary>
    /// Slot used both in SpriteHouseData and in ListManager, so the evolved plant replaces the
    /// entry at this same index after a successful response.
    /// </summary>
    private int currentPlantIndex;
    private user_plant currentPlantInfo;
    /// <summary>
    /// Null, or a dst_plant_id of 0, marks a plant that cannot evolve further;
    /// requestEvolutionPlant and OnMeterialAchieve read plant_evolution_id from it.
    /// </summary>
    private cap_plant_evolution evolutionInfo;
    /// <summary>
    /// Cost entry of the material consumed, set only when the cost list has a non-currency entry;
    /// onNetworkResponse uses it to deduct the material locally.
    /// </summary>
    private cap_plant_evolution_cost materialCost;
    /// <summary>
    /// Stays true only if currency, material and level checks all pass in initPlantEvolution.
    /// </summary>
    private bool isEvolutionValid;
    // 是否存在因为材料不足的原因导致进化不可行，不包括钻石金币不足
    private bool m_isEvolutionValidOnlyMaterialNotEnough;
    // 如果因为材料不足导致进化不可行，则此值不为空
    private LackMaterialInfo m_lackMaterialInfo;

    //记录参与升级计算的Plant Index
    private List<int> addedPlantIndexList;
    public Transform plantIconParent;

    //七个宠物，目前最高进阶
    public GameObject m_advanceMax;

    /// <summary>
    /// Both flags start true and each failed check clears them, so their final values are the
    /// combined result of all checks below.
    /// </summary>
    public void initPlantEvolution(user_plant plant, int index)
    {
        // Cleared before anything else so a tip or material cost left from a previously shown
        // plant cannot reach the dialog or the material deduction.
        m_lackMaterialInfo = null;
        materialCost = null;
        isEvolutionValid = true;
        m_isEvolutionValidOnlyMaterialNotEnough = true;
        currentPlantIndex = index;
        currentPlantInfo = plant;

        //从数据文件中获取进化相关信息
        evolutionInfo = 
            PersistenceGameData.GetInstance()
                               .getPlantEvolutionInfoById(plant.
                                                          plantDetail.
                                                          plant_id);
        //如果进化到最大，隐藏进化相关节点，显示进化到最大图标
        if (checkEvolutionMax(evolutionInfo))
        {
            return;
        }

        // Id of the plant this one turns into; it drives the preview and the new level cap.
        int plantId = evolutionInfo.dst_plant_id;

        this.advancedLayer.gameObject.SetActive(false);

        cap_plant newPlant = PersistenceGameData.GetInstance().GetPlantById(plantId);

        // The preview keeps the current plant's level and experience and changes only the species
        // and name, so the base info panel shows what this same plant would look like after
        // evolving.
        PlayerPlantDetailInfo newPlantInfo = new PlayerPlantDetailInfo();
        newPlantInfo.plantId = plantId;
        newPlantInfo.expGap = plant.plantInfo.expGap;
        newPlantInfo.effortExp = plant.plantInfo.effortExp;
        newPlantInfo.plantLevel = plant.plantInfo.plantLevel;
        newPlantInfo.nickName = newPlant.plant_name;

        user_plant evolutionPlant = new user_plant();
        evolutionPlant.plantInfo = newPlantInfo;
        evolutionPlant.plantDetail = newPlant;

        plantBaseInfoManager.initPlantBaseInfo(
            PlantBaseInfo.plantBaseInfoType.ForEvolution, evolutionPlant, 20000, "进化后");
        plantBaseInfoManager.lockButton.SetActive(false);
        plantBaseInfoManager.setBgColor(new Color(1, 1, 0.5f));

        // Every label color starts green and a failed check switches it to red: colorNum1 for
        // currency, colorNum2 for material, colorNum3 for level.
        string consumeTypeStr = string.Empty;
        int consumeNum = 0;
        string materialName = string.Empty;
        int needMaterialNum = 0;
        int materialHaveNum = 0;
        string colorNum1 = "[00ff00]";
        string colorNum2 = "[00ff00]";
        string colorNum3 = "[00ff00]";
        List<cap_plant_evolution_cost> plantEvolutionCostList = PersistenceGameData.GetInstance().
            getPlantEvolutionCostListById(evolutionInfo.plant_evolution_id);
        
        //获取进化相关所有的材料消耗
        foreach (cap_plant_evolution_cost evolutionCost in plantEvolutionCostList)
        {
            // Type 1 is gold checked against billingMoney, type 2 is diamonds, and any other type
            // is a material; if several entries share a branch, the later one overwrites the
            // displayed name and count.
            if (evolutionCost.consume_type == 1)
            {
                consumeTypeStr = "金币";
                consumeNum = evolutionCost.consume_num;
                if (UserData.GetInstance().GetPlayerInfo().billingMoney < consumeNum)
                {
                    isEvolutionValid = false;
                    // A currency shortage also rules out the purchase dialog, because buying the
                    // material would not cover it.
                    m_isEvolutionValidOnlyMaterialNotEnough = false;
                    colorNum1 = "[ff0000]";
                }
                
            } 
            else if (evolutionCost.consume_type == 2)
            {
                consumeTypeStr = "钻石";
                consumeNum = evolutionCost.consume_num;
                if (UserData.GetInstance().GetPlayerInfo().diamond < consumeNum)
                {
                    isEvolutionValid = false;
                    m_isEvolutionValidOnlyMaterialNotEnough = false;
                    colorNum1 = "[ff0000]";
                }
            } 
            else
            {
                    cap_material material = PersistenceGameData.
                        GetInstance().
                        GetMaterialById(evolutionCost.consume_ref_id);
                    //进化素材图标
                    materialIcon.ShowIconByIconId(
                        Globe.ICON_TYPE.ICON_TYPE_ITEM,material.material_icon);
                    materialName = material.material_name;
                    needMaterialNum = evolutionCost.consume_num;
                    materialCost = evolutionCost;
                    List<user_material> userMaterialList = 
                        WarehouseMaterialData.GetInstance().GetPlayerMaterialList();
                    // If the player has no stack of this material, materialHaveNum stays 0.
                    foreach (user_material material2 in userMaterialList)
                    {
                        if (material2.materialDetail.material_id == evolutionCost.consume_ref_id)
                        {
                            materialHaveNum = material2.materialInfo.materialNum;
                            break;
                        }
                    }
                    if (materialHaveNum < needMaterialNum)
                    {
                        int payType = material.material_pay_type;
                        m_lackMaterialInfo = new LackMaterialInfo();
                        m_lackMaterialInfo.payType = payType;
                        // Price of the missing materials: needing 5, having 2 and a
                        // material_pay_num of 10 gives lackNum 30, and the tip offers 30 of the
                        // currency for 3 materials.
                        m_lackMaterialInfo.lackNum = (needMaterialNum-materialHaveNum) * material.material_pay_num;
                        // Only payType 1 is labelled gold; every other pay type is shown as
                        // diamonds.
                        string payTypeString = "钻石";
                        if (payType == 1)
                        {
                            payTypeString = "金币";
                        }
                        m_lackMaterialInfo.tip =
                            "进化材料不足，你愿意花费[11E700]"
                            + m_lackMaterialInfo.lackNum + "[-]" + payTypeString
                            + "购买[11E700]" + (needMaterialNum - materialHaveNum)
                            + "[-]个（" + materialName + "）进化宠物吗？";

                        isEvolutionValid = false;
                        //进化素材框红色
                        colorNum2 = "[ff0000]";
                        //如果是只缺材料，且材料在野生作战能够获取，则可以被临时购买材料解锁
                        if (material.material_pay_num == 0)
                        {
                            // With material_pay_num 0 the lack price would be 0, so the purchase
                            // route is turned off for this material.
                            m_isEvolutionValidOnlyMaterialNotEnough = false;
                        }
                        

                    }
            }
        }

        // The level check runs after the costs and clears both flags, so a low level always ends
        // in the toast rather than the dialog.
        if (plant.plantInfo.plantLevel < evolutionInfo.min_plant_level)
        {
            isEvolutionValid = false;
            m_isEvolutionValidOnlyMaterialNotEnough = false;
            colorNum3 = "[ff0000]";
        }

        // Shows need over have with only the needed count colored, for example "[ff0000]5[-]/2"
        // when 5 are needed and 2 owned.
        materialNumLabel.text = colorNum2 + needMaterialNum + "[-]/" + materialHaveNum;

        consumeInfo.text = "升级到下一级需要：" + "\n" +
                           "[ffff00]宠物等级[-] " + colorNum3 +
                           evolutionInfo.min_plant_level + "[-]" +
                           "\n" + "[ffff00]" +
                           materialName + "[-] " + colorNum2 +
                           "x" + needMaterialNum + "[-]" +
                           "\n" +
                           "[ffff00]" + consumeTypeStr + "[-] " + colorNum1 +
                           "x" + consumeNum + "[-]";
        // Compares the level cap of the current plant's process with that of the evolved plant's
        // process.
        levelInfo.text =
            "[ffff00]" + plant.plantInfo.nickName + "[-]" +
            " 当前星级 [ffff00]" + plant.plantDetail.plant_process + "[-]" + "\n" +
            "当前宠物等级上限：[ffff00]" +
            PersistenceGameData.GetInstance()
                               .getLevelInfoByProcess(plant.plantDetail.plant_process).
                               max_level + "[-]" + "\n" +
            "新宠物等级上限：[ffff00]" +
            PersistenceGameData.GetInstance()
                               .getLevelInfoByProcess(newPlant.plant_process).
                               max_level + "[-]";
    }

    /// <summary>
    /// Only stores the plant at the remembered index; no label or scene is refreshed here.
    /// </summary>
    public void ChangeCurrentPlant(user_plant userPlant)
    {
        SpriteHouseData.GetInstance()
                       .SetUserPlantByIdx(currentPlantIndex, userPlant);
    }

    public void ShowAdvanceMax()
    {
        m_advanceMax.SetActive(true);
    }

    /// <summary>
    /// Relies on currentPlantInfo, so initPlantEvolution sets it before calling this. Returns true
    /// when no evolution target exists: plants whose max_plant_process is 6 or more get the
    /// AdvancedLayer, others get the max view. Otherwise it restores the normal base info and
    /// consume views and returns false.
    /// </summary>
    private bool checkEvolutionMax(cap_plant_evolution evolutionInfo)
    {
        if (evolutionInfo == null || evolutionInfo.dst_plant_id == 0)
        {
            //1.隐藏基本信息
            plantBaseInfoManager.hideSelf(false);
            //2.隐藏消耗信息
            this.consumeView.gameObject.SetActive(false);

            //是否为稀有化进阶
            if(6 <= currentPlantInfo.plantDetail.max_plant_process)
            {
            	this.advancedLayer.gameObject.SetActive(true);
                this.EvolutionMaxView.gameObject.SetActive(false);
                m_advanceMax.gameObject.SetActive(false);
                
                AdvancedLayer tmp = this.advancedLayer.GetComponent<AdvancedLayer>();
                tmp.initAdvancedLayer(currentPlantInfo, this);
            }
            else
            {
                m_advanceMax.gameObject.SetActive(false);
                this.advancedLayer.gameObject.SetActive(false);
                //3.显示满级信息
                this.EvolutionMaxView.gameObject.SetActive(true);
            }
            
            return true;
        }
        else
        {
            m_advanceMax.gameObject.SetActive(false);
            this.EvolutionMaxView.gameObject.SetActive(false);
            plantBaseInfoManager.showSelf(false);
            this.consumeView.gameObject.SetActive(true);
            return false;
        }
    }

    /// <summary>
    /// The VIP check comes first and ends the click. During a guide, the request is sent even if
    /// the checks failed.
    /// </summary>
    void OnStartEvolution()
    {
        //检查宠物是否为VIP托管宠物
        if (!CommonFunc.VipPlantCanUsed(currentPlantInfo.plantInfo.playerPlantId))
        {
            List<VIPDialogType> showDialogList = new List<VIPDialogType>();
            showDialogList.Add(VIPDialogType.care);
            CommonFunc.showVipPlantDialog(
                currentPlantInfo.plantInfo.playerPlantId, showDialogList); 
            return;
        }

        if (isEvolutionValid || GuideManager.getInstance().IsGuidingState())
        {
            requestEvolutionPlant();
        }
        else if (m_isEvolutionValidOnlyMaterialNotEnough)
        {
            // The button names CheckAndRequestEvolutionPlant with this GameObject as the click
            // listener, so the method is reached by name.
            DialogBtnDefine btn1 = new DialogBtnDefine();
            btn1.BtnText = "进化";
            btn1.ClickBtnListener = gameObject;
            //此处应验证进化需要的材料因为是否是因为钻石金币不足导致
            btn1.ClickFuncName = "CheckAndRequestEvolutionPlant";
            btn1.closeDialog = true;


            DialogBtnDefine btn2 = new DialogBtnDefine();
            btn2.BtnText = "取消";
            btn2.closeDialog = true;
            // This branch is only reached when the only failed check was a purchasable material,
            // since every other failure clears the flag, so m_lackMaterialInfo was set in
            // initPlantEvolution.
            string dialogInfo = m_lackMaterialInfo.tip;

            DialogManager.showTwoBtnTextCommonDialog(dialogInfo, btn1, btn2);
        }
        else
        {

            Toast.showToast("未达到进化条件", ToastConfig.ToastShowLength.shortLen);
            SoundPlayer.getInstance().playSoundEffectById(19);
        }
    }

    /// <summary>
    /// Reads the balance again at click time. Missing gold ends with a toast, missing diamonds
    /// opens the recharge dialog, and any other pay type goes straight to the request.
    /// </summary>
    private void CheckAndRequestEvolutionPlant()
    {
        if (m_lackMaterialInfo.payType == 1)
        {
            if (UserData.GetInstance().GetPlayerInfo().billingMoney <
                m_lackMaterialInfo.lackNum)
            {
                Toast.showToast("金币不足", ToastConfig.ToastShowLength.shortLen);
                SoundPlayer.getInstance().playSoundEffectById(19);
                return;

            }
        }
        else if (m_lackMaterialInfo.payType == 2)
        {
            if (UserData.GetInstance().GetPlayerInfo().diamond <
                m_lackMaterialInfo.lackNum)
            {
                CommonFunc.RechargeDialog(gameObject);
                return;
            }
        }
        requestEvolutionPlant();
    }

    private void Recharge()
    {
        CommonFunc.Recharge(null);
    }

    private void requestEvolutionPlant()
    {
        // The waiting overlay is hidden again in onNetworkResponse on every path that gets a
        // response.
        Waiting.ShowWaiting();
        EvolutionPlantReq req = new EvolutionPlantReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.playerPlantId = currentPlantInfo.plantInfo.playerPlantId;
        // Sends the id of the evolution record, so evolutionInfo must be non-null here.
        req.plantEvolutionId = evolutionInfo.plant_evolution_id;
        NetWorkManager.getInstance().sendRequest(
            20, 
            req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
    }

    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        // A network error only hides the overlay; no message is shown to the player.
        if (errorType == JR_NetContants.MessageError.NoError)
        {
            Waiting.HideWaiting();
            EvolutionPlantResp resp = (EvolutionPlantResp)msg.message;
            if (resp.errorCode == 0)
            {
                // Both the gold and diamond balances are replaced with the server's values,
                // whichever currency was charged.
                UserData.GetInstance()
                        .ChangeUserBalance(resp.nbBbalanceInfo);
                UserData.GetInstance()
                        .ChangeUserBalance(resp.diamondBalanceInfo);
                // Deducts the configured consume_num from the stored cost entry, not the amount
                // the player lacked.
                if (materialCost != null)
                    WarehouseMaterialData.GetInstance().
                        RemovePlayerMaterial(
                            materialCost.consume_ref_id, materialCost.consume_num);
                // Builds the evolved plant from the server data while keeping the gem grid count
                // of the old plant.
                user_plant userPlant =
                    new user_plant(resp.playerPlantInfo,
                                   currentPlantInfo.m_gemGridNum);
                SpriteHouseData.GetInstance().
                    SetUserPlantByIdx(currentPlantIndex, userPlant);
                // currentPlantInfo still holds the old plant here, so the result view gets before
                // and after.
                evolutionResultManager.initEvolutionResult(
                    currentPlantInfo, userPlant);
                
                // Rebuilds the list node so the plant list shows the new icon and level; isArray 1
                // maps to inArray true, any other value to false.
                PlantNodeInfo tmpNodeInfo = new PlantNodeInfo();
                tmpNodeInfo.iconId = resp.playerPlantInfo.plantIconId;
                tmpNodeInfo.level = resp.playerPlantInfo.plantLevel;
                tmpNodeInfo.family = currentPlantInfo.plantDetail.family;

                if (currentPlantInfo.plantInfo.isArray == 1)
                {
                    tmpNodeInfo.inArray = true;
                }
                else
                {
                    tmpNodeInfo.inArray = false;
                }

                ListManager.getInstance().SetNodeItem<PlantNodeInfo>(
                    currentPlantIndex, tmpNodeInfo);
                
                plantSceneManager.refreshPlantInfo(false, 0);



            }
            else
            {

                // Shows the server's message; the overlay was already hidden above.
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
        }
        else
        {
            Waiting.HideWaiting();
        }
    }

    //点击获取该材料的途径
    void OnMeterialAchieve()
    {
        Debug.Log("-------- OnMeterialAchieve ---------");
        //获得材料的途径列表
        string achieveType = string.Empty;
        // Scans the cost list for material entries and takes the first achieve row whose
        // material_id matches. If several materials are listed, the last one decides, and
        // achieveType stays empty when no row matches.
        List<cap_plant_evolution_cost> plantEvolutionCostList = PersistenceGameData.GetInstance().
        getPlantEvolutionCostListById(evolutionInfo.plant_evolution_id);
        foreach (cap_plant_evolution_cost evolutionCost in plantEvolutionCostList)
        {
            if (evolutionCost.consume_type != 1 &&
                evolutionCost.consume_type != 2) 
            {
                cap_material material = PersistenceGameData.GetInstance().
                    GetMaterialById(evolutionCost.consume_ref_id);
                List<cap_material_achieve_type> materialAchieveTypeList = 
                    PersistenceGameData.GetInstance().
                        GetMaterialAchieveList();
                foreach (cap_material_achieve_type materialAchieveType 
                    in materialAchieveTypeList) {
                    if (materialAchieveType.material_id == material.material_id) {
                        achieveType = materialAchieveType.achieve_type;
                        break;
                    }
                }
            }
        }
        //打开界面
        GameObject materialAchieveLayer =
            CommonFunc.CreateGameObjectByPath(
                "Prefab/Plant/MaterialAchieveLayer", null,
                new Vector3(0, 0, 0));
        materialAchieveLayer.GetComponent<MaterialAchieveLayer>().init(achieveType);
    }

    /// <summary>
    /// Shows again the base info and consume views that OnAdvancedButtonClick hides.
    /// </summary>
    public void onAdvancedLayerBackEvent()
    {
        plantBaseInfoManager.gameObject.SetActive(true);
        consumeView.gameObject.SetActive(true);
    }

    private void OnAdvancedButtonClick(GameObject obj)
    {
        Debug.Log("OnAdvancedButtonClick");
        // Uses the same threshold of 6 as checkEvolutionMax for rare plants that can advance.
        if (currentPlantInfo.plantDetail.max_plant_process < 6)
        {
            Toast.showToast("该宠物不是稀有宠物或超稀有宠物，不可进阶！",
                            ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        else
        {
            // The base info and consume views are hidden before the AdvancedLayer is shown and
            // initialised with this manager.
            plantBaseInfoManager.gameObject.SetActive(false);
            consumeView.gameObject.SetActive(false);
            this.advancedLayer.gameObject.SetActive(true);
            AdvancedLayer tmp = this.advancedLayer.GetComponent<AdvancedLayer>();
            tmp.initAdvancedLayer(currentPlantInfo, this);
        }
    }
}
