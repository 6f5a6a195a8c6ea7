/*
 * Shows the seven-day novice awards and claims the current day's award. Start registers for the
 * back key and with LayerManager, fills the title and tip, and hands each award from
 * NoviceAwardData to the slot at the same index. It then hides slots whose day has no award. A
 * claim sends currentDayNo; a successful reply updates the shared data, locks the slot, applies
 * the new balances and shows a dialog with the goods.
 */
using UnityEngine;
using TaltaNex.Network;
using System.Collections.Generic;

public class NoviceAwardLayer : BackDeal
{
	public UILabel m_title;
	[HideInInspector]
	[SerializeField]
	public MainMenuSceneManager SceneManager;
	public UILabel m_tip;
	public GameObject[] m_awardItemObj;
	private List<NoviceAwardGoods> m_awardList;
	public Transform[] m_detailPos;
	public DropGoodsDetailItem m_detail;
	/// <summary>
	/// Set by NoviceAwardItem.setAwardInfo to the claimable day, counted from 1.
	/// </summary>
	public int currentDayNo;
	public bool firstLogin = true;

	void Start ()
	{
		BackDealManager.getInstance ().Add (this);
		LayerManager.getInstance ().addOnSpeicalCommonLayer (transform.parent.gameObject, true);
		m_title.text = StringInfo.getString (StringInfo.STR_NOVICEAWARD_TITLE);
		m_tip.text = NoviceAwardData.getInstance ().AwardDesc;
		setNoviceAwardInfo ();
		m_detail.gameObject.SetActive (false);
	}

	private void setNoviceAwardInfo(){
		m_awardList = NoviceAwardData.getInstance().AwardList;
		// Expects at least as many slot objects as awards.
		for (int i = 0; i < m_awardList.Count; i++) {
			m_awardItemObj[i].GetComponent<NoviceAwardItem>().setAwardInfo(this,m_awardList[i]);
		}
		for (int i = 0; i < m_awardItemObj.Length; i++) {
			bool haveData = false;
			foreach(NoviceAwardGoods item in m_awardList){
				// A slot at index i is kept only if some award has currentDay i + 1.
				if(i == item.currentDay - 1){
					haveData = true;
					break;
				}
			}
			if(!haveData) m_awardItemObj[i].SetActive(false);
		}
	}

	// getAwardButton
	private void OnGetAward(){
		CheckHideDropGoodsDetail ();
		request_AwardNoviceSevenDayPrizeReq ();
	}

	// 领取新手奖励
	private void request_AwardNoviceSevenDayPrizeReq(){
		Waiting.ShowWaiting ();
		AwardNoviceSevenDayPrizeReq request = new AwardNoviceSevenDayPrizeReq ();
		request.id = UserData.GetInstance ().GetPlayerInfo ().playerInfoId;
		request.token = UserData.GetInstance ().GetPlayerInfoToken ();
		request.awardDay = (byte)currentDayNo;
		NetWorkManager.getInstance ().sendRequest (20, request, response_AwardNoviceSevenDayPrizeResp);
	}
	
	private void response_AwardNoviceSevenDayPrizeResp(JR_NetContants.MessageError errorType, JR_Message msg){
		if (errorType == JR_NetContants.MessageError.SUCCESS) {
			Waiting.HideWaiting();
			AwardNoviceSevenDayPrizeResp resp = (AwardNoviceSevenDayPrizeResp)msg.message;
			if (resp.errorCode == 0) {
				// 领取成功
				NoviceAwardData.getInstance().setNotGetStateToGetState(m_awardList[currentDayNo - 1]);
				m_awardItemObj[currentDayNo - 1].GetComponent<NoviceAwardItem>().setAwardGetted();
				UserData.GetInstance().ChangeUserBalance(resp.balanceInfoList);
				// 提示
				DialogBtnDefine okBtn = new DialogBtnDefine();
				okBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);
				List<DialogIconDefine> addList = new List<DialogIconDefine>();
				DialogIconDefine icon1 = new DialogIconDefine();
				icon1.IconId = m_awardList[currentDayNo - 1].goodsBigIcon;
				icon1.Number = m_awardList[currentDayNo - 1].goodsNum;
				icon1.name = m_awardList[currentDayNo - 1].goodsName;
				addList.Add(icon1);
				DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_TAKE_TITLE),okBtn,null,addList);
			}else{
				Toast.showToast (resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
			}
		} else {
			Toast.showToast ("连接失败", ToastConfig.ToastShowLength.minddleLen);
			Waiting.HideWaiting();
		}
	}

	public void CheckHideDropGoodsDetail()
	{
		if (m_detail.gameObject.activeSelf) 
		{
			m_detail.HideSelfImmediate();
		}
	}

	public override void DealBackKey ()
	{
		OnExit ();
	}

	private void OnExit()
	{
		// Start registered the parent object, so the parent is both unregistered and destroyed
		// here.
		LayerManager.removeOnSpeicalCommonLayer (transform.parent.gameObject);
		BackDealManager.getInstance ().Del (this);
		if (firstLogin) {
			SceneManager.AutomaticPopUpClose();
		}
		Destroy (transform.parent.gameObject);
	}
}
