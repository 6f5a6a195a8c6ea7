/*
 * Shows and carries out the level-up of one property slot. init subscribes the money and material
 * refresh handlers to their data notifications, then calls realInit. realInit reads the current
 * level's config, fills the labels and caches the costs that the two following refreshes compare
 * against. OnUpdate checks material and gold, and diamonds when the box is ticked, then sends the
 * upgrade request. onNetworkResponse applies the result locally and pushes the new level back to
 * ManagePlantProperty. OnExit removes the notifications and hides the panel.
 */
using UnityEngine;
using TaltaNex.Network;

public class ManageUpdateProperty : MonoBehaviour
{
    public GameObject m_normalContent;
    public GameObject m_maxLevelContent;
    // button
    public UIButton m_updateButton;

    // content
    public UILabel m_currentPropertyName;
    public UILabel m_currentPropertyLv;
    public UILabel m_currentPropertyDesc;
    public UILabel m_nextPropertyName;
    public UILabel m_nextPropertyLv;
    public UILabel m_nextPropertyDesc;

    public UILabel m_materialName;
    public UILabel m_materialProcess;
    public UILabel m_moneyProcess;
    public UILabel m_upgradeProbability;

    public UILabel m_costAndSuccessProbability;

    public UICheckbox m_useDiamond;

    /// <summary>
    /// The slot being upgraded; after a successful upgrade it is replaced by the user's stored
    /// entry of the same type.
    /// </summary>
    PlayerPropertyArray m_playerPropertyArrayInfo;
    ManagePlantProperty m_managePlantProperty;


    /// <summary>
    /// Costs cached from the current level's config in realInit; they keep their old values once
    /// the slot reaches its top level.
    /// </summary>
    int needMaterialNum;
    int ownMaterialNum;
    user_material userMaterialInfo;
    int needMoneyNum;
    /// <summary>
    /// Owned amounts set by the two refresh methods; checkMoney and checkMaterialNum compare them
    /// with the cached costs.
    /// </summary>
    uint ownMoneyNum;
    int needDiamond;
    /// <summary>
    /// Config of the slot's current level. refreshUserMaterialInfo reads the material id from it,
    /// so realInit must run before that refresh.
    /// </summary>
    cap_property_array_lv_info propertyLvInfo;

    /// <summary>
    /// The notifications added here are removed in OnExit. realInit is called with maxLevel false,
    /// so the slot must have a next-level config; ManagePlantProperty.OnUpdateProperty checks that
    /// before calling.
    /// </summary>
    public void init(PlayerPropertyArray propertyArrayInfo, ManagePlantProperty managePlantProperty)
    {
        showNormalLevelContent();
        //界面添加父所需要资源界面显示的事件
        UserData.GetInstance().AddNotify(new DataChangeNotify(refreshUserMoneyInfo));
        WarehouseMaterialData.GetInstance().AddNotify(new DataChangeNotify(refreshUserMaterialInfo));

        m_managePlantProperty = managePlantProperty;
        realInit(propertyArrayInfo, managePlantProperty, false);
        refreshUserMaterialInfo();
        refreshUserMoneyInfo();
    }

    /// <summary>
    /// Up rates are shown as rounded percents, so 0.156 becomes 16%. With maxLevel false, the next
    /// level's config is read directly for its rate. With true, only the max-level content is shown
    /// and the cached costs stay as they were.
    /// </summary>
    public void realInit(PlayerPropertyArray propertyArrayInfo, ManagePlantProperty managePlantProperty, bool maxLevel)
    {
        propertyLvInfo = PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(propertyArrayInfo.arrayType, propertyArrayInfo.arrayLevel);
        m_playerPropertyArrayInfo = propertyArrayInfo;
        m_currentPropertyName.text = getPropertyNameByType(propertyLvInfo.array_type);
        m_currentPropertyLv.text = "LV." + propertyLvInfo.array_level;
        m_currentPropertyDesc.text = getPropertyDesc(propertyLvInfo.array_type) + Mathf.RoundToInt((float)propertyLvInfo.array_property_up_rate * 100) + "%";

        if (!maxLevel)
        {
            showNormalLevelContent();
            m_nextPropertyName.text = getPropertyNameByType(propertyLvInfo.array_type);
            m_nextPropertyLv.text = "LV." + (propertyLvInfo.array_level + 1);
            cap_property_array_lv_info temp = PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(propertyLvInfo.array_type, propertyLvInfo.array_level + 1);
            m_nextPropertyDesc.text = getPropertyDesc(propertyLvInfo.array_type) + Mathf.RoundToInt((float)temp.array_property_up_rate * 100) + "%";

            needMaterialNum = propertyLvInfo.upgrade_level_material_num;
            needMoneyNum = propertyLvInfo.upgrade_level_gold_num;
            needDiamond = propertyLvInfo.upgrade_extra_diamond_cost;

            m_upgradeProbability.text = (Mathf.RoundToInt((float)propertyLvInfo.array_lv_upgrade_probability * 100)).ToString() + "%";
            // The extra line joins the diamond cost with the extra success chance, both rounded
            // the same way as the rates above.
            m_costAndSuccessProbability.text = (propertyLvInfo.upgrade_extra_diamond_cost).ToString() + "，增加" + (Mathf.RoundToInt((float)propertyLvInfo.upgrade_lv_add_extra_probability * 100)).ToString() + "%成功几率";
        }
        else
        {
            showMaxLevelContent();
        }
    }

    private void showMaxLevelContent()
    {
        this.m_maxLevelContent.SetActive(true);
        this.m_normalContent.SetActive(false);
        // The upgrade button is disabled and grayed only in the max-level view;
        // showNormalLevelContent restores it.
        m_updateButton.isEnabled = false;
        m_updateButton.transform.GetComponentInChildren<UILabel>().color = Color.gray;
    }

    private void showNormalLevelContent()
    {
        this.m_maxLevelContent.SetActive(false);
        this.m_normalContent.SetActive(true);
        m_updateButton.isEnabled = true;
        m_updateButton.transform.GetComponentInChildren<UILabel>().color = Color.white;
    }

    private void refreshUserMaterialInfo()
    {
        // When the user holds none of the material, the owned count is 0 and the name comes from
        // the static material config. The label shows needed / owned, with the owned count
        // coloured according to whether checkMaterialNum passes.
        userMaterialInfo = WarehouseMaterialData.GetInstance().GetMaterialInfoByMaterialId(propertyLvInfo.upgrade_level_material_id);
        if (userMaterialInfo == null)
        {
            this.ownMaterialNum = 0;
            cap_material materialInfo = PersistenceGameData.GetInstance().GetMaterialById(propertyLvInfo.upgrade_level_material_id);
            m_materialName.text = materialInfo.material_name + "：";
        }
        else
        {
            this.ownMaterialNum = userMaterialInfo.materialInfo.materialNum;
            m_materialName.text = userMaterialInfo.materialDetail.material_name + "：";
        }

        if (checkMaterialNum())
        {
            m_materialProcess.text = "[FFFFFF]" + this.needMaterialNum + " / [-][5BFE01]" + this.ownMaterialNum + "[-]";
        }
        else
        {
            m_materialProcess.text = "[FFFFFF]" + this.needMaterialNum + " / [-][FF0000]" + this.ownMaterialNum + "[-]";
        }
    }

    private void refreshUserMoneyInfo()
    {
        // Gold is read from billingMoney, and the owned amount is coloured according to
        // checkMoney, as in the material label.
        ownMoneyNum = UserData.GetInstance().GetPlayerInfo().billingMoney;
        if (checkMoney())
        {
            this.m_moneyProcess.text = "[FFFFFF]" + this.needMoneyNum + " / [-][5BFE01]" + this.ownMoneyNum + "[-]";
        }
        else
        {
            this.m_moneyProcess.text = "[FFFFFF]" + this.needMoneyNum + " / [-][FF0000]" + this.ownMoneyNum + "[-]";
        }
    }

    private string getPropertyNameByType(int type)
    {
        switch (type)
        {
            case 1:
                return "【生命阵位】";
            case 2:
                return "【物攻阵位】";
            case 3:
                return "【魔攻阵位】";
            case 4:
                return "【物防阵位】";
            default:
                return "【魔防阵位】";
        }
    }

    private string getPropertyDesc(int type)
    {
        // The description is completed in realInit with the rounded percent. Types 1 to 4 are
        // explicit and any other value takes the default.
        string text = "所有出战宠物增加该阵位宠物基础";
        switch (type)
        {
            case 1:
                return text + "生命值的";
            case 2:
                return text + "物攻值的";
            case 3:
                return text + "魔攻值的";
            case 4:
                return text + "物防值的";
            default:
                return text + "魔防值的";
        }
    }

    private void OnExit()
    {
        //退出界面时解除父所需要资源界面显示的事件
        UserData.GetInstance().RemoveNotify(new DataChangeNotify(refreshUserMoneyInfo));
        WarehouseMaterialData.GetInstance().RemoveNotify(new DataChangeNotify(refreshUserMaterialInfo));
        gameObject.SetActive(false);
    }

    private bool checkMoney()
    {
        // Equal amounts pass; only owning fewer than needed fails. checkMaterialNum and
        // checkDiamondNum use the same rule.
        if (this.ownMoneyNum < this.needMoneyNum)
        {
            return false;
        }
        return true;
    }

    private bool checkMaterialNum()
    {
        if (ownMaterialNum < this.needMaterialNum)
        {
            return false;
        }
        return true;
    }

    private bool checkDiamondNum()
    {
        if (UserData.GetInstance().GetPlayerInfo().diamond >= needDiamond)
        {
            return true;
        }
        return false;
    }


    private void Recharge()
    {
        CommonFunc.Recharge(null);
    }

    /// <summary>
    /// Checks material, then gold, then diamonds, and stops at the first shortfall. Diamonds are
    /// checked only when the box is ticked, and a diamond shortfall opens the recharge dialog
    /// instead of showing a toast. The waiting overlay shown before sending is hidden in
    /// onNetworkResponse.
    /// </summary>
    private void OnUpdate()
    {
        //检查材料
        if (!checkMaterialNum())
        {
            string desc = "你升级所需的阵魂不足，请到商城购买！";
            Toast.showToast(desc, ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        if (!checkMoney())
        {
            string desc = "您的金币不足！";
            Toast.showToast(desc, ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        if (this.m_useDiamond.isChecked && !checkDiamondNum())
        {
            CommonFunc.RechargeDialog(this.gameObject);
            return;
        }

        Waiting.ShowWaiting();
        //向服务器升级阵法并升级Client上相应数据
        PlayerPropertyArrayUpgradeReq request = new PlayerPropertyArrayUpgradeReq();
        request.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        request.token = UserData.GetInstance().GetPlayerInfoToken();
        request.arrayType = m_playerPropertyArrayInfo.arrayType;
        request.arrayLevel = m_playerPropertyArrayInfo.arrayLevel;
        // The request flag is 1 when diamonds are to be spent and 2 otherwise.
        if (m_useDiamond.isChecked)
        {
            request.costDiamondUpgrade = 1;
        }
        else
        {
            request.costDiamondUpgrade = 2;
        }
        NetWorkManager.getInstance().sendRequest(20, request, onNetworkResponse);
    }

    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        // Error code 0 is a successful upgrade. Code 1 is a failed attempt, for which the balance
        // is still updated and the material still removed. Any other code shows the server's
        // message. The waiting overlay is hidden on both the received and the connection-error
        // paths.
        if (errorType == JR_NetContants.MessageError.EN_MESSAGE_ERROR_NONE)
        {
            Waiting.HideWaiting();
            PlayerPropertyArrayUpgradeResp propertyArrayResp = (PlayerPropertyArrayUpgradeResp)msg.message;
            Debug.LogError("Property Upgrade MessageCode==" + propertyArrayResp.errorCode);
            if (propertyArrayResp.errorCode == 0)
            {   //成功

                Toast.showToast("恭喜，阵位升级成功！", ToastConfig.ToastShowLength.minddleLen);

                //更新画面数据
                for (int i = 0; i < UserInstanceData.GetInstance().GetPlayerProperty().Count; ++i)
                {
                    if (m_playerPropertyArrayInfo.arrayType == UserInstanceData.GetInstance().GetPlayerProperty()[i].arrayType)
                    {
                        // Raises the level in the user's stored list and points this panel at that
                        // entry, so the next upgrade starts from the new level.
                        UserInstanceData.GetInstance().GetPlayerProperty()[i].arrayLevel++;
                        this.m_playerPropertyArrayInfo = UserInstanceData.GetInstance().GetPlayerProperty()[i];
                        break;
                    }
                }
                // If no config exists above the new level, the panel switches to its max-level
                // view.
                if (PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(this.m_playerPropertyArrayInfo.arrayType, m_playerPropertyArrayInfo.arrayLevel + 1) == null)
                {
                    realInit(m_playerPropertyArrayInfo, m_managePlantProperty, true);
                }
                else
                {
                    realInit(m_playerPropertyArrayInfo, m_managePlantProperty, false);
                }
                //更新阵位等级指示
                this.m_managePlantProperty.setCellTip(m_playerPropertyArrayInfo);
                //更新阵位属性
                this.m_managePlantProperty.setPropertyIncome(m_playerPropertyArrayInfo);

                //更新本地用户余额信息
                UserData.GetInstance().ChangeUserBalance(propertyArrayResp.balanceInfoList);

                // 删除材料
                int addTempMaterialNum = PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(this.m_playerPropertyArrayInfo.arrayType,
                    this.m_playerPropertyArrayInfo.arrayLevel - 1).upgrade_level_material_num;
                WarehouseMaterialData.GetInstance().RemovePlayerMaterial(userMaterialInfo.materialInfo.materiallnfo.materialId,
                    addTempMaterialNum);
            }
            else if (propertyArrayResp.errorCode == 1)
            {  //失败
                Toast.showToast("很遗憾，阵位升级失败！", ToastConfig.ToastShowLength.minddleLen);

                //更新本地用户余额信息
                UserData.GetInstance().ChangeUserBalance(propertyArrayResp.balanceInfoList);
                //删除材料
                WarehouseMaterialData.GetInstance().RemovePlayerMaterial(userMaterialInfo.materialInfo.materiallnfo.materialId,
                    this.needMaterialNum);
            }
            else
            {  //后台返回错误
                Toast.showToast(propertyArrayResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
        }
        else
        { //连接错误
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            Waiting.HideWaiting();
        }
    }
}
