/*
 * Runs the world chat tab. The message list is rebuilt from ChatroomData's world channel when the
 * panel is enabled, and again when polling finds m_worldChatDataNewInChatRoom set. Send runs the
 * block and rate checks, sends the text and echoes it locally under the player's own name.
 * Clicking a message row opens UIPrivateTipPanel with the row's nickname and player id, and
 * ShowEmotion opens the emotion layer on the world channel.
 */
using UnityEngine;

using System.Collections.Generic;

public class UIWorldChatPanel : MonoBehaviour {
	public Transform m_worldChatListParent;
	private float m_deltaTime;
	public UIInput m_input;
	public UITable m_table;
	public UIPrivateTipPanel m_UIPrivateTipPanel;
	public GameObject m_emotionPanel;
	
	void OnEnable()
	{
		// The emotion layer is hidden each time the panel is enabled, before the forced rebuild.
		m_emotionPanel.SetActive(false);
		ShowWorldChatList(true);
	}
	
	
	private void InputEnd(string content)
	{
		// When the input is submitted, its text is cut to 55 by GetUtf8LengthContent.
		m_input.text = CommonFunc.GetUtf8LengthContent(m_input.text, 55, 0);
	}
	
	// Use this for initialization
	void Start () {
		m_input.onSubmit += InputEnd;
	}
	
	void OnDestroy()
	{
		m_input.onSubmit -= InputEnd;
	}
	
	private void ShowChatRoomTipPanel(GameObject item)
	{
		ChatMsgInfo itemInfo = item.GetComponent<ChatMsgInfo>();
		// A player id of -1 or 0 cannot be acted on. If the row has a nickname, -1 shows a
		// "getting info" toast and 0 shows a "not online" toast. Rows with no nickname are ignored
		// without a message.
		if (itemInfo.m_nickName == string.Empty || itemInfo.playerId == -1 || itemInfo.playerId == 0)
		{
			if (itemInfo.m_nickName != string.Empty)
			{
				if (itemInfo.playerId == -1)
				{
					Toast.showToast("信息正在获取中，请稍候重试", ToastConfig.ToastShowLength.shortLen);
				}
				else if (itemInfo.playerId == 0)
				{
					Toast.showToast("该好友不在线", ToastConfig.ToastShowLength.shortLen);
				}
			}
			return;
		}
		
		m_UIPrivateTipPanel.gameObject.SetActive(true);
		
		ChatMsgInfo privateMsgInfo = m_UIPrivateTipPanel.GetComponent<ChatMsgInfo>();
		privateMsgInfo.playerId = itemInfo.playerId;
		privateMsgInfo.m_nickName = itemInfo.m_nickName;
		
		// The tip panel is moved to the last touch point in world space, and its local z is then
		// set to -100 so that it draws in front of the rows.
		Vector3 pos = (Vector3)(UICamera.lastTouchPosition);
		Camera cam = NGUITools.FindInParents<Camera>(gameObject);
		m_UIPrivateTipPanel.gameObject.transform.position = cam.ScreenToWorldPoint(pos);
		m_UIPrivateTipPanel.gameObject.transform.localPosition = new Vector3(m_UIPrivateTipPanel.gameObject.transform.localPosition.x, m_UIPrivateTipPanel.gameObject.transform.localPosition.y, -100);
	}
	
	private void ChatRoomChatListItemClick(GameObject item)
	{
		ShowChatRoomTipPanel(item);
	}
	
	private void ChatRoomChatListEmotionItemClick(GameObject item)
	{
		ShowChatRoomTipPanel(item);
	}
	
	private void ShowWorldChatList(bool isMustRefresh)
	{
		// A false argument rebuilds only when m_worldChatDataNewInChatRoom is set. The flag is
		// cleared once the rows are rebuilt.
		if (isMustRefresh || ChatroomData.getInstance().m_worldChatDataNewInChatRoom)
		{
			CommonFunc.DestroyAllChild(m_worldChatListParent);
			List<ChatroomUserData> chatDataList = ChatroomData.getInstance().getChatListByType((byte)ChatroomData.CHANNEL_TYPE_WORLD);

			for (int i=0; i < chatDataList.Count; i++)
			{
				// Emotion messages use their own prefab, which takes errInfo separately instead of
				// appending it to the text.
				if (!ChatroomData.getInstance().IsEmotion(chatDataList[i].content))
				{
					GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomChatListItem", m_worldChatListParent, new Vector3(0, 0, -2.0f));
					obj.name = ChatroomData.getInstance().GetSortDataListName(i);
					UIChatRoomChatListItem item = obj.GetComponent<UIChatRoomChatListItem>();
					item.SetInfo((chatDataList[i].time + chatDataList[i].content + chatDataList[i].errInfo), gameObject);
					
					ChatMsgInfo itemInfo = obj.GetComponent<ChatMsgInfo>();
					itemInfo.m_nickName = chatDataList[i].nickName;
					itemInfo.playerId = chatDataList[i].playerId;
				}
				else
				{
					GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomChatListEmotionItem", m_worldChatListParent, new Vector3(0, 0, -2.0f));
					obj.name = ChatroomData.getInstance().GetSortDataListName(i);
					UIChatRoomChatListEmotionItem item = obj.GetComponent<UIChatRoomChatListEmotionItem>();
					item.SetInfo((chatDataList[i].time + chatDataList[i].content), chatDataList[i].errInfo, gameObject);
					
					ChatMsgInfo itemInfo = obj.GetComponent<ChatMsgInfo>();
					itemInfo.m_nickName = chatDataList[i].nickName;
					itemInfo.playerId = chatDataList[i].playerId;
				}
				
			}
			
			// Each row's ChatMsgInfo now holds the sender data read by ShowChatRoomTipPanel.
			m_table.Reposition();
			
			m_deltaTime = 0;
			// The timer is reset only in this branch, so Update keeps checking the flag on every
			// frame until a rebuild happens.
			ChatroomData.getInstance().m_worldChatDataNewInChatRoom = false;
		}
	}
	
	private void Send(GameObject item)
	{
		if (m_input.text == string.Empty)
		{
			Toast.showToast("请输入需要发送的内容。", ToastConfig.ToastShowLength.shortLen);
			return;
		}
		
		// World sends need no target, so the checks start with the blocked state, followed by the
		// two rate-limit checks.
		if (ChatroomData.getInstance().IsBlocked())
		{
			ChatroomData.getInstance().Talk("[ff0000]您已经被禁言,请联系GM[-]", -1, (byte)ChatroomData.CHANNEL_TYPE_WORLD, string.Empty, string.Empty);
			return;
		}
		
		if (ChatRoomInputLimit.getInstance().IsBeingLimitInput())
		{
			ChatroomData.getInstance().Talk("[ff0000]您的发言过于频繁，请休息一会儿，稍后尝试[-]", -1, (byte)ChatroomData.CHANNEL_TYPE_WORLD, string.Empty, string.Empty);
			return;
		}
		
		// A true result from Input refuses the message as too frequent.
		if (ChatRoomInputLimit.getInstance().Input(m_input.text))
		{
			ChatroomData.getInstance().Talk("[ff0000]您的操作太频繁，请3秒后重试[-]", -1, (byte)ChatroomData.CHANNEL_TYPE_WORLD, string.Empty, string.Empty);
			return;
		}
				
		
		//发送请求
		long id = ChatroomData.getInstance().SendChatData(m_input.text, string.Empty, ChatroomData.CHANNEL_TYPE_WORLD);
		
		//处理数据
		PlayerInfo info = UserData.GetInstance().GetPlayerInfo();
		// The echo uses the player's own vip level, gender and nickname. Talk gets an empty target
		// nickname because world messages have no recipient.
		ChatroomUserData msgData = ChatroomData.getInstance().GetShowContent(m_input.text, (byte)ChatroomData.CHANNEL_TYPE_WORLD, info.vipLevel, info.gender, info.nickname, UserData.GetInstance().GetPlayerInfoId());
		ChatroomData.getInstance().Talk(msgData.content, id, (byte)ChatroomData.CHANNEL_TYPE_WORLD, string.Empty, msgData.time);
		m_input.text = string.Empty;
	}
	
	private void ShowEmotion(GameObject item)
	{
		m_emotionPanel.SetActive(true);
		
		UIEmotionLayer layer = m_emotionPanel.GetComponent<UIEmotionLayer>();
		layer.m_channelType = ChatroomData.CHANNEL_TYPE_WORLD;
		// An empty nickname makes UIEmotionLayer send to the world channel and show the player's
		// own name.
		layer.m_nickName = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
		m_deltaTime += Time.deltaTime;
		
		// Checks the refresh flag once at least a second has built up since the last rebuild.
		if (m_deltaTime >= 1.0)
		{
			ShowWorldChatList(false);
		}
		
	
	}
}
