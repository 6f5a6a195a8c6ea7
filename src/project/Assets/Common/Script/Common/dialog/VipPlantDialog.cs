/*
 * Dialog that registers on Start for back-key handling and for a special layer. It fills its text
 * with one line per plant entry and labels its button with the highest vipPlant value among them.
 * Closing it, by the back key or after starting a recharge, removes it from the layer and destroys
 * it. OnDestroy then unregisters it from back-key handling.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Beans;
using TaltaNex.Resource;

public class VipPlantDialog : BackDeal
{
    public UILabel m_content;
    public UILabel m_buttonText;
    
	void Start () {
        BackDealManager.getInstance().Add(this);
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
	}

    public void showContent(List<PlayerPlantVipInfo> plantList, List<VIPDialogType> typeList)
    {
        m_content.text = string.Empty;
        // plantList and typeList are parallel, so typeList needs at least as many entries as
        // plantList. An empty plantList leaves the text empty and the button showing 0.
        short maxLevel = 0; 
        int index = 0;
        foreach (PlayerPlantVipInfo temp in plantList)
        {
            if (maxLevel < temp.vipPlant)
            {
                maxLevel = temp.vipPlant;
            }
            string plantName = string.Empty;
            // The plant name stays empty when no plant in SpriteHouseData's list has this
            // playerPlantId.
            foreach (user_plant plant in SpriteHouseData.GetInstance().GetPlantList())
            {
                if (plant.plantInfo.playerPlantId == temp.playerPlantId)
                {
                    plantName = plant.GetPlantName();
                    break;
                }
            }
            m_content.text += StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_1) + temp.vipPlant.ToString() + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_2) + temp.vipPlant.ToString() + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_3);
            // inArray ends the line with TIP_5 and inProperty with TIP_6. Any other type uses
            // TIP_7 before the name and TIP_8 after it.
            if (typeList[index] == VIPDialogType.inArray)
            {
                m_content.text += temp.vipPlant.ToString() + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_4) 
                    + plantName + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_5) + "\n";
            }
            else if (typeList[index] == VIPDialogType.inProperty)
            {
                m_content.text += temp.vipPlant.ToString() + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_4)
                    + plantName + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_6) + "\n";
            }
            else
            {
                m_content.text += temp.vipPlant.ToString() + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_7)
                    + plantName + StringInfo.getString(StringInfo.STR_VIP_DIALOG_TIP_8) + "\n";
            }
            index++;
        }
        m_buttonText.text = StringInfo.getString(StringInfo.STR_VIP_DIALOG_BUTTON_TEXT) + maxLevel.ToString();
    }

    private void onShowRecharge()
    {
        CommonFunc.Recharge(null);
        onExit();
    }

    private void onExit()
    {
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
        UnityEngine.Object.Destroy(gameObject);
    }

    void OnDestroy()
    {
        BackDealManager.getInstance().Del(this);
    }

    public override void DealBackKey()
    {
        onExit();
    }
}
