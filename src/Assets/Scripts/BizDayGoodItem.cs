/*
 * Renders one day row of a cornucopia's rewards: a day number, up to four goods items and a claim
 * button. showDayAwardInfo picks one of two modes. In chooseTreasure mode the button is hidden and
 * goods detail goes to a TreasureDetail on m_target. In getTreasure mode the button reflects the
 * day's award state, and both claims and detail go to a GetTreasureLayer on m_target. The owning
 * layer must set m_target and m_draggablePanel before calling showDayAwardInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class BizDayGoodItem : MonoBehaviour {
	public GameObject m_target;
	public UIDraggablePanel m_draggablePanel;
	public UIGrid m_grid;
	public GameObject m_stateButton;
	public AtlasNum m_dayNo;
	[HideInInspector][SerializeField]public int m_currentDay;
	private DetailType detailType;
	
	public void showDayAwardInfo(BizDayGoods info,DetailType type)
	{
		detailType = type;
		m_currentDay = info.currentDay;
		
		m_dayNo.SetValue(info.currentDay.ToString());
		setButtonState(info.awardState);
		setAwardList(info.goodsList);
	}
	
	/// <summary>
	/// Only state 2 leaves the button clickable; 1, 3 and any other value disable it, and 3 shares
	/// its sprite with the default. The purchase handler sets day one to 2, and a successful claim
	/// sets the claimed day to 1.
	/// </summary>
	private void setButtonState(int state)
	{
		if (detailType == DetailType.chooseTreasure)
		{
			m_stateButton.SetActive(false);
		}
		else
		{
			m_stateButton.SetActive(true);
			m_stateButton.GetComponent<UIDragPanelContents>().draggablePanel = m_draggablePanel;
			switch(state)
			{
				case 1:
					setButtonClickState(false);
					m_stateButton.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = "Treasure_Button_1";
					break;
				case 2:
					setButtonClickState(true);
					m_stateButton.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = "Treasure_Button_2";
					break;
				case 3:
					setButtonClickState(false);
					m_stateButton.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = "Treasure_Button_3";
					break;
				default:
					setButtonClickState(false);
					m_stateButton.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = "Treasure_Button_3";
					break;
			}
		}
	}
	
	public void setButtonClickState(bool enable)
	{
		m_stateButton.GetComponent<BoxCollider>().enabled = enable;
		m_stateButton.GetComponent<UIButtonScale>().enabled = enable;
		m_stateButton.GetComponent<UIButtonMessage>().enabled = enable;
		m_stateButton.GetComponent<UIButtonSound>().enabled = enable;
	}
	
	private void setAwardList(List<CornucopiaGoods> goodsList)
	{
		// Caps the row at four goods. The back-reference is set before setGoodInfo because that
		// method reads this row's m_draggablePanel.
		for (int i = 0; i<Mathf.Min(4,goodsList.Count);i++)
		{
			Vector3 postion = new Vector3(0,0,-10);
			GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Treasure/CornucopiaGoodsItem",m_grid.transform,postion);
			CornucopiaGoodItem goodItem = go.GetComponent<CornucopiaGoodItem>();
			goodItem.bizDayGoodItem = this;
			goodItem.setGoodInfo(goodsList[i]);
		}
		m_grid.repositionNow = true;
	}
	
	private void getAward()
	{
		m_target.GetComponent<GetTreasureLayer>().request_AwardCornucopiaPrizeReq(m_currentDay);
	}
	
	public void showDetail(string name,string desc,GameObject clickObj)
	{
		if (detailType == DetailType.chooseTreasure)
		{
			m_target.GetComponent<TreasureDetail>().showDetail(m_currentDay,name,desc,clickObj);
		}
		else
		{
			m_target.GetComponent<GetTreasureLayer>().showDetail(m_currentDay,name,desc,clickObj);
		}
	}
}
