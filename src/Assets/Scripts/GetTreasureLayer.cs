/*
 * Shows the claim view for the cornucopia the player bought and handles daily prize claims.
 * showGetTreasureInfo first copies the purchased entry from ActivityData into m_getCornucopia, and
 * every later step reads that field, so it must run first. If no id matches, the field keeps
 * whatever it held before. Day rows are BizDayGoodItem prefabs pointing back here; they call
 * showDetail for goods popups and request_AwardCornucopiaPrizeReq for claims. A successful claim
 * writes the updated entry back to ActivityData and patches the matching row in place instead of
 * rebuilding the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetTreasureLayer : MonoBehaviour {
	public UIDraggablePanel m_draggablePanel;
	private CornucopiaInfo m_getCornucopia;
	
	public GameObject[] m_treasureModels;
	public UILabel m_treasureName;
	public UILabel m_treasureCost;
	public UILabel m_treasureDesc;
	public UISprite m_titleBg;
	
	public UIGrid m_grid;
	
	private int m_getAwardDayNo;
	public DropGoodsDetailItem dropGoodsDetail;
	public Transform[] m_detailPos;
	
	public void showGetTreasureInfo()
	{
		CheckHideDropGoodsDetail();
		
		getPurchasedCornucopia();
		
		showGetBox();
		
		setTreasureBaseInfo();
		
		showDayAwardList();
		
		setTitleBgColor();
	}
	
	private void getPurchasedCornucopia()
	{
		foreach(CornucopiaInfo item in ActivityData.getInstance().getTreasure().cornucopiaList)
		{
			if(ActivityData.getInstance().getTreasure().purchasedCornucopia == item.cornucopiaId)
			{
				m_getCornucopia = item;
			}
		}
	}
	
	private void showGetBox()
	{	
		// Shows only the model whose index matches the purchased entry, compared by reference. The
		// second loop then hides slots from 2 down past the list end.
		for (int i = 0 ; i<Mathf.Min(m_treasureModels.Length,ActivityData.getInstance().getTreasure().cornucopiaList.Count);i++)
		{
			if (m_getCornucopia == ActivityData.getInstance().getTreasure().cornucopiaList[i])
			{
				m_treasureModels[i].SetActive(true);
			}
			else
			{
				m_treasureModels[i].SetActive(false);
			}
		}
		
		for ( int idx = 2;idx > ActivityData.getInstance().getTreasure().cornucopiaList.Count-1;idx--)
		{
			m_treasureModels[idx].SetActive(false);
		}
	}
	
	private void setTreasureBaseInfo()
	{
		m_treasureName.text = m_getCornucopia.cornucopiaName;
		
		m_treasureDesc.text = m_getCornucopia.cornucopiaDesc;
		
		m_treasureCost.text = m_getCornucopia.diamondCost.ToString();
	}
	
	private void showDayAwardList()
	{
		if (m_grid.transform.childCount != 0 )
		{
			CommonFunc.DestroyAllChild(m_grid.transform);
		}
		
		for (int i = 0; i < m_getCornucopia.bizDayGoodsList.Count; i++)
		{
			// Rows are built only while a day equals its position plus one. Days [1,2,4] give rows
			// for days 1 and 2, since index 2 holds day 4. The claim handler relies on this when
			// it indexes by day minus one.
			if (m_getCornucopia.bizDayGoodsList[i].currentDay == i + 1)
			{
				GameObject items = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Treasure/DayAwardItem",m_grid.transform,Vector3.zero);
				BizDayGoodItem layerItem = items.GetComponent<BizDayGoodItem>();
				layerItem.m_draggablePanel = m_draggablePanel;
				layerItem.m_target = gameObject;
				layerItem.showDayAwardInfo(m_getCornucopia.bizDayGoodsList[i],DetailType.getTreasure);
			}
		}
		m_draggablePanel.ResetPositionByOrigiPosition();
		m_grid.repositionNow = true;
	}
	
	private void setTitleBgColor()
	{
		// The purchased entry's position picks the colour. A match at index 3 or beyond returns
		// without changing it, and no match falls back to the position-1 colour.
		for (int i = 0;i < ActivityData.getInstance().getTreasure().cornucopiaList.Count;i++)
		{
			if (ActivityData.getInstance().getTreasure().purchasedCornucopia == ActivityData.getInstance().getTreasure().cornucopiaList[i].cornucopiaId)
			{
				if (i == 0)
				{
					m_titleBg.color = new Color32(62,255,0,255);
				}
				else if (i == 1)
				{
					m_titleBg.color = new Color32(0,171,255,255);
				}
				else if (i == 2)
				{
					m_titleBg.color = new Color32(251,0,255,255);
				}
				return;
			}
		}
		
		m_titleBg.color = new Color32(0,171,255,255);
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
		// The panel's y offset divided by the 80-unit row height gives the first visible day
		// index. For y 170 that is 2, so day 4 (offset 2) uses the first anchor and day 5 (offset
		// 3) the second.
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
	
	public void request_AwardCornucopiaPrizeReq(int dayNo)
	{
		CheckHideDropGoodsDetail();
		
		Waiting.ShowWaiting();
		// Stored because the response handler uses it to find the row and the goods to show. The
		// request narrows it to a byte.
		m_getAwardDayNo = dayNo;
		
		AwardCornucopiaPrizeReq msg = new AwardCornucopiaPrizeReq();
		msg.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		msg.token = UserData.GetInstance().GetPlayerInfoToken();
		msg.cornucopiaId = ActivityData.getInstance().getTreasure().purchasedCornucopia;
		msg.awardDay = (byte)m_getAwardDayNo;
		NetWorkManager.getInstance().sendRequest(20, msg, response_AwardCornucopiaPrizeResp);
	}
	
	private void response_AwardCornucopiaPrizeResp(TaltaNex.Network.JR_NetContants.MessageError errorType,TaltaNex.Network.JR_Message msg)
	{
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
		{
			Waiting.HideWaiting();
			AwardCornucopiaPrizeResp resp = (AwardCornucopiaPrizeResp)msg.message;
			if (resp.errorCode == 0)
			{
				UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
				
				// Marks the claimed day as state 1, then replaces the list entry with the same id
				// by m_getCornucopia before storing the treasure back.
				for (int i = 0 ; i < m_getCornucopia.bizDayGoodsList.Count;i++)
				{
					if (m_getAwardDayNo == m_getCornucopia.bizDayGoodsList[i].currentDay)
					{
						m_getCornucopia.bizDayGoodsList[i].awardState = 1;
					}
				}
				
				TreasureData info = ActivityData.getInstance().getTreasure();
				for (int i = 0; i< info.cornucopiaList.Count;i++)
				{
					if (info.cornucopiaList[i].cornucopiaId == m_getCornucopia.cornucopiaId)
					{
						info.cornucopiaList[i] = m_getCornucopia;
					}
				}
				
				ActivityData.getInstance().setTreasure(info);
				
				// Only the claimed row's button is disabled and given the state-1 sprite, matching
				// what setButtonState would show for state 1.
				for (int i = 0; i< m_grid.transform.childCount; i++)
				{
					if (m_grid.transform.GetChild(i).gameObject.GetComponent<BizDayGoodItem>().m_currentDay == m_getAwardDayNo)
					{
						m_grid.transform.GetChild(i).gameObject.GetComponent<BizDayGoodItem>().setButtonClickState(false);
						GameObject button = m_grid.transform.GetChild(i).gameObject.GetComponent<BizDayGoodItem>().m_stateButton;
						button.transform.GetChild(0).gameObject.GetComponent<UISprite>().spriteName = "Treasure_Button_1";						
					}
				}
				
				// Indexes by day minus one, relying on the position rule used when the rows were
				// built.
				List<CornucopiaGoods> openGoods = m_getCornucopia.bizDayGoodsList[m_getAwardDayNo-1].goodsList;
				
				DialogBtnDefine sureBtn = new DialogBtnDefine();
				sureBtn.BtnText = StringInfo.getString (StringInfo.STR_OK);
				
				List<DialogIconDefine> iconList = new List<DialogIconDefine>();
				for (int i = 0;i< openGoods.Count;i++)
				{
					DialogIconDefine iconItem = new DialogIconDefine();
					iconItem.IconId = openGoods[i].goodsBigIcon;
					iconItem.Number = openGoods[i].goodsNum;
					iconItem.name = openGoods[i].goodsName;
					iconList.Add(iconItem);
				}
				
				DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_TAKE_TITLE),sureBtn,null,iconList);
			}
			else
			{
				Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
			}
		}
		else
		{
			Toast.showToast("连接失败",ToastConfig.ToastShowLength.minddleLen);
			Waiting.HideWaiting();
		}
	}
}
