/*
 * Shows one prize slot: the item icon looked up by id and the quantity prefixed with "x".
 */
using UnityEngine;

public class UILotteryItemInfo : MonoBehaviour
{
	public UIIconManager m_icon;
	public UILabel m_num;

	public void SetInfo(int iconId,int num)
	{
		m_icon.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId);
		m_num.text = "x" + num;
	}
}
