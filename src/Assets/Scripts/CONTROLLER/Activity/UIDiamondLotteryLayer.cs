/*
 * Runs the diamond egg lottery screen. On start it plays the idle egg animation and shows the
 * player's diamonds. It then fills the info panel, scroll messages and countdown from the cached
 * activity data, asking the server for that data first when nothing is cached. A lottery press
 * checks the balance and sends a shake request. A successful reply is kept in m_resp and played
 * through the bomb coroutine, which then shows the prize, updates the balance and writes the new
 * cost and range back into the cache. Both requests share onNetworkResponse, which tells the
 * replies apart by head code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDiamondLotteryLayer : MonoBehaviour {
	
	//爆炸蛋动画结果
	public EggAnimationManager m_eggAnimationManager;	
	public UILabel m_title;
	public UILabel m_diamondNum;
	public UILeftTime m_leftTime;
	public UIScrollLabel m_otherDiamondLotteryList;
	public UIDiamondLotteryInfo m_UIDiamondLotteryInfo;

	/// <summary>
	/// Latest successful shake reply. It is set just before the bomb coroutine starts, and the
	/// coroutine reads it only after the wait and bomb animations finish.
	/// </summary>
	private  ShakeDiamondResp m_resp = null;

	private void StartAnimation()
	{
		StartCoroutine (PlayAnimation(EggAnimationConfig.EggAnimationType.IDLE));
	}

	void InitUI()
	{
		// Must be non-null here: Start calls this only when the cache exists, and the fetch reply
		// stores the data before calling it.
		ShakeDiamond daliyInfo = ActivityData.getInstance ().GetShakeDiamond ();
		List<string> oldScrollMsg = new List<string> ();
		for(int i=0;i<daliyInfo.scrollMsgList.Count;i++)
		{
			string str = daliyInfo.scrollMsgList[i].m_str;
			oldScrollMsg.Add(str);
		}
		StartCoroutine (m_otherDiamondLotteryList.AddLabel (oldScrollMsg));
		m_UIDiamondLotteryInfo.SetInfo (daliyInfo.costDiamond, daliyInfo.diamondBegin, daliyInfo.diamondEnd);
		// endTime is in milliseconds and the server time is in seconds, hence the multiply. For
		// example, endTime 1000060000 with server time 1000000 leaves 60000 ms.
		m_leftTime.SetLeftTime (daliyInfo.endTime - SynchroTimer.getInstance ().getCurrectServerTime () * 1000);
	}

	void SendGetShakeDiamond()
	{
		GetShakeDiamondReq req = new GetShakeDiamondReq ();
		req.id = UserData.GetInstance ().GetPlayerInfoId ();
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		// The reply comes back to onNetworkResponse under head code 221136, which also hides the
		// waiting indicator shown next.
		NetWorkManager.getInstance ().sendRequest (20, req, this.onNetworkResponse);
		Waiting.ShowWaiting ();
	}

	// Use this for initialization
	void Start () {
		StartAnimation ();
		m_otherDiamondLotteryList.SetScrollNum (3);
		ShakeDiamond daliyInfo = ActivityData.getInstance ().GetShakeDiamond ();
		m_title.text = ActivityData.getInstance ().GetTitleById (ActivityData.DIAMOND_LOTTERY);
		//钻石
		ShowDiamond ();
		// Subscribes ShowDiamond to balance changes, and OnDestroy removes it, so the two calls
		// must stay paired.
		UserData.GetInstance ().AddNotify (ShowDiamond);
		if (daliyInfo != null) 
		{
			InitUI ();
		}
		else
		{
			SendGetShakeDiamond();
		}
	}

	IEnumerator PlayAnimation(EggAnimationConfig.EggAnimationType type)
	{
		if (type == EggAnimationConfig.EggAnimationType.IDLE) 
		{
			float time = m_eggAnimationManager.playAnimation (type);
			yield return new WaitForSeconds (time);
		} 
		else if (type == EggAnimationConfig.EggAnimationType.BOMB) 
		{
			// Back navigation is disabled and a transparent mask blocks input for the whole
			// wait-and-bomb sequence. Both are restored before the final idle animation plays.
			BackDealManager.getInstance().SetCanBack(false);
			GameObject m_UITransparentMaskLayerGo = CommonFunc.ShowTransparentLayer();
			float time = m_eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.WAIT);
			yield return new WaitForSeconds(time);
			//爆金币
			time = m_eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.BOMB);
			yield return new WaitForSeconds(time);
			
			ShowLotteryResult(m_resp);
			//玩家的钻石信息改变了
			UserData.GetInstance().ChangeUserBalance(m_resp.balanceInfo);
			m_UIDiamondLotteryInfo.SetInfo (m_resp.costDiamond, m_resp.diamondBegin, m_resp.diamondEnd);
			SaveNewShakeDiamondInfo(m_resp);
			BackDealManager.getInstance().SetCanBack(true);
			GameObject.Destroy(m_UITransparentMaskLayerGo);
			//播放最后的动作
			time = m_eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.IDLE);
			yield return new WaitForSeconds(time);
		}
	}

	private void ShowDiamond()
	{
		m_diamondNum.text = CommonFunc.getMoneyShowText(UserData.GetInstance().GetPlayerInfo().diamond);
	}

	void OnDestroy()
	{
		UserData.GetInstance().RemoveNotify(ShowDiamond);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnExitClicked(GameObject item)
	{
		CommonFunc.LoadNewLevel ("MainMenuScene");
	}
	void Recharge()
	{
		CommonFunc.Recharge (null); 
	}
	void OnDiamondLottery()
	{
		// Reads the cached data directly. If the balance is below costDiamond, a recharge dialog
		// opens and no request is sent.
		if (!CommonFunc.CheckDiamondBalance (ActivityData.getInstance ().GetShakeDiamond ().costDiamond)) 
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}
		ShakeDiamondReq req = new ShakeDiamondReq ();
		req.id = UserData.GetInstance ().GetPlayerInfoId ();
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		NetWorkManager.getInstance ().sendRequest (20, req, this.onNetworkResponse);
		Waiting.ShowWaiting ();
	}

	void ShowLotteryResult(ShakeDiamondResp resp)
	{
		//自定义按钮
		DialogBtnDefine btDefine = new DialogBtnDefine();
		btDefine.BtnText = StringInfo.getString(StringInfo.STR_OK);

		//图片列表
		List<DialogIconDefine> iconList = new List<DialogIconDefine>();
		DialogIconDefine iconDefine = new DialogIconDefine();
		iconDefine.IconId = resp.goodsInfo.goodsIcon;
		iconDefine.Number = resp.goodsInfo.goodsNum;
		iconDefine.name = resp.goodsInfo.goodsName;
		iconList.Add(iconDefine);
		
		//显示通用弹框
		DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_DIAMOND_LOTTERY_TAKE_TITLE), btDefine, null, iconList);
	}
	void SaveNewShakeDiamondInfo(ShakeDiamondResp resp)
	{
		// Edits the cached object in place and stores it back, so only cost and diamond range
		// change while fields such as endTime stay as they were.
		ShakeDiamond daliyInfo = ActivityData.getInstance ().GetShakeDiamond ();		
		daliyInfo.costDiamond = resp.costDiamond;
		daliyInfo.diamondBegin = resp.diamondBegin;
		daliyInfo.diamondEnd = resp.diamondEnd;
		List<string> oldScrollMsg = new List<string> ();
		for(int i=0;i<resp.scrollMsgList.Count;i++)
		{
			string str = resp.scrollMsgList[i].m_str;
			oldScrollMsg.Add(str);
		}
		StartCoroutine (m_otherDiamondLotteryList.AddLabel (oldScrollMsg));
		ActivityData.getInstance().SetShakeDiamond(daliyInfo);
	}

	void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType,TaltaNex.Network.JR_Message msg)
	{
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.ResponseOK)
		{
			// The head code picks the reply type: 221139 is cast to the shake reply and 221136 to
			// the fetch reply. Other codes leave the waiting indicator shown.
			if(msg.head.code == 221139)
			{
				ShakeDiamondResp resp = (ShakeDiamondResp)msg.message;
				Waiting.HideWaiting ();
				if (resp.errorCode == 0) 
				{
					m_resp = resp;
					StartCoroutine(PlayAnimation(EggAnimationConfig.EggAnimationType.BOMB));
				} 
				else
				{
					// A rejected shake shows only a toast; no animation plays and m_resp keeps its
					// earlier value.
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
				}
			}
			else if(msg.head.code == 221136)
			{
				Waiting.HideWaiting ();
				GetShakeDiamondResp resp = (GetShakeDiamondResp)msg.message;
				if (resp.errorCode == 0) 
				{
					ActivityData.getInstance ().SetShakeDiamond(resp.shakeDiamond);
					InitUI();
				} 
				else
				{
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
			}
		}
		else
		{
			// A transport error only hides the indicator, with no message shown.
			Waiting.HideWaiting ();
		}
	}
}
