/*
 * Holds one pet shop list entry: SetInfo shows the icon by id, picks the background sprite from
 * the plant's family and keeps the cap_plant for GetUserPlant; userPlant must not be null, since
 * its family is read.
 */
using UnityEngine;

public class UIPetShopItem : MonoBehaviour {
	public UIIconManager m_plantIcon;
	private cap_plant m_userPlant;
	public UISprite m_plantBg;
	public int m_icon;

	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="plantIcon">Plant icon.</param>
	public void SetInfo(int plantIcon,cap_plant userPlant)
	{
		m_icon = plantIcon;
		m_userPlant = userPlant;
		m_plantIcon.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_ITEM, m_icon);
		m_plantBg.spriteName = CommonFunc.GetPlantFamilyBg (userPlant.family);
	}

	public cap_plant GetUserPlant()
	{
		return m_userPlant;
	}
}
