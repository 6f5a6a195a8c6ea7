/*
 * Fills the gem detail panel from one UserGemInfo or, when given null, switches it to the
 * empty-slot state. SetCurrentGem returns true only when no property row exists for the next
 * level. The current and next level texts come from PersistenceGameData.GetGemAddedProperty by gem
 * id and level, and the exp bar is effortExp divided by expGap. The star row is rebuilt from
 * gem_quality. isSlot picks the equip button label ("卸下" or "装备") and, when there is no gem,
 * whether the button is enabled. Optional widgets are null-checked, so the component also works in
 * panels that lack them.
 */
using UnityEngine;


/// <summary>
/// 界面详细信息,与位置的关系什么？
/// </summary>
public class UIGemDetailInfo : MonoBehaviour {

    public UILabel m_GemLevelAndGemName;
    public UILabel m_GemCurrentLevelDesc;
    public UILabel m_GemNextLevelDesc;
    //to model star
    public PlantStar m_starList;
    /// <summary>
    /// 轮廓将被替换掉
    /// </summary>
    public UISlider m_gemExp;      
    public UILabel m_expLabel;
    /// <summary>
    /// 用于与未取得矿脉的错误信息的切换，界面的区分
    /// </summary>
    public GameObject m_parent;
    public UILabel m_ErrTip;

    public UIIconManager m_PlantIcon;

    public UIButton m_Equip;
    public UILabel m_EquipLabel;

    //宝石详细信息所在的游戏物体
    public GameObject m_GemInfoParent;
    /// <summary>
    /// Hides only the gem info container; SetCurrentGem shows it again when given a gem.
    /// </summary>
    public void HideInfo()
    {
        m_GemInfoParent.SetActive(false);
    }
    /// <summary>
    /// 返回值表示宝石等级已经是最大等级
    /// </summary>
    /// <param name="userGemInfo"></param>
    public bool SetCurrentGem(UserGemInfo userGemInfo, bool isSlot)
    {
        bool reachMaxLevel = false;
        if (userGemInfo != null)
        {

            if (m_GemInfoParent != null)
            {
                m_GemInfoParent.SetActive(true);
            }
            if (m_ErrTip != null)
            {
                m_ErrTip.text = string.Empty;
                m_parent.SetActive(true);
            }
            //显示头像
            if (m_PlantIcon != null)
            {
                m_PlantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, userGemInfo.m_PlayerGemstoneDetailInfo.gemIcon);
            }
            // Level and name are joined with no separator; for example, level 3 gives "LV.3"
            // followed by the name.
            m_GemLevelAndGemName.text = "LV." + userGemInfo.m_PlayerGemstoneDetailInfo.gemLevel + userGemInfo.m_GemStone.gem_name;

            //显示当前的等级
            cap_gemstone_property tempPro = PersistenceGameData.GetInstance().GetGemAddedProperty(userGemInfo.m_PlayerGemstoneDetailInfo.gemId, userGemInfo.m_PlayerGemstoneDetailInfo.gemLevel);
            m_GemCurrentLevelDesc.text = tempPro.property_desc;
            //对宝石经验的操作描述
            tempPro = PersistenceGameData.GetInstance().GetGemAddedProperty(userGemInfo.m_PlayerGemstoneDetailInfo.gemId, (userGemInfo.m_PlayerGemstoneDetailInfo.gemLevel + 1));
            if (tempPro == null)
            {
                m_GemNextLevelDesc.text = "已达最大等级";
                // At maximum level the bar is full and the label is fixed at "100/100".
                m_gemExp.sliderValue = 1;
                m_expLabel.text = "100/100";
                reachMaxLevel = true;
            }
            else
            {
                m_GemNextLevelDesc.text = tempPro.property_desc;
                // The bar is the ratio of effortExp to expGap; for example, 30 and 120 give 0.25
                // and the label "30/120".
                m_gemExp.sliderValue = (float)userGemInfo.m_PlayerGemstoneDetailInfo.effortExp / (float)userGemInfo.m_PlayerGemstoneDetailInfo.expGap;
                m_expLabel.text = userGemInfo.m_PlayerGemstoneDetailInfo.effortExp + "/" + userGemInfo.m_PlayerGemstoneDetailInfo.expGap;
            }

            //删除所有星星，然后创建新的星星，为异步请求添加了延迟
            CommonFunc.DestroyAllChild(m_starList.transform);
            m_starList.ShowPlantStar(userGemInfo.m_GemStone.gem_quality + 1, userGemInfo.m_GemStone.gem_quality + 1);

            //如果是在打磨宝石镶嵌卸下界面：打磨界面胖护士装备设备，不会导致星星冲突
            //镶嵌界面：已经处于打磨界面，，星星不会冲突
            if (m_Equip != null)
            {
                m_Equip.isEnabled = true;
                if (isSlot)
                {
                    m_EquipLabel.text = "卸下";
                }
                else
                {
                    m_EquipLabel.text = "装备";
                }
            }

        }
        else
        {
            // No gem: the error tip "请放入宝石" replaces the detail block.
            if (m_ErrTip != null)
            {
                m_ErrTip.text = "请放入宝石";
                m_parent.SetActive(false);
            }
            if (m_Equip != null)
            {
                // A slot with no gem cannot be unequipped, so the button is disabled; in the equip
                // view it stays enabled.
                if (isSlot)
                {
                    m_Equip.isEnabled = false;
                    m_EquipLabel.text = "卸下";
                }
                else
                {
                    m_Equip.isEnabled = true;
                    m_EquipLabel.text = "装备";
                }
            }
        }
        return reachMaxLevel;
    }
}
