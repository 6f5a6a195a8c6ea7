/*
 * Runs the private chat tab. The message list is rebuilt from ChatroomData's private channel when
 * the panel is enabled, and after that about once a second if new data is flagged. Sending needs a
 * target nickname, which is chosen through an input dialog or passed in by the tip panel through
 * DesiceNickName2. Clicking a message row opens UIPrivateTipPanel at the touch point, carrying
 * that row's nickname and player id.
 */
using UnityEngine;

using System.Collections.Generic;

public class UIPrivateChatPanel : MonoBehaviour {
	public Transform m_privateChatListParent;
	private float m_deltaTime;
	public UIInput m_input;
	private string m_currentNickname;
	public UILabel m_nickName;
	public UITable m_table;
	public UIPrivateTipPanel m_UIPrivateTipPanel;
	private InputDialogText m_inputDialogText;
	
	public GameObject m_emotionPanel;

	/// <summary>
	/// Each time the panel is enabled, the target is cleared and the label goes back to the
	/// placeholder prompt, so the first Send or emotion click asks for a nickname again.
	/// </summary>
	void OnEnable()
	{
		m_currentNickname = string.Empty;
		m_nickName.text = "[fe8524]" + StringInfo.getString(StringInfo.STR_TALK_NICKNAME) + "[-]";
		m_emotionPanel.SetActive(false);
		ShowPrivateChatList(true);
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
	
	private void ShowPrivateChatList(bool isMustShow)
	{
		// A false argument rebuilds only when ChatroomData has set m_privateChatDataNew. The flag
		// is cleared after the rebuild, so each batch of new data redraws the list once.
		if (isMustShow || ChatroomData.getInstance().m_privateChatDataNew)
		{
			CommonFunc.DestroyAllChild(m_privateChatListParent);
			List<ChatroomUserData> chatDataList = ChatroomData.getInstance().getChatListByType((byte)ChatroomData.CHANNEL_TYPE_PRIVATE);
			for (int i=0; i < chatDataList.Count; i++)
			{
				// Emotion messages use their own prefab, which takes errInfo as a separate
				// argument instead of appending it to the text.
				if (!ChatroomData.getInstance().IsEmotion(chatDataList[i].content))
				{
					GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomChatListItem", m_privateChatListParent, new Vector3(0, 0, -2.0f));
					obj.name = ChatroomData.getInstance().GetSortDataListName(i);
					UIChatRoomChatListItem item = obj.GetComponent<UIChatRoomChatListItem>();
					item.SetInfo((chatDataList[i].time + chatDataList[i].content + chatDataList[i].errInfo), gameObject);
					
					// The ChatMsgInfo on each row keeps the sender's nickname and id for
					// ShowChatRoomTipPanel.
					ChatMsgInfo itemInfo = obj.GetComponent<ChatMsgInfo>();
					itemInfo.m_nickName = chatDataList[i].nickName;
					itemInfo.playerId = chatDataList[i].playerId;
				}
				else
				{
					GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomChatListEmotionItem", m_privateChatListParent, new Vector3(0, 0, -2.0f));
					obj.name = ChatroomData.getInstance().GetSortDataListName(i);
					UIChatRoomChatListEmotionItem item = obj.GetComponent<UIChatRoomChatListEmotionItem>();
					item.SetInfo((chatDataList[i].time + chatDataList[i].content), chatDataList[i].errInfo, gameObject);
					
					ChatMsgInfo itemInfo = obj.GetComponent<ChatMsgInfo>();
					itemInfo.m_nickName = chatDataList[i].nickName;
					itemInfo.playerId = chatDataList[i].playerId;
				
				}

			}
			
			// The poll timer is reset here as well, so a forced rebuild also postpones the next
			// poll by a full second.
			m_deltaTime = 0;
			
			m_table.Reposition();
			ChatroomData.getInstance().m_privateChatDataNew = false;
		}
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
					Toast.showToast(StringInfo.getString(StringInfo.STR_GETTING_INFO), ToastConfig.ToastShowLength.shortLen);
				}
				else if (itemInfo.playerId == 0)
				{
					Toast.showToast(StringInfo.getString(StringInfo.STR_FRIEND_IS_NOT_ONLINE), ToastConfig.ToastShowLength.shortLen);
				}
			}
			return;
		}
		
		m_UIPrivateTipPanel.gameObject.SetActive(true);
		
		ChatMsgInfo privateMsgInfo = m_UIPrivateTipPanel.GetComponent<ChatMsgInfo>();
		privateMsgInfo.playerId = itemInfo.playerId;
		privateMsgInfo.m_nickName = itemInfo.m_nickName;
		
		// The tip panel is moved to the last touch point in world space, and its local z is then
		// set to -100 so that it draws in front of the list rows.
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
	
	private void ShowInputNickName()
	{
		DialogBtnDefine rightBtn = new DialogBtnDefine();
		rightBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);
		rightBtn.ClickBtnListener = gameObject;
		// The dialog calls DesiceNickName by this string name, so renaming that method breaks the
		// OK button.
		rightBtn.ClickFuncName = "DesiceNickName";
		rightBtn.closeDialog = true;
		
		DialogBtnDefine leftBtn = new DialogBtnDefine();
		leftBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
		leftBtn.ClickBtnListener = gameObject;
		leftBtn.closeDialog = true;
		
		// The last argument, 12, matches the 12 used by DesiceNickName when it trims the entered
		// name.
		m_inputDialogText = DialogManager.showInputTwoBtnTextDialog(StringInfo.getString(StringInfo.STR_PRIVATE_TALK_INPUT_NICKNAME), rightBtn, leftBtn, 12);
	}

	/// <summary>
	/// Public entry used by UIPrivateTipPanel.PrivateTalk to set the target directly, with no
	/// dialog and no trimming.
	/// </summary>
	public void DesiceNickName2(string nickName)
	{
		m_currentNickname = nickName;
		m_nickName.text = "[fe8524]" + m_currentNickname + "[-]";
	}
	
	private void DesiceNickName()
	{
		// Reads the text that ShowInputNickName's dialog left in m_inputDialogText, so this only
		// works after that dialog has been shown.
		m_currentNickname = CommonFunc.GetUtf8LengthContent(m_inputDialogText.GetInputContent(), 12, 0);
		m_nickName.text = "[fe8524]" + m_currentNickname + "[-]";
	}
	
	private void Send(GameObject item)
	{
		// The checks run in order: target, non-empty text, blocked, rate limited, then Input. Any
		// failure stops the send and reports the problem in the private channel or as a toast.
		if (m_currentNickname == string.Empty)
		{
			ShowInputNickName();
			return;
		}
		
		if (m_input.text == string.Empty)
		{
			Toast.showToast(StringInfo.getString(StringInfo.STR_PRIVATE_TALK_INPUT_CONTENT), ToastConfig.ToastShowLength.shortLen);
			return;
		}
		
		if (ChatroomData.getInstance().IsBlocked())
		{
			ChatroomData.getInstance().Talk("[ff0000]" + StringInfo.getString(StringInfo.STR_TALK_BLOCKED) + "[-]", -1, (byte)ChatroomData.CHANNEL_TYPE_PRIVATE, m_currentNickname, string.Empty);
			return;
		}
		
		if (ChatRoomInputLimit.getInstance().IsBeingLimitInput())
		{
			ChatroomData.getInstance().Talk("[ff0000]" + StringInfo.getString(StringInfo.STR_TALK_TOO_QUICK) + "[-]", -1, (byte)ChatroomData.CHANNEL_TYPE_PRIVATE, string.Empty, string.Empty);
			return;
		}
		
		// A true result from Input refuses the message as too frequent.
		if (ChatRoomInputLimit.getInstance().Input(m_input.text))
		{
			ChatroomData.getInstance().Talk("[ff0000]" + StringInfo.getString(StringInfo.STR_TALK_TOO_QUICK2) + "[-]", -1, (byte)ChatroomData.CHANNEL_TYPE_PRIVATE, string.Empty, string.Empty);
			return;
		}
				
		
		//发送请求
		long id = ChatroomData.getInstance().SendChatData(m_input.text, m_currentNickname, ChatroomData.CHANNEL_TYPE_PRIVATE);
		
		//处理数据
		ChatroomUserData msgData = ChatroomData.getInstance().GetShowContent(m_input.text, (byte)ChatroomData.CHANNEL_TYPE_PRIVATE, -1, -1, m_currentNickname, UserData.GetInstance().GetPlayerInfoId());
		// The local echo carries the request id returned by SendChatData, along with vip level and
		// gender of -1.
		ChatroomData.getInstance().Talk(msgData.content, id, (byte)ChatroomData.CHANNEL_TYPE_PRIVATE, m_currentNickname, msgData.time);
		m_input.text = string.Empty;
	}
	
	private void ChangeNickName(GameObject item)
	{
		ShowInputNickName();
	}
	
	private void ShowEmotion(GameObject item)
	{
		// Emotions need a target as well. The layer is then given the private channel and this
		// nickname, which keeps it from falling back to the world channel.
		if (m_currentNickname == string.Empty)
		{
			ShowInputNickName();
			return;
		}

		m_emotionPanel.SetActive(true);
		
		UIEmotionLayer layer = m_emotionPanel.GetComponent<UIEmotionLayer>();
		layer.m_channelType = ChatroomData.CHANNEL_TYPE_PRIVATE;
		layer.m_nickName = m_currentNickname;
	}
	
	void OnDestroy()
	{
		// Removes the handler that Start added.
		m_input.onSubmit -= InputEnd;
	}
	
	// Update is called once per frame
	void Update () {
		m_deltaTime += Time.deltaTime;
		
		// Polls about once a second and resets the timer after each check.
		if (m_deltaTime >= 1.0)
		{
			ShowPrivateChatList(false);
			m_deltaTime = 0;
		}
	}
}
