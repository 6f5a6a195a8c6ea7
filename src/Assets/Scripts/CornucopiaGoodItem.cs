/*
 * Shows one reward good as an icon and an "x" count. It keeps the good's name and description so a
 * tap can forward them, with this object as anchor, to the owning day row.
 */
using UnityEngine;

public class CornucopiaGoodItem : MonoBehaviour {
	public BizDayGoodItem bizDayGoodItem;
	public UIDragPanelContents m_dragPanelContents;
	public UIIconManager m_plantIcon;
	public UILabel m_num;
	
	private string m_name;
	private string m_desc;
	
	public void setGoodInfo(CornucopiaGoods goodsInfo)
	{
		m_name = goodsInfo.goodsName;
		m_desc = goodsInfo.goodsDesc;
		
		m_dragPanelContents.draggablePanel = bizDayGoodItem.m_draggablePanel;
		
		m_num.text = "x" + goodsInfo.goodsNum;
		
		m_plantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM,goodsInfo.goodsBigIcon);
	}
	
	private void OnDetail()
	{
		bizDayGoodItem.showDetail(m_name,m_desc,gameObject);
	}
}
