/*
 * Fills a shop entry's icon, name and discount label from a ProductInfo, and shows a discount only
 * when it is below 1.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	public UIIconManager m_plantIcon;
	public UILabel m_goodsName;
	public UILabel m_discountContent;
	
	public void SetPlantIcon(int iconId)
	{
		m_plantIcon.ShowIconByIconId( Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId );
	}
	
	public void SetInfo(ProductInfo info)
	{
		SetPlantIcon(info.productIconId);
		m_goodsName.text = info.productName;
		if(info.productDiscount < 1)
		{
			// Scales the discount to whole percent, so 0.85 becomes 85 and is shown as 8.5, while
			// 0.8 becomes 80 and is shown as 8.
			int discountNum = Mathf.RoundToInt(info.productDiscount * 100);
			int discountDecade = discountNum / 10;
			if(discountNum % 10 == 0)
			{
				m_discountContent.text = string.Empty + discountDecade + StringInfo.getString(StringInfo.STR_DISCOUNT);
			}
			else
			{
				m_discountContent.text = string.Empty + discountDecade + "." + discountNum % 10 + StringInfo.getString(StringInfo.STR_DISCOUNT);
			}
		}
		else
		{
			// A discount of 1 or more clears the label.
			m_discountContent.text = string.Empty;
		}
	}
}
