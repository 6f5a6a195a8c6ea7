/*
 * Holds one preview slot: SetInfo draws the given icon id as an item icon, picks the background
 * from the plant's family, and keeps the plant for getPlant.
 */
using UnityEngine;

public class PetShopPreviewItem : MonoBehaviour 
{
	public UIIconManager m_plantIcon;
	public UISprite m_plantBg;

	public int m_icon;
	cap_plant m_userPlant;


	public void SetInfo(int plantIcon,cap_plant userPlant)
	{
		m_icon = plantIcon;
		m_userPlant = userPlant;
		m_plantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, m_icon);
        m_plantBg.spriteName = CommonFunc.GetPlantFamilyBg(userPlant.family);
	}

	public cap_plant getPlant()
	{
		return m_userPlant;
	}

}
