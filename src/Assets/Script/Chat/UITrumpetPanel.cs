/*
 * Sends a paid trumpet broadcast. OnEnable fills in the price text from buy event 6, with 10
 * diamonds as the default. SendTrumpet checks for text and enough diamonds, then SendChatData
 * sends the request and shows a waiting indicator. onNetworkResponse hides the indicator, updates
 * the balance and echoes the message into the trumpet channel and list.
 */
using UnityEngine;

using TaltaNex.Network;

public class UITrumpetPanel : MonoBehaviour {
	public UIInput m_input;
	
	void OnEnable()
	{
		m_input.text = string.Empty;
	
		// When no buy event is found, the description shows the same 10-diamond default that
		// SendTrumpet uses.
		const_buy_event buyEvent = PersistenceGameData.GetInstance().getBuyEventById(6);
		
		if (buyEvent != null)
		{
			m_des.text = "【喊话】可在明显的位置向游戏内所有在主城和战斗界面的玩家发送消息。\n【喊话】每次需要[00ffae]【钻石x" + buyEvent.diamond_cost + "】[-]";
		}
		else
		{
			m_des.text = "【喊话】可在明显的位置向游戏内所有在主城和战斗界面的玩家发送消息。\n【喊话】每次需要[00ffae]【钻石x10】[-]";
		}
	}

	
	private void InputEnd(string content)
	{
		// When the input is submitted, its text is cut to 25 by GetUtf8LengthContent.
		m_input.text = CommonFunc.GetUtf8LengthContent(m_input.text, 25, 0);
	}
	
	// Use this for initialization
	void Start () {
		m_input.onSubmit += InputEnd;
	}
	
	void OnDestroy()
	{
		m_input.onSubmit -= InputEnd;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnExit(GameObject item)
	{
		gameObject.SetActive(false);
	}
	
	public long SendChatData(string content, string nickname, int channelType)
	{
		ChatReq req = new ChatReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.chatType = 1;
		req.chatMsg = content;
		req.dstNckname = nickname;
		
		req.channelId = ChatroomData.getInstance().getChannelIdByChannelType((byte)channelType);
		req.dstNckname = nickname;
		
		// Returns the request id from sendRequest. The reply arrives later in onNetworkResponse,
		// which hides the waiting indicator.
		long tempid = NetWorkManager.getInstance().sendRequest(11, req, onNetworkResponse);
		Waiting.ShowWaiting();
		
		return tempid;
	}
	
	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		Waiting.HideWaiting();
		if(errorType == JR_NetContants.MessageError.Success)
		{
			switch (msg.head.code)
			{
			case 225102:
				ChatResp resp = (ChatResp)msg.message;
				if (resp.errorCode == 0)
				{
					UserData.GetInstance().ChangeUserBalance(resp.balanceInfoList);
					Toast.showToast("喊话成功。", ToastConfig.ToastShowLength.minddleLen);
					PlayerInfo info = UserData.GetInstance().GetPlayerInfo();
					// The echo reads m_input.text at response time. That text is cleared only on
					// success, so it still holds the text that was sent.
					ChatroomUserData msgData = ChatroomData.getInstance().GetShowContent(m_input.text, (byte)ChatroomData.CHANNEL_TYPE_TRUMPET, info.vipLevel, info.gender, info.nickname, UserData.GetInstance().GetPlayerInfoId());
					ChatroomData.getInstance().Talk(msgData.content, -1, (byte)ChatroomData.CHANNEL_TYPE_TRUMPET, string.Empty, msgData.time);
					
					ChatroomUserData chatData = new ChatroomUserData();
					chatData.content = msgData.content;
					chatData.nickName = string.Empty;
					// The message is added to ChatroomData's trumpet list with an empty nickname.
					ChatroomData.getInstance().AddToTrumpetList(chatData);
					
					m_input.text = string.Empty;
					gameObject.SetActive(false);
				}
				else
				{
					// A non-zero errorCode shows the server's message and keeps the text in place
					// so it can be sent again.
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}

				break;
			}
		
		}
		else
		{
			Debug.Log(errorType);
			Toast.showToast("喊话失败。", ToastConfig.ToastShowLength.minddleLen);
		}
	}
	
	private void SendTrumpet(GameObject item)
	{
		if (m_input.text == string.Empty)
		{
			Toast.showToast("请输入喊话内容", ToastConfig.ToastShowLength.minddleLen);
			return;
		}
		
		const_buy_event buyEvent = PersistenceGameData.GetInstance().getBuyEventById(6);	
		int diamond = 10;
		
		if (buyEvent != null)
		{
			diamond = buyEvent.diamond_cost;
		}
		
		// If the balance check fails, a recharge dialog opens and nothing is sent.
		if (!CommonFunc.CheckDiamondBalance(diamond))
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}
		
		SendChatData(m_input.text, string.Empty, ChatroomData.CHANNEL_TYPE_TRUMPET);
	}
	
	private void Recharge()
	{
		CommonFunc.Recharge(null);
	}
	
	/// <summary>
	/// A label set in the editor, which holds the price description written by OnEnable.
	/// </summary>
	public UILabel m_des;
}
