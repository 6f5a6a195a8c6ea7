/*
 * Fills one role card of the merge-zone role list from a MergePlayer and switches its look between
 * selected and unselected. Selecting disables the card's collider so it takes no further clicks
 * and brightens the portrait. Deselecting re-enables the collider and dims the portrait.
 */
using UnityEngine;

/// 合服主角界面列表项
public class ChooseRoleItem : MonoBehaviour 
{
    public UITexture m_portraitTexture;
    public UILabel m_zoneName;
    public UILabel m_level;
    public UILabel m_name;
    public UILabel m_money;
    public UILabel m_diamond;

    /// <summary>
    /// Unselected portraits are tinted to half brightness, while the white tint leaves a selected
    /// portrait at full brightness.
    /// </summary>
    private Color m_unSelectColor = new Color(0.5f, 0.5f, 0.5f, 1);
    private Color m_selectColor = new Color(1, 1, 1, 1);

    public void showInfo(MergePlayer role)
    {
        ResourceLoader.GetInstance().GetPlayerPortraitById(role.headIcon, m_portraitTexture);
        m_zoneName.text = role.zoneName; 
        m_level.text = "LV."+role.playerLevel;
        m_name.text = role.nickName; 
        m_money.text = role.billingMoney.ToString();
        m_diamond.text = role.diamond.ToString();

        // Every freshly filled card starts unselected, so a level of 12 shows as "LV.12" on a
        // dimmed, clickable card.
        notBeSelect();
    }

    /// 设置未选中状态
    public void notBeSelect()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        m_portraitTexture.color = m_unSelectColor;    
    }

    // 设置选中状态
    public void beSelect()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        m_portraitTexture.color = m_selectColor;
    }
}
