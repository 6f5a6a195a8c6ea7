/*
 * Preview panel listing every day's rewards for a cornucopia before purchase; its rows use
 * chooseTreasure mode, so no claim buttons show. Opening registers it with BackDealManager so the
 * back key closes it. Closing unregisters it, hides any goods popup and deactivates the panel.
 * Goods popups use the same row-height positioning as the claim view.
 */
using UnityEngine;

public class TreasureDetail : BackDeal {
	public UIDraggablePanel m_draggablePanel;
	public UIGrid m_grid;
	public DropGoodsDetailItem dropGoodsDetail;
	public Transform[] m_detailPos;
	
	public void showTreasureDetail(CornucopiaInfo info)
	{
		BackDealManager.getInstance().Add(this);
		if (dropGoodsDetail.gameObject.activeSelf)
		{
			dropGoodsDetail.gameObject.SetActive(false);
		}
		clearContent();
		
		// Only rows whose day equals position plus one are built, as in the claim view.
		for (int i = 0; i < info.bizDayGoodsList.Count; i++)
		{
			if (info.bizDayGoodsList[i].currentDay == i + 1)
			{
				GameObject items = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Treasure/DayAwardItem",m_grid.transform,Vector3.zero);
				BizDayGoodItem layerItem = items.GetComponent<BizDayGoodItem>();
				layerItem.m_draggablePanel = m_draggablePanel;
				layerItem.m_target = gameObject;
				layerItem.showDayAwardInfo(info.bizDayGoodsList[i],DetailType.chooseTreasure);
			}
		}
		m_draggablePanel.ResetPositionByOrigiPosition();
		m_grid.repositionNow = true;
	}
	
	private void clearContent()
	{
		if (m_grid.transform.childCount != 0 )
		{
			CommonFunc.DestroyAllChild(m_grid.transform);
		}
	}
	
	public void showDetail(int dayNo,string name,string desc,GameObject clickObj)
	{
		if (!dropGoodsDetail.gameObject.activeSelf)
		{
			dropGoodsDetail.gameObject.SetActive(true);
		}
		dropGoodsDetail.gameObject.transform.localPosition = getDropDetailPos(dayNo);
		dropGoodsDetail.SetDetailContent(name,desc,clickObj,100);
	}
	
	public void CheckHideDropGoodsDetail()
	{
		if (dropGoodsDetail.gameObject.activeSelf)
		{
			dropGoodsDetail.HideSelfImmediate();
		}
	}
	
	private Vector3 getDropDetailPos(int dayNo)
	{
		// Panel y over the 80-unit row height gives the first visible day; days fewer than three
		// rows below it use the first anchor.
		float panelPos = m_draggablePanel.gameObject.transform.localPosition.y;
		float singleHeight = 80;
		int i = (int)(panelPos/singleHeight);
		int panelFirstItem = i;
		int suffix = dayNo - panelFirstItem;
		if (suffix < 3)
		{
			return m_detailPos[0].localPosition;
		}
		else
		{
			return m_detailPos[1].localPosition;
		}
	}
	
	public override void DealBackKey()
	{
		OnExit();
	}
	
	private void OnExit()
	{
		BackDealManager.getInstance().Del(this);

		CheckHideDropGoodsDetail();
		
		gameObject.SetActive(false);
	}
}
