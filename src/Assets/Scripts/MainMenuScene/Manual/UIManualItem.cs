/*
 * One list entry in the partner manual. SetInfo stores the icon id and plant record, shows the
 * icon as an item-type icon and picks the background from the plant's family. GetUserPlant hands
 * the stored record back to callers.
 */
using UnityEngine;

public class UIManualItem : MonoBehaviour {

    public UIIconManager m_plantIcon;
    cap_plant m_userPlant;						//该伙伴信息
    public UISprite m_plantBg;  
    public int m_icon;
	
    public void SetInfo(int plantIcon, cap_plant userPlant) {
        m_icon = plantIcon;
        m_userPlant = userPlant;

        m_plantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, m_icon);

        m_plantBg.spriteName = CommonFunc.GetPlantFamilyBg(userPlant.family);
    }
    public cap_plant GetUserPlant()
    {
        return m_userPlant;
    }
}
