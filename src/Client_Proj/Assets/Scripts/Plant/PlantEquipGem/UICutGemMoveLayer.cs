/*
 * Card that shows one cut result while it flies across the screen. UICutGemResultAnimManager
 * creates it, fills it through one of the two SetInfo overloads and drives its
 * m_TweenWorldPosition. It joins the special common layer in Awake and leaves it in OnDestroy.
 */
using UnityEngine;
///<summary>
///宝石的飞行的动画,在抽一颗矿脉的情况下
///从矿车公里掉落，花费一个时间
///还有一种矿车的情况
/// </summary>
public class UICutGemMoveLayer : MonoBehaviour
{
    public UILabel m_gemType;
    public UILabel m_gemLevel;
    public UIIconManager m_icon;
    public UISprite m_QualityBg;

    public TweenWorldPosition m_TweenWorldPosition;

    /// <summary>
    /// Camera of this layer; the manager maps screen points into world positions with it.
    /// </summary>
    public Camera m_Camera;

    void Awake()
    {
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject,true);
    }
    void OnDestroy()
    {
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }
    /// <summary>
    /// 矿辰没有等级
    /// </summary>
    /// <param name="gemstoneInfo"></param>
    public void SetInfo(GemstoneInfo gemstoneInfo)
    {
        m_QualityBg.gameObject.SetActive(false);
        m_gemType.text = string.Empty;
        m_gemLevel.text = string.Empty;
        m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, gemstoneInfo.gemIcon);
    }
    /// <summary>
    /// Shows the gem's quality number and level; for example, level 3 reads "LV.3".
    /// </summary>
    public void SetInfo(UserGemInfo info)
    {
        m_gemType.text = string.Empty +info.m_GemStone.gem_quality;
        m_gemLevel.text = "LV." + info.m_PlayerGemstoneDetailInfo.gemLevel;
        m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, info.m_PlayerGemstoneDetailInfo.gemIcon);
    }


}
