/*
 * Shows an item-type icon on this list entry by passing the given icon id to m_ItemIcon.
 */
using UnityEngine;
using TaltaNex.Network;

public class ActivityDropListItem : MonoBehaviour
{
	public UIIconManager	m_ItemIcon;

	public void SetInfo(int iconId)
	{
		m_ItemIcon.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId);
	}
}
