/*
 * One fusion slot. SetInfo shows a gem's level, its raw quality number and its icon by switching
 * m_info on; Reset switches m_info off. Start resets it, so slots begin empty.
 */
using UnityEngine;

public class UIUpgradeGemSlot:MonoBehaviour
{
    public UILabel m_GemLevel;
    public UILabel m_GemQuality;
    public UIIconManager m_icon;
    public GameObject m_info;

    void Start()
    {
        Reset();
    }
    public void SetInfo(UserGemInfo userGemInfo)
    {
        m_info.SetActive(true);
        m_GemLevel.text = "LV." + userGemInfo.m_PlayerGemstoneDetailInfo.gemLevel;
        // Shows gem_quality as stored, not the +1 used by the star displays.
        m_GemQuality.text = string.Empty + userGemInfo.m_GemStone.gem_quality;
        m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, userGemInfo.m_PlayerGemstoneDetailInfo.gemIcon);
    }

    public void Reset()
    {
        m_info.SetActive(false);
    }
}
