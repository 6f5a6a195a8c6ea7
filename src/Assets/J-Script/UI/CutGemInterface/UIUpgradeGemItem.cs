/*
 * One row of the upgrade candidate list. It shows a gem's fusion exp, icon, name and stars, and
 * tracks a selected look in bSelect. Clicks go through UIButtonMessage to OnItemClicked on the
 * parent passed to SetInfo.
 */
using UnityEngine;
using TaltaNex.Network;

public class UIUpgradeGemItem : MonoBehaviour
{
    public UILabel m_GetExp;
    public UIIconManager m_Icon;
    public UILabel m_LVAndName;
    public PlantStar m_PlantStarList;

    public UISprite m_bg;
    public UISprite m_Select;

    [HideInInspector]
    public bool bSelect;

    public void SetInfo(UserGemInfo info,GameObject parent)
    {
        m_GetExp.text = "可获得经验:" + info.m_PlayerGemstoneDetailInfo.gemExp;
        m_Icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, info.m_PlayerGemstoneDetailInfo.gemIcon);
        m_LVAndName.text = info.m_GemStone.gem_name + " " + "LV." + info.m_PlayerGemstoneDetailInfo.gemLevel;
        m_PlantStarList.ShowPlantStar(info.m_GemStone.gem_quality + 1, info.m_GemStone.gem_quality + 1);
        // Needs a UIButtonMessage on the same object. The method is called by its string name, so
        // "OnItemClicked" must match a method on the parent's components.
        UIButtonMessage button = gameObject.GetComponent<UIButtonMessage>();
        button.target = parent;
        button.functionName = "OnItemClicked";
    }

    /// <summary>
    /// Calling this twice undoes a toggle. The layer does exactly that when the selection cap is
    /// reached.
    /// </summary>
    public void SwitchSelectEffect()
    {
        if (!bSelect)
        {
            bSelect = true;
            Select();
        }
        else
        {
            bSelect = false;
            NotSelect();
        }
    }

    private void Select()
    {
        // A green background plus the checked box sprite marks a selected row.
        m_bg.color = new Color32(0x00,0xff,0x00,0xff);
        m_Select.spriteName = "Common_Checkbox_2";
    }

    private void NotSelect()
    {
        // A white background plus the unchecked box sprite restores the unselected look.
        m_bg.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        m_Select.spriteName = "Common_Checkbox_1";
    }
}
