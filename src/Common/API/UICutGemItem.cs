/*
 * Fills one gem cell in a list: either a catalog GemstoneInfo, shown as an icon only, or an owned
 * UserGemInfo, shown with its quality, level and icon.
 */
using UnityEngine;

public class UICutGemItem : MonoBehaviour
{
	public UILabel m_gemType;
	public UILabel m_gemLevel;
	public UIIconManager m_icon;
    	public UISprite m_QualityBg;

	/// <summary>
	/// Hides the quality background and blanks both labels, so only the icon remains.
	/// </summary>
	public void SetInfo(GemstoneInfo gemstoneInfo)
	{
        		m_QualityBg.gameObject.SetActive(false);
		m_gemType.text = string.Empty;
		m_gemLevel.text = string.Empty;
		m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, gemstoneInfo.gemIcon);
	}

	/// <summary>
	/// This overload does not set the quality background's active state, so it stays as the cell
	/// last left it.
	/// </summary>
	public void SetInfo(UserGemInfo info)
	{
		m_gemType.text = "" + info.m_GemStone.gem_quality;
		m_gemLevel.text = ("LV." + info.m_PlayerGemstoneDetailInfo.gemLevel);
		m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, info.m_PlayerGemstoneDetailInfo.gemIcon);
	}
}
