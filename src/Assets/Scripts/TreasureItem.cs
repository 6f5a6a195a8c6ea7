/*
 * One purchasable cornucopia slot: it shows cost, name and description and asks for confirmation.
 * On confirm it checks the diamond balance before passing the cornucopia id to
 * ChooseTreasuerLayer's purchase request.
 */
using UnityEngine;

public class TreasureItem : MonoBehaviour {
	public ChooseTreasuerLayer m_chooseTreasuerLayer;
	public UILabel m_title;
	public UILabel m_costNum;
	public UILabel m_desc;
	/// <summary>
	/// Stays -1 until setInfo assigns a slot; realGetTreasure indexes the activity list with it.
	/// </summary>
	public int currentIdx = -1;
	
	public void setInfo(CornucopiaInfo info, int idx)
	{
		currentIdx = idx;
		m_costNum.text = info.diamondCost.ToString();
		m_title.text = info.cornucopiaName;
		m_desc.text = info.cornucopiaDesc;
	}
	
	public void setNotInActivityInfo()
	{
		m_costNum.text = "-----";
		m_title.text = "---------";
		m_desc.text = StringInfo.getString(StringInfo.STR_TREASURE_CLOSE_ITEM_DESC);
	}
	
	private void getTreasure()
	{
		if (ActivityData.getInstance().getTreasure().active == 0)
		{
			Toast.showToast(StringInfo.getString(StringInfo.STR_TREASURE_CLOSE_TIP),ToastConfig.ToastShowLength.minddleLen);
		}
		else
		{
			// The confirmation text is built from the labels as displayed, while the actual cost
			// check reads diamondCost from ActivityData.
			string contentText = StringInfo.getString(StringInfo.STR_TREASURE_BUY_CONFIRM_1) +
				m_costNum.text + 
					StringInfo.getString(StringInfo.STR_TREASURE_BUY_CONFIRM_2) +
					m_title.text +
					StringInfo.getString(StringInfo.STR_TREASURE_BUY_CONFIRM_3);
			
			DialogBtnDefine cancleButton = new DialogBtnDefine();
			cancleButton.BtnText = StringInfo.getString(StringInfo.STR_BACK);
			cancleButton.ClickBtnListener = gameObject;
			cancleButton.ClickFuncName = null;
			cancleButton.closeDialog = true;
			
			DialogBtnDefine sureButton = new DialogBtnDefine();
			sureButton.BtnText = StringInfo.getString(StringInfo.STR_OK);
			sureButton.ClickBtnListener = gameObject;
			// The confirm button calls realGetTreasure by name on this object. The back button
			// names no function and only closes the dialog.
			sureButton.ClickFuncName ="realGetTreasure";
			sureButton.closeDialog = true;
			
			DialogManager.showTwoBtnTextCommonDialog(contentText,sureButton,cancleButton);
		}
	}
	
	private void realGetTreasure()
	{
		int payNum = ActivityData.getInstance().getTreasure().cornucopiaList[currentIdx].diamondCost;
			
		if (!CommonFunc.CheckDiamondBalance(payNum))
		{
			// An insufficient balance opens the recharge dialog instead of sending the purchase.
			CommonFunc.RechargeDialog(m_chooseTreasuerLayer.gameObject);
		}
		else
		{
			int id = ActivityData.getInstance().getTreasure().cornucopiaList[currentIdx].cornucopiaId;
			m_chooseTreasuerLayer.request_BuyCornucopiaReq(id);
		}
	}
}
