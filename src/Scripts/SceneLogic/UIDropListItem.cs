/*
 * Shows one drop entry as an item icon with its drop-rate text.
 */
using UnityEngine;

public class UIDropListItem : MonoBehaviour {
    public UIIconManager m_ItemIcon;
    public UILabel m_dropRate;

    public void SetInfo(int iconId, string dropRate) {
        m_ItemIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId);
        m_dropRate.text = dropRate;
    }
}
