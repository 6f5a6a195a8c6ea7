/*
 * Response 225101 built on JR_BaseResponseHead, carrying a ChannelInfo list, blocked as one byte
 * and a SimpleString list of announcements.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 225101, encrypt = true, autoRetry = false, waitResponse = true)]
public class EnterChatRoomResp : JR_BaseResponseHead
{
	[JR_Field(fieldIndex = 20)]
	public List<ChannelInfo> channelInfoList;

	[JR_Field(fieldIndex = 21)]
	public byte blocked;

	[JR_Field(fieldIndex = 22)]
	public List<SimpleString> announcementList;

}
