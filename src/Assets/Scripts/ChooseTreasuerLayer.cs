/*
 * Drives the cornucopia selection screen: it fills up to three TreasureItem slots from
 * ActivityData's treasure state, opens the TreasureDetail preview for a slot, and sends the
 * purchase request. On a successful purchase it updates the shared TreasureData in place: the
 * active flag becomes 2, the purchased id is recorded and that cornucopia's first day becomes
 * claimable. It then calls TreasureLayer.showGetTreasureContent to switch to the claim view.
 */
using UnityEngine;

public class ChooseTreasuerLayer : MonoBehaviour {
	public TreasureLayer m_treasureLayer;
	public GameObject[] m_treasureList;
	public GameObject m_detail;
	
	private int m_chooseTreasureId;
	
	public void initAllTreasure()
	{
		if (ActivityData.getInstance().getTreasure().active == 1)
		{
			for (int i = 0 ;i<Mathf.Min(3, ActivityData.getInstance().getTreasure().cornucopiaList.Count);i++)
			{
				m_treasureList[i].GetComponent<TreasureItem>().setInfo(ActivityData.getInstance().getTreasure().cornucopiaList[i],i);
			}
			
			// Hides slots past the end of the list, counting down from index 2. With one
			// cornucopia slots 2 and 1 are hidden; with three or more none are.
			for ( int idx = 2;idx > ActivityData.getInstance().getTreasure().cornucopiaList.Count-1;idx--)
			{
				m_treasureList[idx].SetActive(false);
			}
		}
		else
		{
			for (int i = 0 ;i<m_treasureList.Length;i++)
			{
				m_treasureList[i].GetComponent<TreasureItem>().setNotInActivityInfo();
			}
		}
	}
	
	/// <summary>
	/// The three handlers map fixed slot positions 0, 1 and 2 to the list index, and show the
	/// closed tip instead when active is 0.
	/// </summary>
	private void OnFirstTreasureDetail()
	{
		if (ActivityData.getInstance().getTreasure().active == 0)
		{
			Toast.showToast(StringInfo.getString(StringInfo.STR_TREASURE_CLOSE_TIP),ToastConfig.ToastShowLength.minddleLen);
		}
		else
		{
			onDetail(ActivityData.getInstance().getTreasure().cornucopiaList[0]);
		}
	}
	
	private void OnSecondTreasureDetail()
	{
		if (ActivityData.getInstance().getTreasure().active == 0)
		{
			Toast.showToast(StringInfo.getString(StringInfo.STR_TREASURE_CLOSE_TIP),ToastConfig.ToastShowLength.minddleLen);
		}
		else
		{
			onDetail(ActivityData.getInstance().getTreasure().cornucopiaList[1]);
		}
	}
	
	private void OnThirdTreasureDetail()
	{
		if (ActivityData.getInstance().getTreasure().active == 0)
		{
			Toast.showToast(StringInfo.getString(StringInfo.STR_TREASURE_CLOSE_TIP),ToastConfig.ToastShowLength.minddleLen);
		}
		else
		{
			onDetail(ActivityData.getInstance().getTreasure().cornucopiaList[2]);
		}
	}
	
	private void onDetail(CornucopiaInfo info)
	{
		m_detail.SetActive(true);
		m_detail.GetComponent<TreasureDetail>().showTreasureDetail(info);
	}
	
	private void Recharge()
	{
		CommonFunc.Recharge(m_treasureLayer.transform);
	}
	
	public void request_BuyCornucopiaReq(int id)
	{
		Waiting.ShowWaiting();
		// The id is kept because the response handler needs it to record the purchase and find the
		// matching entry.
		m_chooseTreasureId = id;
		
		BuyCornucopiaReq msg = new BuyCornucopiaReq();
		msg.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		msg.token = UserData.GetInstance().GetPlayerInfoToken();
		msg.cornucopiaId = id;
		
		NetWorkManager.getInstance().sendRequest(20, msg, response_BuyCornucopiaResp);
	}
	
	private void response_BuyCornucopiaResp(TaltaNex.Network.JR_NetContants.MessageError errorType,TaltaNex.Network.JR_Message msg)
	{		
		// The waiting overlay is hidden whether the call succeeded or failed.
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
		{
			Waiting.HideWaiting();
			BuyCornucopiaResp resp = (BuyCornucopiaResp)msg.message;
			if (resp.errorCode == 0)
			{
				Toast.showToast(StringInfo.getString(StringInfo.STR_PURCHASE_OK),ToastConfig.ToastShowLength.minddleLen);
				UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
				
				TreasureData info = ActivityData.getInstance().getTreasure();
				info.active = 2;
				info.purchasedCornucopia = m_chooseTreasureId;
				
				for (int i = 0;i< info.cornucopiaList.Count;i++)
				{
					if (info.cornucopiaList[i].cornucopiaId == m_chooseTreasureId)
					{
						// Only the first day entry is set to 2, which makes its button clickable
						// once the claim view rebuilds the rows.
						info.cornucopiaList[i].bizDayGoodsList[0].awardState = 2;
					}
				}
				
				ActivityData.getInstance().setTreasure(info);
				m_treasureLayer.showGetTreasureContent();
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
