/*
 * Runs the daily wheel lottery. It loads the cached DailyLottery, fetching it from the server when
 * absent, and lays the prizes onto the child slots. It also shows the free or paid cost, the
 * player's own recent wins and the world scroll messages. A single draw starts the panel rotation
 * and locks back navigation and input. The reply only sets the stop index; LotteryPanelRotateEnd
 * later stores the new data and opens the prize dialog, whose buttons call TipEnd to record the
 * win. The ten-draw path skips the rotation, shows all prizes in one dialog and records them in
 * tenLotteryEndShow.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UILotteryDetailInfo : MonoBehaviour
{
	/// <summary>
	/// Static, so the recent-win list outlives this component. ClearHistoryInfo sets it to null so
	/// the next InitUI reloads it from persistent storage.
	/// </summary>
	private static List<const_lottery_history> m_lotteryHistoryList;
	private DailyLottery m_dailyLottery;
	public Transform LotteryItemListParent;
	public UILabel m_diamond;
	public UILabel m_lotterySelectItemName;
	public UILabel m_lotterySelectItemDesc;
	//个人中奖记录
	public UIRecord m_uiRecord;
	//抽奖面板
	public UILotteryPanelRotate m_lotteryPanelRotate;

	/// <summary>
	/// Message from the last successful draw reply. It is shown as a toast only when the rotation
	/// ends abnormally, and is emptied when a reply is rejected.
	/// </summary>
	private string errMsg = "";
	//中奖返回
	private NewLotteryDailyPrizeResp m_lotteryDailyPrizeResp;

	/// <summary>
	/// Input-blocking mask created when a single draw starts. It is nulled after Destroy so the
	/// several cleanup paths can each run without destroying it twice.
	/// </summary>
	private GameObject m_UITransparentMaskLayerGo;

	public static void ClearHistoryInfo()
	{
		m_lotteryHistoryList = null;
	}

	public GameObject m_costDiamond;
	public UILabel m_freeInfo, m_tenLotteryButtonLabel;
	public UIButton m_tenLotteryButton, m_lotteryButton;
	private void InitUI()
	{
		if(m_lotteryHistoryList == null)
		{
			// Loaded lazily once and kept in the static field afterwards.
			m_lotteryHistoryList = PersistenceUserData.GetInstance().GetLotteryHistory();
		}

		List<string> msgList = new List<string> ();
		for (int i=0; i<m_lotteryHistoryList.Count; i++) 
		{
			// Each entry becomes a line with a red NGUI color-tagged prefix, then the item name,
			// an "x" and the count.
			string str = "[ff0000]我[-]幸运获得了\n" + m_lotteryHistoryList[i].lottery_item_name + "x" + m_lotteryHistoryList[i].lottery_item_num;
			msgList.Add(str);
		}
		m_uiRecord.SetSelfScrollMsg (msgList);
		// Reset so that ShowPlantDetail may reveal and shift the ten-draw button once after this
		// initialisation.
		isShowBatchLotteryButton = false;
		ShowPlantDetail();
	}

	void SendGetDialyLotteryReq()
	{
		GetDailyLotteryReq req = new GetDailyLotteryReq ();
		req.id = UserData.GetInstance ().GetPlayerInfoId ();
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		NetWorkManager.getInstance ().sendRequest (20, req, this.onNetworkResponse);
		Waiting.ShowWaiting ();
	}

	void Start () {
		if (ActivityData.getInstance ().GetDailyLottery () == null) //如果没有本地数据，则去服务器获取
		{    
			SendGetDialyLotteryReq();
		} 
		else 
		{
			InitUI ();
		}
	}

	void OnDisable()
	{
		//处理提前返回时
		m_lotteryPanelRotate.EndRotate ();
		BackDealManager.getInstance().SetCanBack(true);
		if (m_UITransparentMaskLayerGo != null) 
		{
			GameObject.Destroy (m_UITransparentMaskLayerGo);
			m_UITransparentMaskLayerGo = null;
		}
	}

	void OnIitemClick(int idx)
	{
		//显示奖品
		m_lotterySelectItemName.text = m_dailyLottery.dailyLotteryPrizeList [idx].goodsName;
		m_lotterySelectItemDesc.text = m_dailyLottery.dailyLotteryPrizeList [idx].goodsDesc;
	}

	void OnLottery(GameObject item)
	{
		DailyLottery dailyLottery = ActivityData.getInstance ().GetDailyLottery ();
		
		if (!CommonFunc.CheckDiamondBalance (dailyLottery.costDiamond)) 
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}

		NewLotteryDailyPrizeReq req = new NewLotteryDailyPrizeReq ();
		req.id = UserData.GetInstance ().GetPlayerInfoId ();
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		// The draw targets the current lottery number from the cached data.
		req.lotteryId = dailyLottery.currentLotteryNum;
		NetWorkManager.getInstance ().sendRequest (20, req, this.onNetworkResponse);
		MenuGroup group = LotteryItemListParent.GetComponent<MenuGroup>();
		// -1 clears the selection before the rotation starts, and OnIitemClick is handed to the
		// rotation as its item callback.
		group.SetNewSelectItem(-1);
		m_lotteryPanelRotate.StartRotate (OnIitemClick);
		// The mask and back lock stay in place until the rotation ends, the reply fails, or the
		// component is disabled.
		m_UITransparentMaskLayerGo = CommonFunc.ShowTransparentLayer ();
		BackDealManager.getInstance ().SetCanBack (false);
	}

	void Recharge()
	{
		CommonFunc.Recharge (null); 
	}

	//抽整理结束，弹框关闭
	void TipEnd()
	{
		
		// Persists the win first, then mirrors it into the static list so the next InitUI need not
		// reload.
		PersistenceUserData.GetInstance().AddLotteryHistoryItem(m_lotteryDailyPrizeResp.goodsInfo.goodsName,m_lotteryDailyPrizeResp.goodsInfo.goodsNum);
		const_lottery_history info = new const_lottery_history ();
		info.user_id = UserData.GetInstance ().GetPlayerInfoId ();
		info.lottery_item_num = m_lotteryDailyPrizeResp.goodsInfo.goodsNum;
		info.lottery_item_name = m_lotteryDailyPrizeResp.goodsInfo.goodsName;
		m_lotteryHistoryList.Add (info);

		string str = "[ff0000]我[-]幸运获得了\n" + m_lotteryDailyPrizeResp.goodsInfo.goodsName + "x" + m_lotteryDailyPrizeResp.goodsInfo.goodsNum;
		m_uiRecord.SetSelfScrollMsg (str);
		// When the list grows past three entries, the oldest entry is dropped.
		if (m_lotteryHistoryList.Count > 3) {
			m_lotteryHistoryList.RemoveAt(0);
		}

		ShowPlantDetail ();
	}

	void LotteryPanelRotateEnd(int endReason)
	{
		//正常结束
		if (endReason == 1) {
			UserData.GetInstance ().ChangeUserBalance (m_lotteryDailyPrizeResp.balanceInfoList);
			//自定义按钮
			DialogBtnDefine btDefine = new DialogBtnDefine();
			btDefine.BtnText = StringInfo.getString(StringInfo.STR_OK);
			btDefine.ClickBtnListener = gameObject;
			btDefine.closeDialog = true;
			btDefine.ClickFuncName = "TipEnd";

			DialogBtnDefine btDefine2 = new DialogBtnDefine();
			btDefine2.BtnText = StringInfo.getString(StringInfo.STR_OK);
			btDefine2.ClickBtnListener = gameObject;
			btDefine2.closeDialog = true;
			btDefine2.ClickFuncName = "TipEnd";
			//图片列表
			List<DialogIconDefine> iconList = new List<DialogIconDefine>();
			DialogIconDefine iconDefine = new DialogIconDefine();
			iconDefine.IconId = m_lotteryDailyPrizeResp.goodsInfo.goodsIcon;
			iconDefine.Number = m_lotteryDailyPrizeResp.goodsInfo.goodsNum;
			iconDefine.name = m_lotteryDailyPrizeResp.goodsInfo.goodsName;
			iconList.Add(iconDefine);

			//显示通用弹框
			DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_LOTTERY_TAKE_TITLE), btDefine, btDefine2, iconList);
		}

		// Stored for every end reason, so ShowPlantDetail reads the new data whether it is called
		// below or from TipEnd.
		ActivityData.getInstance().SetDailyLottery(m_lotteryDailyPrizeResp.dailyLottery);
		//启动操作
		BackDealManager.getInstance().SetCanBack(true);
		if (m_UITransparentMaskLayerGo != null) 
		{
			GameObject.Destroy (m_UITransparentMaskLayerGo);
			m_UITransparentMaskLayerGo = null;
		}
		//不是正常停止需要
		if (endReason != 1) {
			// On an abnormal end, the toast uses errMsg saved from the last successful reply.
			Toast.showToast (errMsg, ToastConfig.ToastShowLength.shortLen);
			ShowPlantDetail ();
		}
	}



	int GetLotteryIdx(int goodsId)
	{
		// Linear search for the slot whose goodsRefId matches the reply's goodsId. If none
		// matches, it logs an error and returns -2, which the caller puts into the rotation's stop
		// position.
		for (int i = 0; i < m_dailyLottery.dailyLotteryPrizeList.Count; i++) {
			DailyLotteryPrize prize = m_dailyLottery.dailyLotteryPrizeList [i];
			if (prize.goodsRefId == goodsId) {
				return i;
			}
		}
		Debug.LogError ("Can not find goodsId" + goodsId);
		return -2;
	}
	private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType,TaltaNex.Network.JR_Message msg)
	{
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.ResponseOK)
		{
			// 221173 is cast to the single-draw reply. On success only the reply, message and stop
			// index are kept; the result is applied when the rotation ends.
			if(msg.head.code == 221173)
			{
				NewLotteryDailyPrizeResp resp = (NewLotteryDailyPrizeResp)msg.message;
				Debug.Log ("onNetworkResponse resp.errorCode:" + resp.errorCode);
				if (resp.errorCode == 0) 
				{
					m_lotteryDailyPrizeResp = resp;
					errMsg = resp.errorMessage;
					m_lotteryPanelRotate.m_endPos = GetLotteryIdx(resp.goodsInfo.goodsId);
				} 
				else
				{
					// A rejected draw selects the first slot, stops the rotation and releases the
					// back lock and mask at once.
					errMsg = "";
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
					MenuGroup group = LotteryItemListParent.GetComponent<MenuGroup>();
					group.SetNewSelectItem(0);
					OnIitemClick(0);
					m_lotteryPanelRotate.EndRotate();
					//启动操作
					BackDealManager.getInstance().SetCanBack(true);
					if (m_UITransparentMaskLayerGo != null) 
					{
						GameObject.Destroy (m_UITransparentMaskLayerGo);
						m_UITransparentMaskLayerGo = null;
					}
				}
				// Set from every 221173 reply, success or not. ShowPlantDetail uses it to decide
				// whether to reveal the ten-draw button.
				ActivityData.getInstance().IsLastLottery = (resp.isLastLottery == 1)?true:false;
			}
			else if(msg.head.code == 221137)
			{
				Waiting.HideWaiting ();
				GetDailyLotteryResp resp = (GetDailyLotteryResp)msg.message;
				if (resp.errorCode == 0) 
				{
					// The fetched data goes into the cache before InitUI, because ShowPlantDetail
					// reads it from there.
					ActivityData.getInstance ().SetDailyLottery (resp.dailyLottery);
					Debug.Log("GetDailyLotteryResp~~~~~~~~~~~~~~~~~~~~~~~~~resp.isLastLottery:" + resp.isLastLottery);
					ActivityData.getInstance().IsLastLottery = (resp.isLastLottery == 1)?true:false;
					InitUI ();
				} 
				else 
				{
					Toast.showToast (resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
			}
		}else
		{
			//抽奖请求失败
			if(msg.head.code == 221173)
			{
				// A transport failure of a draw runs the same reset as a rejected reply.
				MenuGroup group = LotteryItemListParent.GetComponent<MenuGroup>();
				group.SetNewSelectItem(0);
				OnIitemClick(0);
				m_lotteryPanelRotate.EndRotate();
				//启动操作
				BackDealManager.getInstance().SetCanBack(true);
				if (m_UITransparentMaskLayerGo != null) 
				{
					GameObject.Destroy (m_UITransparentMaskLayerGo);
					m_UITransparentMaskLayerGo = null;
				}
			}
			Waiting.HideWaiting ();
		}
	}
		
	//dailylottery对象
	void ShowPlantDetail()
	{
		// Re-read from the cache each call so it reflects the latest stored reply.
		m_dailyLottery = ActivityData.getInstance().GetDailyLottery ();

		// Slots beyond the prize count are hidden, and the slots within it get an icon and count.
		for (int i=0;i<LotteryItemListParent.childCount;i++)
		{
			if(i < m_dailyLottery.dailyLotteryPrizeList.Count)
			{
				UILotteryItemInfo item = LotteryItemListParent.GetChild(i).GetComponent<UILotteryItemInfo>();
				item.SetInfo(m_dailyLottery.dailyLotteryPrizeList[i].goodsIcon,m_dailyLottery.dailyLotteryPrizeList[i].goodsNum);
			}
			else
			{
				LotteryItemListParent.GetChild(i).gameObject.SetActive(false);
			}
		}
	    //十连抽
		if(!isShowBatchLotteryButton && ActivityData.getInstance ().IsLastLottery)
		{
			isShowBatchLotteryButton = true;
			m_tenLotteryButton.gameObject.SetActive(true);
			m_tenLotteryButtonLabel.text = "" + m_dailyLottery.costDiamond * 10;
			m_lotteryButton.transform.localPosition = new Vector3(m_lotteryButton.transform.localPosition.x - 60, m_lotteryButton.transform.localPosition.y, m_lotteryButton.transform.localPosition.z);
		}
		
		// freeNum 0 shows the diamond cost. Otherwise the free-count label replaces it and is
		// placed at x -25.
		if (m_dailyLottery.freeNum == 0) 
		{   //付费
			m_costDiamond.SetActive (true);
			m_freeInfo.gameObject.SetActive (false);
			m_diamond.text = "" + m_dailyLottery.costDiamond;
		}
		else //免费
		{  
			m_costDiamond.SetActive (false);
			
			m_freeInfo.gameObject.SetActive (true);
			m_freeInfo.text = "免费" + m_dailyLottery.freeNum + "次";
			m_freeInfo.transform.localPosition = new Vector3 (-25, m_freeInfo.transform.localPosition.y, m_freeInfo.transform.localPosition.z);
		}

		// When there are prizes, the first one is selected and its name and description are shown.
		if (m_dailyLottery.dailyLotteryPrizeList.Count > 0) {
			MenuGroup group = LotteryItemListParent.GetComponent<MenuGroup>();
			group.SetNewSelectItem(0);
			OnIitemClick(0);
		}

		List<string> oldScrollMsg = new List<string> ();
		for(int i=0;i<m_dailyLottery.scrollMsgList.Count;i++)
		{
			string str = m_dailyLottery.scrollMsgList[i].m_str;
			oldScrollMsg.Add(str);
		}
		m_uiRecord.SetWorldScrollMsgList (oldScrollMsg);
	}

	
	private bool isShowBatchLotteryButton = false;
	void OnTenLottery(GameObject item)
	{
		DailyLottery dailyLottery = ActivityData.getInstance ().GetDailyLottery ();
		// The balance check uses ten times the single cost, matching the label.
		if (!CommonFunc.CheckDiamondBalance (dailyLottery.costDiamond * 10)) 
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}
		
		BatchLotteryDailyPrizeReq req = new BatchLotteryDailyPrizeReq ();
		req.id = UserData.GetInstance ().GetPlayerInfoId ();
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		// Uses its own callback, so this reply never passes through onNetworkResponse, and no
		// rotation or mask is started.
		NetWorkManager.getInstance ().sendRequest (20, req, onTenlotteryResponse);
		Waiting.ShowWaiting ();
	}
	BatchLotteryDailyPrizeResp m_batchLotteryResp;
	void onTenlotteryResponse(TaltaNex.Network.JR_NetContants.MessageError errorType,TaltaNex.Network.JR_Message msg)
	{
		Debug.Log ("onTenlotteryResponse");
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.ResponseOK)
		{
			BatchLotteryDailyPrizeResp resp = (BatchLotteryDailyPrizeResp)msg.message;
			Debug.Log ("resp.errorCode:" + resp.errorCode + " resp count:" + resp.goodsInfoList.Count);
			if (resp.errorCode == 0) 
			{
				m_batchLotteryResp = resp;
				// With errorCode 0, an empty errorMessage leads to the prize dialog. Otherwise the
				// returned data is stored, the panel refreshed and the message toasted.
				if(resp.errorMessage == string.Empty)
				{
					tenLotteryEnd();
				}else
				{
					ActivityData.getInstance ().SetDailyLottery (resp.dailyLottery);
					ShowPlantDetail();
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
				}
			}
		}
		// Hidden on every outcome, including transport errors and nonzero error codes.
		Waiting.HideWaiting ();
	}


	void tenLotteryEnd()
	{
		// The balance changes before the dialog. Both buttons call tenLotteryEndShow on this
		// object by name.
		UserData.GetInstance ().ChangeUserBalance (m_batchLotteryResp.balanceInfoList);
		//自定义按钮
		DialogBtnDefine btDefine = new DialogBtnDefine();
		btDefine.BtnText = StringInfo.getString(StringInfo.STR_OK);
		btDefine.ClickBtnListener = gameObject;
		btDefine.closeDialog = true;
		btDefine.ClickFuncName = "tenLotteryEndShow";
		
		DialogBtnDefine btDefine2 = new DialogBtnDefine();
		btDefine2.BtnText = StringInfo.getString(StringInfo.STR_OK);
		btDefine2.ClickBtnListener = gameObject;
		btDefine2.closeDialog = true;
		btDefine2.ClickFuncName = "tenLotteryEndShow";
		//图片列表
		List<DialogIconDefine> iconList = new List<DialogIconDefine>();
		Debug.Log ("goods count:" + m_batchLotteryResp.goodsInfoList.Count);
		foreach (GoodsInfo info in m_batchLotteryResp.goodsInfoList)
		{
			Debug.Log ("GoodsInfo name:" + info.goodsName + " icon:" + info.goodsIcon + " num:" + info.goodsNum);
			DialogIconDefine iconDefine = new DialogIconDefine ();
			iconDefine.IconId = info.goodsIcon;
			iconDefine.Number = info.goodsNum;
			iconDefine.name = info.goodsName;
			iconList.Add (iconDefine);
		}
		DialogManager.showCommonMoreIconListDialog(StringInfo.getString(StringInfo.STR_LOTTERY_TAKE_TITLE), btDefine, btDefine2, iconList);
		
		// The data is stored right away, before the dialog is closed.
		ActivityData.getInstance().SetDailyLottery(m_batchLotteryResp.dailyLottery);
		//启动操作
		BackDealManager.getInstance().SetCanBack(true);
		if (m_UITransparentMaskLayerGo != null) 
		{
			GameObject.Destroy (m_UITransparentMaskLayerGo);
			m_UITransparentMaskLayerGo = null;
		}
	}
	//抽整理结束，弹框关闭
	void tenLotteryEndShow()
	{
		string str_txt = "";
		// Each prize is persisted, appended to the static list and added as one line of a combined
		// message for the self record.
		foreach(GoodsInfo info in m_batchLotteryResp.goodsInfoList)
		{
			PersistenceUserData.GetInstance().AddLotteryHistoryItem(info.goodsName,info.goodsNum);
			const_lottery_history history = new const_lottery_history ();
			history.user_id = UserData.GetInstance ().GetPlayerInfoId ();
			history.lottery_item_num = info.goodsNum;
			history.lottery_item_name = info.goodsName;
			m_lotteryHistoryList.Add (history);

			str_txt += "[ff0000]我[-]幸运获得了\n" + info.goodsName + "x" + info.goodsNum + "\n";
		}
		Debug.Log ("str:" + str_txt);
		m_uiRecord.SetSelfScrollMsg (str_txt);
		// Only one oldest entry is removed here, even when several prizes were appended above.
		if (m_lotteryHistoryList.Count > 3) {
			m_lotteryHistoryList.RemoveAt(0);
		}
		
		ShowPlantDetail ();
	}
}
