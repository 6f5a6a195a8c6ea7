/*
 * Keeps the client's chat state in one lazily created singleton. That state covers capped world
 * and private message lists, an uncapped trumpet list, the channel id/type pairs, announcements
 * and a block flag. InitChatroom registers three server notify handlers and sends an enter
 * request, and a successful enter response stores the channel list and starts a heartbeat task if
 * none is running. Outgoing lines are added locally with playerId -1 and later updated in place by
 * sequence id when the chat response or a failure arrives. Incoming notifies are formatted into
 * colored markup and routed by channel type, and public dirty flags are raised for readers to
 * redraw.
 */
using System;
using System.Collections.Generic;
using TaltaNex.Network;
using UnityEngine;

public class ChatroomData
{
	/// <summary>
	/// Signature of the callback fired after a trumpet entry is added through RecvTalkData or
	/// AddToTrumpetList; PopTrumpetDataList does not fire it.
	/// </summary>
	public delegate void OnTrumpetChatListChange();

	public const int CHANNEL_RECV_DATA_SEQUENCE = -1;

	/// <summary>
	/// -1 marks an entry still waiting for its chat response. The same value is also the 'no
	/// heartbeat task' sentinel for m_sendHeartTaskId and the sequence id given to received and
	/// system lines.
	/// </summary>
	public const int SENDING_STATUS_PLAYER_ID = -1;

	/// <summary>
	/// Written into playerId when a chat send fails, replacing the -1 pending marker.
	/// </summary>
	public const int ERROR_PLAYER_ID = 0;

	/// <summary>
	/// Static host object for the heartbeat task, created on the first successful enter and passed
	/// back when the task is deleted.
	/// </summary>
	private static GameObject m_heartTimeGo;

	/// <summary>
	/// Id of the running heartbeat task, or -1 when none. It is static, so SetInitFlag does not
	/// reset it, and it is checked before a new task is added.
	/// </summary>
	private static int m_sendHeartTaskId = -1;

	/// <summary>
	/// True while an enter request is outstanding, and EnterChatRoom sends nothing while it is set.
	/// onNetworkResponse clears it on the enter response or on failure code 125101.
	/// </summary>
	public bool m_isSendEnterChatRoom;

	/// <summary>
	/// Action codes of a GM notify, compared in GmNotifyCallBack; GM_SUCCESS defaults to 0.
	/// </summary>
	private int GM_SUCCESS;

	private int GM_NETWORK_TIMEOUT = 1;

	private int GM_BLOCKED = 2;

	private int GM_SYSTEM_OUT = 3;

	private int GM_NOT_BLOCKED = 4;

	/// <summary>
	/// Values of m_block: NOT_BLOCKED defaults to 0 and BLOCKED is 1. IsBlocked tests only for 1,
	/// so any other stored value counts as not blocked.
	/// </summary>
	private static int NOT_BLOCKED;

	private static int BLOCKED = 1;

	/// <summary>
	/// Channel type codes. COMMON defaults to 0, which is also what the id-to-type lookup returns
	/// for an unknown channel id.
	/// </summary>
	public static int CHANNEL_TYPE_COMMON;

	public static int CHANNEL_TYPE_WORLD = 1;

	public static int CHANNEL_TYPE_PRIVATE = 2;

	public static int CHANNEL_TYPE_TRUMPET = 3;

	/// <summary>
	/// Dirty flags raised whenever world- or private-visible data changes; this class only ever
	/// sets them to true.
	/// </summary>
	public bool m_worldChatDataNewInChatRoom;

	public bool m_worldChatDataNewInShow;

	public bool m_privateChatDataNew;

	/// <summary>
	/// Cap shared by the world and private lists; adding past it drops the oldest entry.
	/// </summary>
	private int MAX_CHATROOM_ITEM_COUNT = 20;

	private int m_block;

	private static ChatroomData m_instance;

	public ChatroomData.OnTrumpetChatListChange m_OnTrumpetChatListChange;

	/// <summary>
	/// Channel labels and bracketed color codes used when composing message markup; each colored
	/// span is closed with [-] by the builders below.
	/// </summary>
	public string CHANNEL_WORLD_NAME = "【世界】";

	public string CHANNEL_PRIVATE_NAME = "【私聊】";

	public string CHANNEL_TRUMPET_NAME = "【喊话】";

	public string CHANNEL_WORLD_COLOR = "[2BD0E1]";

	public string CHANNEL_PRIVATE_COLOR = "[FB5FDC]";

	public string CHANNEL_TRUMPET_COLOR = "[ffff00]";

	public string NICKNAME_COLOR = "[F58506]";

	public string VIP_COLOR = "[ffff00]";

	/// <summary>
	/// Channel id/type pairs from the last successful enter response; the list is replaced as a
	/// whole, not merged.
	/// </summary>
	private List<ChannelInfo> m_channelInfoList = new List<ChannelInfo>();

	/// <summary>
	/// Channel that GmNotifyCallBack passes to Talk for system text; it is never assigned in this
	/// class.
	/// </summary>
	public byte m_currentChannelType;

	/// <summary>
	/// Guards InitChatroom(false), so handlers are registered and the room is entered once until
	/// SetInitFlag(false) clears it.
	/// </summary>
	private bool m_isInit;

	private List<ChatroomUserData> m_worldChatList = new List<ChatroomUserData>();

	private List<ChatroomUserData> m_privateChatList = new List<ChatroomUserData>();

	/// <summary>
	/// Unlike the world and private lists, the trumpet list has no size cap; entries leave it only
	/// through PopTrumpetDataList or ClearAllData.
	/// </summary>
	private List<ChatroomUserData> m_trumpetChatList = new List<ChatroomUserData>();

	private List<SimpleString> m_announcementList = new List<SimpleString>();

	/// <summary>
	/// Creates the singleton on first use, seeds the welcome line and starts unblocked. m_instance
	/// must be assigned before AddDefaultData, which writes through it.
	/// </summary>
	public static ChatroomData getInstance()
	{
		if (m_instance == null)
		{
			m_instance = new ChatroomData();
			AddDefaultData();
			m_instance.m_block = NOT_BLOCKED;
		}
		return m_instance;
	}

	/// <summary>
	/// Seeds the world list with a nickname-less welcome line and raises both world flags.
	/// SetInitFlag(false) reuses it after clearing.
	/// </summary>
	private static void AddDefaultData()
	{
		ChatroomUserData chatroomUserData = new ChatroomUserData();
		chatroomUserData.nickName = string.Empty;
		chatroomUserData.content = "[ffff00]欢迎来到新世界，挑萌宠、傍土豪，响应正义的召唤，携带上你的萌物，向那未知的世界进发吧！[-]\n";
		m_instance.AddToWorldChatList(chatroomUserData);
		m_instance.m_worldChatDataNewInShow = true;
		m_instance.m_worldChatDataNewInChatRoom = true;
	}

	/// <summary>
	/// Replaces the channel mapping and block state together from one enter response; the list is
	/// stored by reference.
	/// </summary>
	public void SetChannelInfoList(List<ChannelInfo> channelInfoList, int blocked)
	{
		m_channelInfoList = channelInfoList;
		m_block = blocked;
	}

	public void SetBlockFlag(int blocked)
	{
		m_block = blocked;
	}

	public bool IsBlocked()
	{
		return m_block == BLOCKED;
	}

	public void SetAnnounceList(List<SimpleString> announcementList)
	{
		m_announcementList = announcementList;
	}

	public List<SimpleString> GetAnnounceList()
	{
		return m_announcementList;
	}

	/// <summary>
	/// Linear search returning the first matching channel id. It returns 0 when the list is empty
	/// or has no such type, so SendChatData then sends channel id 0.
	/// </summary>
	public byte getChannelIdByChannelType(byte channelType)
	{
		foreach (ChannelInfo channelInfo in m_channelInfoList)
		{
			if (channelInfo.channelType == channelType)
			{
				return channelInfo.channelId;
			}
		}
		return 0;
	}

	/// <summary>
	/// Reverse lookup. An unknown id yields 0, the COMMON type, which RecvTalkData ignores.
	/// </summary>
	public byte getChannelTypeByChannelId(byte channelId)
	{
		foreach (ChannelInfo channelInfo in m_channelInfoList)
		{
			if (channelInfo.channelId == channelId)
			{
				return channelInfo.channelType;
			}
		}
		return 0;
	}

	/// <summary>
	/// Posts a local line before the server confirms it, with playerId -1 marking it pending. The
	/// same object always goes into the world list and also into the private list for private
	/// channels, so later updates by sequence id change both views at once.
	/// </summary>
	public void Talk(string content, long sequanceId, byte channelType, string nickname, string time)
	{
		ChatroomUserData chatroomUserData = new ChatroomUserData();
		chatroomUserData.sequenceId = sequanceId;
		chatroomUserData.content = content;
		chatroomUserData.playerId = SENDING_STATUS_PLAYER_ID;
		chatroomUserData.nickName = nickname;
		chatroomUserData.time = time;
		AddToWorldChatList(chatroomUserData);
		m_worldChatDataNewInShow = true;
		m_worldChatDataNewInChatRoom = true;
		if (channelType == CHANNEL_TYPE_PRIVATE)
		{
			AddToPrivateChatList(chatroomUserData);
			m_privateChatDataNew = true;
		}
	}

	/// <summary>
	/// Removes the trumpet entry at index if it exists; a larger index is ignored, but index must
	/// not be negative.
	/// </summary>
	public void PopTrumpetDataList(int index)
	{
		if (m_trumpetChatList.Count > index)
		{
			m_trumpetChatList.RemoveAt(index);
		}
	}

	/// <summary>
	/// Returns the live list, not a copy; COMMON or any unknown type yields null.
	/// </summary>
	public List<ChatroomUserData> getChatListByType(byte channelType)
	{
		if (channelType == CHANNEL_TYPE_PRIVATE)
		{
			return m_privateChatList;
		}
		if (channelType == CHANNEL_TYPE_WORLD)
		{
			return m_worldChatList;
		}
		if (channelType == CHANNEL_TYPE_TRUMPET)
		{
			return m_trumpetChatList;
		}
		return null;
	}

	/// <summary>
	/// Routes one incoming message by its channel type. For private messages, the local player's
	/// own are skipped because Talk already added them, and others go into both the private and
	/// world lists as one shared object. For trumpet messages, trumpetContent is appended to the
	/// trumpet list and the callback fires. Any other type is dropped.
	/// </summary>
	public void RecvTalkData(string content, byte channelId, int playerId, string trumpetContent, string nickName, string time)
	{
		int channelTypeByChannelId = getChannelTypeByChannelId(channelId);
		if (channelTypeByChannelId == CHANNEL_TYPE_PRIVATE)
		{
			if (playerId != UserData.GetInstance().GetPlayerInfoId())
			{
				ChatroomUserData userData = new ChatroomUserData
				{
					content = content,
					playerId = playerId,
					nickName = nickName,
					sequenceId = SENDING_STATUS_PLAYER_ID,
					time = time
				};
				AddToPrivateChatList(userData);
				m_privateChatDataNew = true;
				AddToWorldChatList(userData);
				m_worldChatDataNewInChatRoom = true;
				m_worldChatDataNewInShow = true;
			}
			return;
		}
		if (channelTypeByChannelId == CHANNEL_TYPE_WORLD || channelTypeByChannelId == CHANNEL_TYPE_TRUMPET)
		{
			if (channelTypeByChannelId == CHANNEL_TYPE_TRUMPET)
			{
				ChatroomUserData userData2 = new ChatroomUserData
				{
					content = trumpetContent,
					sequenceId = SENDING_STATUS_PLAYER_ID,
					playerId = playerId,
					time = time,
					nickName = nickName
				};
				m_trumpetChatList.Add(userData2);
				if (m_OnTrumpetChatListChange != null)
				{
					m_OnTrumpetChatListChange();
				}
			}
			// This also runs for trumpet messages, so a shout from another player appears in the
			// trumpet list and, with its own content, in the world list.
			if (playerId != UserData.GetInstance().GetPlayerInfoId())
			{
				m_worldChatDataNewInChatRoom = true;
				m_worldChatDataNewInShow = true;
				ChatroomUserData userData3 = new ChatroomUserData
				{
					content = content,
					playerId = playerId,
					nickName = nickName,
					time = time,
					sequenceId = SENDING_STATUS_PLAYER_ID
				};
				AddToWorldChatList(userData3);
			}
		}
	}

	/// <summary>
	/// With two or more entries the new one goes at index 1, leaving index 0 in place; for example,
	/// [a, b] becomes [a, x, b]. With zero or one entry it is appended.
	/// </summary>
	public void AddToTrumpetList(ChatroomUserData userData)
	{
		if (m_trumpetChatList.Count > 1)
		{
			m_trumpetChatList.Insert(1, userData);
		}
		else
		{
			m_trumpetChatList.Add(userData);
		}
		if (m_OnTrumpetChatListChange != null)
		{
			m_OnTrumpetChatListChange();
		}
	}

	/// <summary>
	/// Keeps at most MAX_CHATROOM_ITEM_COUNT entries. With 20 present, index 0 is removed first, so
	/// the count is still 20 after the add.
	/// </summary>
	private void AddToPrivateChatList(ChatroomUserData userData)
	{
		if (m_privateChatList.Count >= MAX_CHATROOM_ITEM_COUNT)
		{
			m_privateChatList.RemoveAt(0);
		}
		m_privateChatList.Add(userData);
	}

	/// <summary>
	/// Same rule as the private list: at 20 entries the oldest is dropped before adding.
	/// </summary>
	private void AddToWorldChatList(ChatroomUserData userData)
	{
		if (m_worldChatList.Count >= MAX_CHATROOM_ITEM_COUNT)
		{
			m_worldChatList.RemoveAt(0);
		}
		m_worldChatList.Add(userData);
	}

	/// <summary>
	/// isMust forces a restart. Any running heartbeat task is deleted and its id reset to -1 so the
	/// next successful enter response starts a new one, then the handlers are registered and an
	/// enter is sent. Without isMust this happens only while m_isInit is false, and the heartbeat
	/// is left alone.
	/// </summary>
	public void InitChatroom(bool isMust)
	{
		if (isMust)
		{
			if (m_sendHeartTaskId != SENDING_STATUS_PLAYER_ID)
			{
				TimeTaskManager.getInstance().delTask<HeartbeatTimeTask>(m_heartTimeGo, m_sendHeartTaskId);
				m_sendHeartTaskId = SENDING_STATUS_PLAYER_ID;
			}
			m_isInit = true;
			JR_NetworkManager.getInstance().registerNotifyDelegate(325102, ChatNotifyCallBack);
			JR_NetworkManager.getInstance().registerNotifyDelegate(325103, GmNotifyCallBack);
			JR_NetworkManager.getInstance().registerNotifyDelegate(325101, EnterChatRoomNotifyCallBack);
			Debug.LogError("InitChatroom EnterChatRoom Must Send");
			EnterChatRoom();
		}
		else if (!m_isInit)
		{
			m_isInit = true;
			JR_NetworkManager.getInstance().registerNotifyDelegate(325102, ChatNotifyCallBack);
			JR_NetworkManager.getInstance().registerNotifyDelegate(325103, GmNotifyCallBack);
			JR_NetworkManager.getInstance().registerNotifyDelegate(325101, EnterChatRoomNotifyCallBack);
			Debug.LogError("InitChatroom EnterChatRoom Init");
			EnterChatRoom();
		}
	}

	/// <summary>
	/// Empties all three lists and raises every dirty flag so views redraw. The channel mapping,
	/// announcements and block flag are kept.
	/// </summary>
	public void ClearAllData()
	{
		m_worldChatList.Clear();
		m_privateChatList.Clear();
		m_trumpetChatList.Clear();
		m_privateChatDataNew = true;
		m_worldChatDataNewInShow = true;
		m_worldChatDataNewInChatRoom = true;
	}

	/// <summary>
	/// Clearing the flag also wipes the chat history and reseeds the welcome line, and it lets the
	/// next InitChatroom(false) register and enter again.
	/// </summary>
	public void SetInitFlag(bool flag)
	{
		m_isInit = flag;
		if (!m_isInit)
		{
			ClearAllData();
			AddDefaultData();
		}
	}

	/// <summary>
	/// World and private have their own colors; every other type, including COMMON, falls through
	/// to the trumpet color.
	/// </summary>
	public string GetChannelColorByChannelType(byte channelType)
	{
		if (channelType == CHANNEL_TYPE_WORLD)
		{
			return CHANNEL_WORLD_COLOR;
		}
		if (channelType == CHANNEL_TYPE_PRIVATE)
		{
			return CHANNEL_PRIVATE_COLOR;
		}
		return CHANNEL_TRUMPET_COLOR;
	}

	/// <summary>
	/// Same fall-through as the color lookup: any type other than world or private gets the trumpet
	/// label.
	/// </summary>
	public string GetChannelNameByChannelType(byte channelType)
	{
		if (channelType == CHANNEL_TYPE_WORLD)
		{
			return CHANNEL_WORLD_NAME;
		}
		if (channelType == CHANNEL_TYPE_PRIVATE)
		{
			return CHANNEL_PRIVATE_NAME;
		}
		return CHANNEL_TRUMPET_NAME;
	}

	/// <summary>
	/// Builds the trumpet-list line from parts in order. These are a VIP tag when vipLevel is not
	/// -1, a gender glyph in the channel color (gender 2 gives ♀, any other ♂), the colored
	/// nickname, then a full-width colon and the text. Unlike GetShowContent, it adds no channel
	/// label.
	/// </summary>
	private string GetTrumpetContent(ChatMsg msg)
	{
		string text = string.Empty;
		byte channelTypeByChannelId = getChannelTypeByChannelId(msg.channelId);
		if (msg.playerInfo.vipLevel != -1)
		{
			text = VIP_COLOR + "【VIP" + msg.playerInfo.vipLevel + "】[-]";
		}
		if (msg.playerInfo.gender == 2)
		{
			text = text + " " + GetChannelColorByChannelType(channelTypeByChannelId) + "♀[-]";
		}
		else
		{
			text = text + " " + GetChannelColorByChannelType(channelTypeByChannelId) + "♂[-]";
		}
		string arg = text;
		text = arg + NICKNAME_COLOR + msg.playerInfo.nickname + "[-]";
		string arg2 = text;
		text = arg2 + GetChannelColorByChannelType(channelTypeByChannelId) + "：" + msg.chatMsgContent + "[-]";
		return text;
	}

	/// <summary>
	/// Maps i to two digits counted down from 9. For example, i = 23 gives 9 - 2 = 7 and 9 - 3 = 6,
	/// so "7_6"; i = 0 gives "9_9" and i = 99 gives "0_0". Above 99 the first part goes negative,
	/// so i = 105 gives "-1_4".
	/// </summary>
	public string GetSortDataListName(int i)
	{
		return string.Empty + (9 - i / 10) + "_" + (9 - i % 10);
	}

	/// <summary>
	/// Stamps the entry with the local clock, not a server time, and puts the composed markup in
	/// content. For a private line whose playerId is the local player's, the layout is the channel
	/// label, the literal 对, the nickname, the literal 说 and then the text, with no VIP or gender
	/// parts. Otherwise it is the closed channel label, an optional VIP tag, the gender glyph, the
	/// nickname, then a colon and the text.
	/// </summary>
	public ChatroomUserData GetShowContent(string showContent, byte channelType, int vipLevel, int gender, string nickname, int playerId)
	{
		ChatroomUserData chatroomUserData = new ChatroomUserData();
		string text = string.Empty;
		DateTime now = DateTime.Now;
		chatroomUserData.time = global::CommonFunc.GetXXFormat(now.Hour) + ":" + global::CommonFunc.GetXXFormat(now.Minute) + ":" + global::CommonFunc.GetXXFormat(now.Second);
		text = string.Empty;
		if (channelType == CHANNEL_TYPE_PRIVATE && playerId == UserData.GetInstance().GetPlayerInfoId())
		{
			text = text + GetChannelColorByChannelType(channelType) + GetChannelNameByChannelType(channelType) + "对";
		}
		else
		{
			string arg = text;
			text = arg + string.Empty + GetChannelColorByChannelType(channelType) + GetChannelNameByChannelType(channelType) + "[-]";
			if (vipLevel != -1)
			{
				arg = text;
				text = arg + string.Empty + VIP_COLOR + "【VIP" + vipLevel + "】[-]";
			}
			if (gender == 2)
			{
				text = text + string.Empty + GetChannelColorByChannelType(channelType) + "♀[-]";
			}
			else
			{
				text = text + string.Empty + GetChannelColorByChannelType(channelType) + "♂[-]";
			}
		}
		string arg2 = text;
		text = arg2 + string.Empty + NICKNAME_COLOR + nickname + "[-]";
		if (channelType == CHANNEL_TYPE_PRIVATE && playerId == UserData.GetInstance().GetPlayerInfoId())
		{
			text += "说";
		}
		arg2 = text;
		text = arg2 + GetChannelColorByChannelType(channelType) + "：" + showContent + "[-]";
		chatroomUserData.content = text;
		return chatroomUserData;
	}

	/// <summary>
	/// Resolves the channel type from msg.channelId and formats the sender's VIP level, gender and
	/// nickname through GetShowContent.
	/// </summary>
	private ChatroomUserData GetContent(ChatMsg msg)
	{
		byte channelTypeByChannelId = getChannelTypeByChannelId(msg.channelId);
		return GetShowContent(msg.chatMsgContent, channelTypeByChannelId, msg.playerInfo.vipLevel, msg.playerInfo.gender, msg.playerInfo.nickname, SENDING_STATUS_PLAYER_ID);
	}

	/// <summary>
	/// Handles server GM actions. Timeout re-enters the room, and system-out re-enters and posts
	/// the server text in red through Talk. Blocked and not-blocked update m_block and also post
	/// the red text. Success and unknown actions only log, and Talk places these lines in the world
	/// list, plus the private list when m_currentChannelType is private.
	/// </summary>
	private void GmNotifyCallBack(JR_Message msg)
	{
		if (msg.head.code != 325103)
		{
			return;
		}
		GmNotify gmNotify = (GmNotify)msg.message;
		if (gmNotify.action == GM_SUCCESS)
		{
		}
		else if (gmNotify.action == GM_NETWORK_TIMEOUT)
		{
			Debug.LogError("GM Network Iimeout EnterChatRoom");
			EnterChatRoom();
		}
		else if (gmNotify.action == GM_BLOCKED)
		{
			SetBlockFlag(BLOCKED);
			string content = "[ff0000]" + gmNotify.message + "[-]";
			Talk(content, SENDING_STATUS_PLAYER_ID, m_currentChannelType, string.Empty, string.Empty);
		}
		else if (gmNotify.action == GM_SYSTEM_OUT)
		{
			Debug.LogError("GM System out EnterChatRoom");
			EnterChatRoom();
			string content2 = "[ff0000]" + gmNotify.message + "[-]";
			Talk(content2, SENDING_STATUS_PLAYER_ID, m_currentChannelType, string.Empty, string.Empty);
		}
		else if (gmNotify.action == GM_NOT_BLOCKED)
		{
			SetBlockFlag(NOT_BLOCKED);
			string content3 = "[ff0000]" + gmNotify.message + "[-]";
			Talk(content3, SENDING_STATUS_PLAYER_ID, m_currentChannelType, string.Empty, string.Empty);
		}
		Debug.Log(gmNotify.message);
	}

	/// <summary>
	/// Tells FriendData the named player is online; the chat lists are not touched.
	/// </summary>
	private void EnterChatRoomNotifyCallBack(JR_Message msg)
	{
		if (msg.head.code == 325101)
		{
			EnterChatRoomNotify enterChatRoomNotify = (EnterChatRoomNotify)msg.message;
			FriendData.getInstance().setFriendIsOnline(enterChatRoomNotify.playerName);
		}
	}

	/// <summary>
	/// Formats each message twice, once for the world/private view and once for the trumpet view,
	/// and hands both to RecvTalkData. Its time comes from GetShowContent's local clock. The
	/// explicit enumerator with try/finally behaves like a foreach.
	/// </summary>
	private void ChatNotifyCallBack(JR_Message msg)
	{
		if (msg.head.code != 325102)
		{
			return;
		}
		ChatNotify chatNotify = (ChatNotify)msg.message;
		List<ChatMsg>.Enumerator enumerator = chatNotify.chatMsgList.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				ChatMsg current = enumerator.Current;
				ChatroomUserData content = GetContent(current);
				string trumpetContent = GetTrumpetContent(current);
				RecvTalkData(content.content, current.channelId, current.playerInfo.playerInfoId, trumpetContent, current.playerInfo.nickname, content.time);
			}
		}
		finally
		{
			enumerator.Dispose();
		}
	}

	/// <summary>
	/// Sends at most one enter request at a time and none before player info exists. A missing
	/// player info leaves the flag unchanged, so a later call can still send.
	/// </summary>
	public void EnterChatRoom()
	{
		if (!m_isSendEnterChatRoom && UserData.GetInstance().GetPlayerInfo() != null)
		{
			EnterChatRoomReq enterChatRoomReq = new EnterChatRoomReq();
			enterChatRoomReq.id = UserData.GetInstance().GetPlayerInfoId();
			enterChatRoomReq.token = UserData.GetInstance().GetPlayerInfoToken();
			enterChatRoomReq.slient = true;
			NetWorkManager.getInstance().sendRequest(11, enterChatRoomReq, onNetworkResponse);
			m_isSendEnterChatRoom = true;
		}
	}

	/// <summary>
	/// Sends the player's id and token; the response is routed to onNetworkResponse like the other
	/// requests.
	/// </summary>
	public void SendHeartbeatReq()
	{
		HeartbeatReq heartbeatReq = new HeartbeatReq();
		heartbeatReq.id = UserData.GetInstance().GetPlayerInfoId();
		heartbeatReq.token = UserData.GetInstance().GetPlayerInfoToken();
		NetWorkManager.getInstance().sendRequest(11, heartbeatReq, onNetworkResponse);
	}

	/// <summary>
	/// Shared callback for the enter, heartbeat, chat and quit requests. Success results are
	/// dispatched by response code, and any other code is ignored. Failure code 125100 returns at
	/// once, while every other failure code first applies its own handling below and then re-enters
	/// the room.
	/// </summary>
	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		if (errorType == JR_NetContants.MessageError.NONE)
		{
			switch (msg.head.code)
			{
			case 225101:
			{
				m_isSendEnterChatRoom = false;
				EnterChatRoomResp enterChatRoomResp = (EnterChatRoomResp)msg.message;
				if (enterChatRoomResp.errorCode == 0)
				{
					SetChannelInfoList(enterChatRoomResp.channelInfoList, enterChatRoomResp.blocked);
					SetAnnounceList(enterChatRoomResp.announcementList);
					// The heartbeat starts only when none is running, so repeated enter responses
					// never stack tasks; InitChatroom(true) resets the id to allow a fresh one.
					if (m_sendHeartTaskId == SENDING_STATUS_PLAYER_ID)
					{
						m_heartTimeGo = new GameObject();
						m_heartTimeGo.name = "heartTime";
						m_sendHeartTaskId = TimeTaskManager.getInstance().addTask<HeartbeatTimeTask>(m_heartTimeGo, 10);
					}
				}
				else
				{
					Toast.showToast(enterChatRoomResp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
				break;
			}
			case 225102:
			{
				ChatResp chatResp = (ChatResp)msg.message;
				// On success the pending entry's playerId changes from -1 to the response's
				// dstPlayerInfoId, matched by comparing the header's firstTransaction with
				// sequenceId.
				if (chatResp.errorCode == 0)
				{
					UserData.GetInstance().ChangeUserBalance(chatResp.balanceInfoList);
					UserTaskData.GetInstance().TaskCompleted(225102, chatResp.taskId);
					ChangeChatroomPlayerIdBySequenceId(msg.head.firstTransaction, chatResp.dstPlayerInfoId);
				}
				else
				{
					// On failure the server text is attached as red errInfo and playerId becomes
					// ERROR_PLAYER_ID (0).
					Debug.Log(chatResp.errorMessage + chatResp.errorCode);
					ChangeChatroomDataBySequenceId(msg.head.firstTransaction, chatResp.errorMessage);
					ChangeChatroomPlayerIdBySequenceId(msg.head.firstTransaction, ERROR_PLAYER_ID);
				}
				break;
			}
			}
			return;
		}
		if (msg.head.code == 125100)
		{
			return;
		}
		if (msg.head.code == 125102)
		{
			// The matching chat entry gets a fixed red error text and playerId 0, then control
			// falls through to the re-enter below.
			ChangeChatroomDataBySequenceId(msg.head.firstTransaction, "网络超时，请稍后再发");
			ChangeChatroomPlayerIdBySequenceId(msg.head.firstTransaction, ERROR_PLAYER_ID);
		}
		else if (msg.head.code == 125101)
		{
			// Clearing the pending flag here lets the EnterChatRoom call below send again; on
			// other failure codes a flag still set makes that call do nothing.
			m_isSendEnterChatRoom = false;
		}
		Debug.LogError("msg.head.code timeout so EnterChatRoom" + msg.head.code);
		EnterChatRoom();
	}

	/// <summary>
	/// Every world-list match is updated, but the first private match ends the method, so the
	/// trumpet list is searched only when no private entry matches. Entries that Talk shared
	/// between world and private are one object, so the world pass already changed them.
	/// </summary>
	private void ChangeChatroomPlayerIdBySequenceId(long sequenceId, int dstPlayerId)
	{
		foreach (ChatroomUserData worldChat in m_worldChatList)
		{
			if (worldChat.sequenceId == sequenceId)
			{
				worldChat.playerId = dstPlayerId;
				m_worldChatDataNewInChatRoom = true;
				m_worldChatDataNewInShow = true;
			}
		}
		foreach (ChatroomUserData privateChat in m_privateChatList)
		{
			if (privateChat.sequenceId == sequenceId)
			{
				privateChat.playerId = dstPlayerId;
				m_privateChatDataNew = true;
				return;
			}
		}
		foreach (ChatroomUserData trumpetChat in m_trumpetChatList)
		{
			if (trumpetChat.sequenceId == sequenceId)
			{
				trumpetChat.playerId = dstPlayerId;
				m_worldChatDataNewInChatRoom = true;
				m_worldChatDataNewInShow = true;
				break;
			}
		}
	}

	/// <summary>
	/// Same search order and early return as the playerId update, but writes errInfo wrapped in red
	/// markup.
	/// </summary>
	private void ChangeChatroomDataBySequenceId(long sequenceId, string addString)
	{
		foreach (ChatroomUserData worldChat in m_worldChatList)
		{
			if (worldChat.sequenceId == sequenceId)
			{
				worldChat.errInfo = "[ff0000]" + addString + "[-]";
				m_worldChatDataNewInChatRoom = true;
				m_worldChatDataNewInShow = true;
			}
		}
		foreach (ChatroomUserData privateChat in m_privateChatList)
		{
			if (privateChat.sequenceId == sequenceId)
			{
				privateChat.errInfo = "[ff0000]" + addString + "[-]";
				m_privateChatDataNew = true;
				return;
			}
		}
		foreach (ChatroomUserData trumpetChat in m_trumpetChatList)
		{
			if (trumpetChat.sequenceId == sequenceId)
			{
				trumpetChat.errInfo = "[ff0000]" + addString + "[-]";
				m_worldChatDataNewInChatRoom = true;
				m_worldChatDataNewInShow = true;
				break;
			}
		}
	}

	/// <summary>
	/// Sends a quit request with the slient flag set; it leaves m_isInit, the lists and the
	/// heartbeat task untouched.
	/// </summary>
	public void ExitChatRoom()
	{
		QuitChatRoomReq quitChatRoomReq = new QuitChatRoomReq();
		quitChatRoomReq.id = UserData.GetInstance().GetPlayerInfoId();
		quitChatRoomReq.token = UserData.GetInstance().GetPlayerInfoToken();
		quitChatRoomReq.slient = true;
		NetWorkManager.getInstance().sendRequest(11, quitChatRoomReq, onNetworkResponse);
	}

	/// <summary>
	/// Builds a chatType 1 request for the channel id mapped from channelType (0 if unmapped) and
	/// returns the value sendRequest yields; dstNckname carries the nickname argument.
	/// </summary>
	public long SendChatData(string content, string nickname, int channelType)
	{
		ChatReq chatReq = new ChatReq();
		chatReq.id = UserData.GetInstance().GetPlayerInfoId();
		chatReq.token = UserData.GetInstance().GetPlayerInfoToken();
		chatReq.chatType = 1;
		chatReq.chatMsg = content;
		chatReq.channelId = getInstance().getChannelIdByChannelType((byte)channelType);
		chatReq.dstNckname = nickname;
		return NetWorkManager.getInstance().sendRequest(11, chatReq, onNetworkResponse);
	}

	/// <summary>
	/// Tests the text after the last '/': four characters starting with 1-9, or five starting with
	/// 1 or 2 and then a digit. For example, "a/1abc" gives "1abc", true; "x/20abc" gives "20abc",
	/// true; "" gives one empty part, false. content must not be null.
	/// </summary>
	public bool IsEmotion(string content)
	{
		string[] array = content.Split('/');
		if (array.Length > 0)
		{
			string v = array[array.Length - 1];
			int num = v.Length;
			if (num >= 4 && num <= 5)
			{
				if (num == 4)
				{
					if (v[0] >= '1' && v[0] <= '9')
					{
						return true;
					}
				}
				else if (v[0] >= '1' && v[0] <= '2' && v[1] >= '0' && v[1] <= '9')
				{
					return true;
				}
			}
		}
		return false;
	}
}
