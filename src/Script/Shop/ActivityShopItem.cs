/*
 * Fills one activity shop cell from a ProductActivity. It sets the icon and name, a flag and
 * description picked by productLimitType, and a stock label.
 */
using UnityEngine;

public class ActivityShopItem : MonoBehaviour
{
	public UIIconManager m_plantIcon;
	public UILabel m_goodsName;
	public UISprite m_Flag;
	public UILabel m_itemNum;
	public UILabel m_des;
	public ProductActivity m_info;

	public void SetPlantIcon(int iconId)
	{
		m_plantIcon.ShowIconByIconId( Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId );
	}
	
	public void SetInfo(ProductActivity info)
	{
		m_info = info;
		SetPlantIcon(info.productIconId);
		m_goodsName.text = info.productName;
		m_des.text = string.Empty;
		// Types 1, 2 and 3 each set a flag sprite and a description. Any other type hides the flag
		// and leaves the description empty.
		if (info.productLimitType == 1)
		{
			m_Flag.spriteName = "shop01";
			m_des.text = "VIP" + info.playerMinVip + "专享";
		}
		else if( info.productLimitType == 2 )
		{
			m_Flag.spriteName = "shop02";
			m_des.text = "全服限购";
		}
		else if( info.productLimitType == 3 )
		{
			m_Flag.spriteName = "shop03";
			m_des.text = "升级特惠";
		}
		else
		{
			m_Flag.gameObject.SetActive(false);
		}
		
		// A limitNum of 0 shows no stock text. Otherwise, a remainNum of 0 or less shows the
		// sold-out text, and a remainNum of 5 shows x5.
		if(info.limitNum != 0)
		{
			if (info.remainNum <= 0)
			{
				m_itemNum.text = "售完";
			}
			else
			{
				m_itemNum.text = "x" + info.remainNum;
			}
		}
		else
		{
			m_itemNum.text = string.Empty;
		}
	}
}
