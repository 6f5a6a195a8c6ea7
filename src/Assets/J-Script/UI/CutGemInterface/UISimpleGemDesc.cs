/*
 * Fills a small gem description panel, then fades it out on a timer. SetInfo writes the level and
 * name, icon, property text, an experience bar and quality stars, then restarts the Hide
 * coroutine. OnEnable restarts Hide as well, so each showing or refresh resets the fade countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UISimpleGemDesc : MonoBehaviour
{
    public UIIconManager m_icon;
    public UILabel m_des;
    public UILabel m_level;
    public UISlider m_levelProgress;
    public UILabel m_levelProgressContent;
    public PlantStar m_starList;
    public UILabel m_LVandName;

    public PaneAlphaTweener m_panelAlphaTweener;

    public void SetInfo(UserGemInfo gemInfo)
    {
        m_LVandName.text = "LV."+gemInfo.m_PlayerGemstoneDetailInfo.gemLevel + " " + gemInfo.m_GemStone.gem_name;

        m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, gemInfo.m_PlayerGemstoneDetailInfo.gemIcon);


        cap_gemstone_property capGemstonePropertyNow = PersistenceGameData.GetInstance().GetGemAddedProperty(gemInfo.m_PlayerGemstoneDetailInfo.gemId, gemInfo.m_PlayerGemstoneDetailInfo.gemLevel);
        cap_gemstone capGemSataone = PersistenceGameData.GetInstance().GetGemStoneInfo(gemInfo.m_PlayerGemstoneDetailInfo.gemId);
        // When there is no property row for the current level, the description text from the
        // previous call is left as it was.
        if (capGemstonePropertyNow != null)
        {
            m_des.text = capGemstonePropertyNow.property_desc;

        }
        //经验条
        cap_gemstone_property capGemstonePropertyNext = PersistenceGameData.GetInstance().GetGemAddedProperty(gemInfo.m_PlayerGemstoneDetailInfo.gemId, gemInfo.m_PlayerGemstoneDetailInfo.gemLevel + 1);
        // No row for the next level is treated as max level, so the bar is shown full with a fixed
        // "100/100".
        if (capGemstonePropertyNext == null)
        {
            m_levelProgressContent.text = "100/100";
            m_levelProgress.sliderValue = 1;
        }
        else
        {
            m_levelProgressContent.text = gemInfo.m_PlayerGemstoneDetailInfo.effortExp + "/" + gemInfo.m_PlayerGemstoneDetailInfo.expGap;
            // The float casts avoid integer division. For example, effortExp 30 and expGap 120
            // give 0.25.
            m_levelProgress.sliderValue = (float)gemInfo.m_PlayerGemstoneDetailInfo.effortExp / (float)gemInfo.m_PlayerGemstoneDetailInfo.expGap;
        }

        //星级
        CommonFunc.DestroyAllChild(m_starList.transform);
        // Both star arguments get gem_quality + 1, so quality 2 gives 3. The old stars are
        // destroyed first so they don't pile up.
        m_starList.ShowPlantStar(capGemSataone.gem_quality + 1, capGemSataone.gem_quality + 1);
        ReCalculateHideTime();

    }

    public void ReCalculateHideTime()
    {
        StopCoroutine("Hide");
        StartCoroutine("Hide");
    }

    private void OnEnable()
    {
        StopCoroutine("Hide");
        StartCoroutine("Hide");
    }

    /// <summary>
    /// Returns the tweener's own enumerator, so StartCoroutine("Hide") drives
    /// PaneAlphaTweener.Hide. Because it is started by name, StopCoroutine("Hide") can cancel it.
    /// </summary>
    IEnumerator Hide()
    {
        return m_panelAlphaTweener.Hide();        
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }
}
