/*
 * Sends a chosen emotion as a chat message. OnEmotionClick turns the clicked item's name into an
 * emotion code and runs the block and rate-limit checks. It then sends the code through
 * ChatroomData, echoes it locally with Talk and hides the layer. The panel that opens this layer
 * sets m_channelType and m_nickName first, and an empty m_nickName means the world channel.
 */
using UnityEngine;


public class UIEmotionLayer : MonoBehaviour {
	private string m_sendContent;
	public int m_channelType;
	public string m_nickName;
	public UILabel m_nickNameLabel;
	private InputDialogText m_inputDialogText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnEmotionClick(GameObject item)
	{
		if (ChatroomData.getInstance().IsBlocked())
		{
			ChatroomData.getInstance().Talk("[ff0000]您已经被禁言,请联系GM[-]", -1, (byte)m_channelType, m_nickName, string.Empty);
			return;
		}
		
		if (ChatRoomInputLimit.getInstance().IsBeingLimitInput())
		{
			ChatroomData.getInstance().Talk("[ff0000]您的发言过于频繁，请休息一会儿，稍后尝试[-]", -1, (byte)m_channelType, string.Empty, string.Empty);
			return;
		}

		int targetChannelType = ChatroomData.CHANNEL_TYPE_PRIVATE;
		string nickName = m_nickName;
		
		// An empty target nickname switches to the world channel and shows the player's own
		// nickname as the sender.
		if (m_nickName == string.Empty)
		{
			targetChannelType = ChatroomData.CHANNEL_TYPE_WORLD;
			nickName = UserData.GetInstance().GetPlayerInfo().nickname;
		}
		
		
		// Item names need a digit at index 0 and at index 2. For a name such as "2_3", the code is
		// (2-1)*5+3 = 8 and is sent as "/8".
		int leftIndex = item.name[0] - '0';
		int rightIndex = item.name[2] - '0';
		
		m_sendContent = "/" + ((leftIndex - 1) * 5 + rightIndex);
		
		// 禁言和输入频繁验证
		if (ChatRoomInputLimit.getInstance().Input(m_sendContent))
		{
			ChatroomData.getInstance().Talk("[ff0000]您的操作太频繁，请3秒后重试[-]", -1, (byte)m_channelType, string.Empty, string.Empty);
			return;
		}
		
		long id = ChatroomData.getInstance().SendChatData(m_sendContent, m_nickName, m_channelType);
		PlayerInfo info = UserData.GetInstance().GetPlayerInfo();
		
		
		ChatroomUserData msgData = ChatroomData.getInstance().GetShowContent(m_sendContent, (byte)targetChannelType, info.vipLevel, info.gender, nickName, UserData.GetInstance().GetPlayerInfoId());
		ChatroomData.getInstance().Talk(msgData.content, id, (byte)m_channelType, m_nickName, msgData.time);
		Close(null);
	}
	
	private void Close(GameObject item)
	{
		gameObject.SetActive(false);
	}
}
