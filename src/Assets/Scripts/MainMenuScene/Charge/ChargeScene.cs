/*
 * Runs the recharge screen, from listing the purchase options to confirming a payment. Start shows
 * the diamond balance and the double-diamond label, then builds the grid from ChargeManager's
 * cached list, or requests the channel list when that cache is empty. Clicking a cell stores its
 * price and product values and requests an order id. That reply builds the native recharge
 * parameters: on iPhone and OSX a PayReq goes to the pay service first and the native call waits
 * for PayResp, elsewhere the native call starts at once. Update then polls the native status until
 * success or failure, and every server reply arrives in onNetworkResponse, which dispatches on the
 * message code.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.NativeCode;

public class ChargeScene : BackDeal {

	public UILabel doubleStateDesc;
	public UILabel accountDiamond;
	public UIGrid chargeGrid;
	/// <summary>
	/// Filled by initChargeGrid; each cell's CellIndex.m_index is a position in this list, read
	/// back in OnChargeCellClicked.
	/// </summary>
	public List<ChannelChargeInfo> chargeListInfo;
	
	/// <summary>
	/// Set after the native recharge is started; Update polls the native status only while this is
	/// true.
	/// </summary>
	private bool m_WaitingPlatformRecharge = false;
	/// <summary>
	/// Price of the selected cell in moneyRMB units, sent as the order request amount and scaled
	/// into rechargeAmount.
	/// </summary>
	private int currentChargePrice = 0;
	private int m_chargeDiamond = 0;
	private int m_thirdProductId=0;
	/// <summary>
	/// Copied from m_Reserved1 on each cell click and sent as the "payCode" custom parameter.
	/// </summary>
	private string m_payCode;
	private string m_Reserved1;
	/// <summary>
	/// Order id from PayResp, later sent in AppVerifyReq.
	/// </summary>
	private string m_payOrderId;
	/// <summary>
	/// Stored only on the iPhone/OSX path, so the PayResp handler can add "realOrderId" and then
	/// start the native recharge with it.
	/// </summary>
	private JR_NativeRechargeParm m_Parm;
	public delegate void ShowModelCameraDelegate();
	/// <summary>
	/// Raised by OnExitClicked before the screen is destroyed.
	/// </summary>
	public event ShowModelCameraDelegate ShowModelCameraEvent;

	//付费 key
	 public const string KEY_ALI_RECHARGE_ORDER_INFO_STR = "ali_orderInfoStr";
	 public const string KEY_ALI_RECHARGE_PUBLIC_KEY = "ali_publicKey";

	 public const string KEY_RECHARGE_PRODUCT_NAME = "product_name";
	 public const string KEY_RECHARGE_PRODUCT_DEC = "product_dec";
	 public const string KEY_RECHARGE_SIGN = "sign";
	
	// Use this for initialization
	void Start () {
		// Registers for back-key handling; OnDestroy unregisters it.
		BackDealManager.getInstance().Add(this);

		LayerManager.getInstance().addOnSpeicalCommonLayer(this.gameObject, true);

		// The matching RemoveNotify call is in OnExitClicked.
		DoubleDiamondData.getInstance().AddNotify(refreshDoubleState);
		this.refreshDoubleState();

		// 充值界面底部用户钻石显示
		this.initAccount();

		List<ChannelChargeInfo> infoList = ChargeManager.getInstance().GetChargeInfoList();
		// With no cached options, the grid is built later, when GetChannelChargeListResp arrives,
		// which also hides the waiting indicator shown here.
		if (infoList == null || infoList.Count == 0)
		{
			this.requestChargeInfo();
			Waiting.ShowWaiting();
		}
		else
		{
			this.initChargeGrid(infoList);
		}
	}

	//充值成功后
	private void GetPlayerInfoReqAfterCharge(int times)
	{
		// A value of -1 is taken to mean no refresh task is scheduled, so a task is added only
		// then; otherwise only the remaining count is reset.
		if (GetPlayerInfoTimeTask.m_times == -1)
		{
			TimeTaskManager.getInstance().addTask<GetPlayerInfoTimeTask>((int)TIME_TASK.GET_PLAYERINFO_AFTER_FIRST_CHARG);
		}

		GetPlayerInfoTimeTask.m_times = times;
	}

	private void ShowPaySuc() {
		Toast.showToast(StringInfo.getString(StringInfo.STR_CHARGE_REQ_SUC),ToastConfig.ToastShowLength.longLen);

		// Schedules three player-info refreshes after a successful payment.
		GetPlayerInfoReqAfterCharge(3);
	}

	//SendAppVerifyReq
	private void SendAppVerifyReq() {
		AppVerifyReq req = new AppVerifyReq();
		req.userId = UserData.GetInstance().GetPlayerInfoId();
		req.orderId = m_payOrderId;
		req.productId = m_Reserved1;
		JR_NativeRechargeResult rechargeResult = JR_NativeHelper.getInstance().getRechargeInfo();
		// The verify string travels as UTF-8 bytes, each wrapped in a SimpleByte; for example "ab"
		// becomes two entries, 0x61 and 0x62.
		byte[] bytes=System.Text.Encoding.UTF8.GetBytes(rechargeResult.appleVerifyList);
		req.appleVerifyList = new List<SimpleByte>();
		for (int i = 0; i < bytes.Length; i++)
		{
			SimpleByte sb = new SimpleByte((byte)bytes[i]);
			req.appleVerifyList.Add(sb);
		}
		req.transactionId = rechargeResult.transactionId;
		NetWorkManager.getInstance().sendRequest((int)ServerServiceType.PlatformPay, req, onNetworkResponse);
		Waiting.ShowWaiting();
	}


	
	// Update is called once per frame
	void Update () {
		if (m_WaitingPlatformRecharge)
		{
			// Only 66 and 65 end the polling; any other status leaves the flag set, so the check
			// repeats on the next frame.
			int paykey = JNIHelper.getInstance().getRechargeStatus();
			switch (paykey)
            {
                case 66://SUCCESS
                    Waiting.HideWaiting();
                    m_WaitingPlatformRecharge = false;
					// For third-party type 20 on iPhone with platform money type 10, success is
					// confirmed by the server through AppVerifyReq before the success toast is
					// shown.
					if (Application.platform == RuntimePlatform.IPhonePlayer && 
						JNIHelper.getInstance().GetThirdPartType() == 20 && //苹果官方
						JR_NativeHelper.getInstance().getPlatformMoneyType() == 10) {
						SendAppVerifyReq();
					} else {
						ShowPaySuc();
					}
                    break;
                case 65://FAILED
                    Waiting.HideWaiting();
                    m_WaitingPlatformRecharge = false;
                	Toast.showToast(StringInfo.getString(StringInfo.STR_CHARGE_FAILED),ToastConfig.ToastShowLength.longLen);
                    break;
            }

		}
	}

	/// <summary>
	/// The back key behaves the same as the exit button.
	/// </summary>
	public override void DealBackKey() {
		this.OnExitClicked();
	}
	
	/// <summary>
	/// Raises the event, removes the double-diamond subscription and the layer entry, then destroys
	/// the screen; OnDestroy then removes the back-key registration.
	/// </summary>
	private void OnExitClicked() {
		if (this.ShowModelCameraEvent != null) {
			this.ShowModelCameraEvent();
		}
		DoubleDiamondData.getInstance().RemoveNotify(refreshDoubleState);

		
		LayerManager.removeOnSpeicalCommonLayer(this.gameObject);
		GameObject.Destroy (this.gameObject);
	}

	// 查表显示玩家钻石显示
	private void initAccount()
	{
		this.accountDiamond.text = CommonFunc.getMoneyShowText (UserData.GetInstance ().GetPlayerInfo ().diamond);
	}
	
	void refreshDoubleState()
	{
		// The label is shown only while DoubleDiamondData has a non-empty description.
		if (DoubleDiamondData.getInstance().inDoubleDamond())
		{
			this.doubleStateDesc.gameObject.SetActive(true);
			this.doubleStateDesc.text = DoubleDiamondData.getInstance().getDoubleDiamondDesc();
		}
		else
		{
			this.doubleStateDesc.gameObject.SetActive(false);
		}
	}
	
	private void requestChargeInfo()
	{
		GetChannelChargeListReq req = new GetChannelChargeListReq ();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.channelId = PlatformData.getInstance().getTerminalInfo().channelId;
		NetWorkManager.getInstance().sendRequest((int)ServerServiceType.MProfile, req, onNetworkResponse);
	}
	
	/// <summary>
	/// Each cell gets its list index and this object as its button-message target, so a click
	/// returns the cell to this screen.
	/// </summary>
	private void initChargeGrid(List<ChannelChargeInfo> info)
	{
		this.chargeListInfo = info;
		if (this.chargeListInfo == null || this.chargeListInfo.Count == 0)
		{
			return;
		}
		for(int i = 0; i < this.chargeListInfo.Count; i++)
		{
			GameObject cell = CommonFunc.CreateGameObjectByPath("Prefab/ChargeScene/ChargeCellPrefab", this.chargeGrid.transform, new Vector3(0, 0, -100));
			cell.GetComponent<CellIndex>().m_index = i;
			cell.GetComponent<UIButtonMessage>().target = this.gameObject;
			ManageChargeCell manager = cell.GetComponent<ManageChargeCell>();
			manager.initChargeCell(this.chargeListInfo[i]);
		}
		// Asks the grid to lay out the newly added cells.
		this.chargeGrid.repositionNow = true;
	}
	
	private void OnChargeCellClicked(GameObject cell)
	{
		// Clearing these values and the polling flag first means an empty list leaves nothing
		// selected and stops any earlier poll.
		currentChargePrice = 0;
		m_chargeDiamond = 0;
		m_WaitingPlatformRecharge = false;
		if (this.chargeListInfo == null || this.chargeListInfo.Count == 0)
		{
			return;
		}
		int index = cell.GetComponent<CellIndex>().m_index;
		currentChargePrice = this.chargeListInfo[index].moneyRMB;
		m_chargeDiamond = this.chargeListInfo[index].diamond;
		m_thirdProductId = this.chargeListInfo[index].thirdProductId;
		m_Reserved1 = chargeListInfo[index].Reserved1;
		m_payCode = m_Reserved1;
		this.requestOrderId();
	}
	
	private void requestOrderId()
	{
		// The indicator stays up until an error reply or the end of the payment flow hides it.
		Waiting.ShowWaiting();
		GetRechargeOrderIdReq req = new GetRechargeOrderIdReq ();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.moneyType = (byte)PlatformData.getInstance().getMoneyType();
		req.requestAmount = this.currentChargePrice;
		
		NetWorkManager.getInstance().sendRequest((int)ServerServiceType.MProfile, req, onNetworkResponse);
	}
	
	/// <summary>
	/// Sends the pay request that comes before the native recharge on iPhone/OSX.
	/// </summary>
	private void SendPayReq(JR_NativeRechargeParm parm)
	{
		PayReq req = new PayReq();
		req.payInfo = new PayInfo();
		req.payInfo.appUserId = parm.appUserId;
		req.payInfo.thirdUserId = parm.thirdUserId;
		Debug.Log("thirdUserId" + parm.thirdUserId);
		req.payInfo.thirdUserToken = parm.thirdUserToken;
		req.payInfo.appOrderId = parm.appOrderId;
		req.payInfo.appId = PlatformData.getInstance().getTerminalInfo().appId;
		req.payInfo.appVersion = (short)PlatformData.getInstance().getVersionCode();
		req.payInfo.appVersionDetail = PlatformData.getInstance().getVersionName();
		req.payInfo.channelId = PlatformData.getInstance().getTerminalInfo().channelId;
		req.payInfo.productId = parm.productId;
		req.payInfo.productName = parm.productName;
		// Undoes the ×100 scaling, truncated to int: price 6 gives rechargeAmount 600 and
		// totalPrice 6, while the PAY_TYPE_91 scaling gives 60000 and 600.
		req.payInfo.totalPrice = (int)(parm.rechargeAmount / 100);
		req.payInfo.moneyType = (short)PlatformData.getInstance().getMoneyType();
		req.payInfo.payType =  (byte)PlatformData.getInstance().getPlatformPayType();
		req.payInfo.Sign = parm.Sign;
		req.payInfo.payDesc = parm.payDesc;
		req.payInfo.zoneId = parm.zoneId;
		
		NetWorkManager.getInstance().sendRequest((int)ServerServiceType.PlatformPay, req, onNetworkResponse);
		Waiting.ShowWaiting();
	}
	
	/// <summary>
	/// A transport error only hides the waiting indicator; the reply itself and any error code are
	/// not shown.
	/// </summary>
	private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
	{
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.OK)
		{
			switch(msg.head.code)
			{
				//order_purchase
			case MessageCodeConfig.PayResp_Code:
				{
					PayResp resp = (PayResp)msg.message;
					if (resp.errorCode == 0)
					{
						
						m_Parm.customParms.Add("realOrderId", "" + resp.payOrderId);
						m_payOrderId = resp.payOrderId;
						JNIHelper.getInstance().platformRecharge (m_Parm);
						//2015.6.3所有接入盘古的都要产生支付流水号，将流水号传给第三方平台
						if (JNIHelper.getInstance().GetThirdPartType() == 23)//盘古
						{
							Waiting.HideWaiting();
							GetPlayerInfoReqAfterCharge(30);
						} else {
							m_WaitingPlatformRecharge = true;
						}

					}
					else
					{
						Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
					}
				}
					break;
				case MessageCodeConfig.AppVerifyResp_Code:
				{
					Waiting.HideWaiting();
					AppVerifyResp resp = (AppVerifyResp)msg.message;
					if (resp.errorCode == 0)
					{
						ShowPaySuc();
					} else {
						Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
					}
				}
					break;
			case MessageCodeConfig.GetChargeListResp_Code:
			{
				Waiting.HideWaiting();
				GetChargeListResp resp = (GetChargeListResp)msg.message;
				if (resp.errorCode == 0)
				{
					// The grid is rebuilt from the manager's list after storing it, not from resp
					// directly.
					ChargeManager.getInstance().SetChargeInfoList(resp.chargeList);
					this.initChargeGrid(ChargeManager.getInstance().GetChargeInfoList());
				}
				else
				{
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
				}
			}
				break;
			case MessageCodeConfig.GetChannelChargeListResp_Code:
			{
				Waiting.HideWaiting();
				GetChannelChargeListResp resp = (GetChannelChargeListResp)msg.message;
				if (resp.errorCode == 0)
				{
					ChargeManager.getInstance().SetChannelChargeInfo(resp.chargeList);
					this.initChargeGrid(resp.chargeList);
				}
				else
				{
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
				}
			}
				break;
			case MessageCodeConfig.GetRechargeOrderIdResp_Code:
			{
				// Builds the native recharge parameters from the new order id, the player data and
				// the selected cell.
				GetRechargeOrderIdResp resp = (GetRechargeOrderIdResp)msg.message;
				if (resp.errorCode == 0)
				{
					JR_NativeRechargeParm rechargeParm = new JR_NativeRechargeParm();
					rechargeParm.zoneId =(short)UserAccountData.GetInstance().GetCurrectZoneId();
					rechargeParm.appOrderId = resp.orderId;	
					rechargeParm.appUserId = ""+UserData.GetInstance().GetPlayerInfoId();

					rechargeParm.thirdUserId = UserAccountData.GetInstance().GetThirdPartUserId();
					Debug.Log("eethirdUserId"+rechargeParm.thirdUserId);
					rechargeParm.thirdUserToken = UserAccountData.GetInstance().GetThirdPartUserToken();
					// Xiaomi receives the price as productId; every other third party receives 0.
					if(JNIHelper.getInstance().GetThirdPartType()==(int)JR_ThirdPartyType.XIAOMI)//小米
					{
						rechargeParm.productId =  this.currentChargePrice;
					}else
					{
						rechargeParm.productId = 0;
					}
					rechargeParm.productName = "" + this.m_chargeDiamond+"个钻石";
					// Amount is the price ×100, or ×10000 for PAY_TYPE_91: a price of 6 gives 600
					// or 60000.
					if (JR_NativeHelper.getInstance().getPlatformMoneyType() == loginResp.PAY_TYPE_91) 
					{
						rechargeParm.rechargeAmount =currentChargePrice*100*100;
					}else
					{
						rechargeParm.rechargeAmount =currentChargePrice*100;
					}
					rechargeParm.Sign = resp.sign;
					rechargeParm.customParms = new Dictionary<string, string>();
					rechargeParm.customParms.Add("diamond", "" + m_chargeDiamond);
					rechargeParm.customParms.Add("zoneName", UserAccountData.GetInstance().GetCurrentZoneName());
					rechargeParm.customParms.Add("playerName", UserData.GetInstance().GetPlayerInfo().nickname);
					rechargeParm.customParms.Add("playerLV", "VIP"+UserData.GetInstance().GetPlayerInfo().level);
					rechargeParm.customParms.Add("playerVipLV", ""+(int)UserData.GetInstance().GetVipLevel());
					rechargeParm.customParms.Add("playerDiamond", ""+UserData.GetInstance().GetPlayerInfo().diamond);
					rechargeParm.customParms.Add("playerId", ""+UserData.GetInstance().GetPlayerInfoId());
					rechargeParm.customParms.Add("thirdProductId", ""+m_thirdProductId);
					rechargeParm.customParms.Add("payCode", ""+m_payCode);
					rechargeParm.customParms.Add("appProductId", m_Reserved1);
					rechargeParm.customParms.Add("zoneId", ""+UserAccountData.GetInstance().GetCurrectZoneId());




					 //小米需要兑换汇率
					if(JNIHelper.getInstance().GetThirdPartType()==(int)JR_ThirdPartyType.XIAOMI)//小米
					{
						rechargeParm.customParms.Add("exchangeRate", resp.exchangeRate.ToString());
					}
			
					// On Apple platforms the native call is deferred to the PayResp handler
					// through m_Parm; elsewhere it starts here, and the waiting indicator stays up
					// while Update polls.
					if (Application.platform == RuntimePlatform.IPhonePlayer ||
						Application.platform == RuntimePlatform.OSXPlayer ||
						Application.platform == RuntimePlatform.OSXEditor) {
						m_Parm = rechargeParm;
						SendPayReq(rechargeParm);
					} else {
						JNIHelper.getInstance().platformRecharge(rechargeParm);
						this.m_WaitingPlatformRecharge = true;
					}
				}
				else
				{
					Waiting.HideWaiting();
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
				}
			}
				break;
			
			}
		}
		else
		{
			Waiting.HideWaiting();
		}
	}
	
	void OnDestroy() {
		BackDealManager.getInstance().Del (this);
	}

	private void onVIPIconClicked(GameObject item)
	{
		// Opens the VIP layer with no parent.
		GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/VIP/UIVIPLayer", null, new Vector3(0, 0, -2));
	}
	
	private void onFirstChargeClicked(GameObject item)
	{
		// Opens the instruction layer filled with the first-charge award title and content.
		GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/Common/AwardInstruction/UIInstructionLayer", null, new Vector3(0, 0, -2));
		UIInstructionLayer layer = go.GetComponent<UIInstructionLayer>();
		const_award_info awardInfo = PersistenceGameData.GetInstance().getAwardInfo(AwardInfoConfig.FIRST_CHARGE_AWARD);
		layer.SetInfo(awardInfo.award_title, awardInfo.award_content);
	}
}
