/*
 * A chat message record. The sender's details sit in a nested ChatMsgPlayerInfo object, and the
 * channel, chat type, text and a GM byte sit beside it. Every field in both classes is tagged with
 * a JR_Field index starting at 1.
 */
using TaltaNex.Network;

public class ChatMsg
{
	[JR_Field(fieldIndex = 1)]
	public ChatMsgPlayerInfo playerInfo;
	[JR_Field(fieldIndex = 2)]
	public byte channelId;
	[JR_Field(fieldIndex = 3)]
	public byte chatType;
	[JR_Field(fieldIndex = 4)]
	public string chatMsgContent;
	[JR_Field(fieldIndex = 5)]
	public byte isGM;
}

public class ChatMsgPlayerInfo
{
	[JR_Field(fieldIndex = 1)]
	public int playerInfoId;
	[JR_Field(fieldIndex = 2)]
	public string nickname;
	[JR_Field(fieldIndex = 3)]
	public byte gender;
	[JR_Field(fieldIndex = 4)]
	public short level;
	[JR_Field(fieldIndex = 5)]
	public short vipLevel;
	[JR_Field(fieldIndex = 6)]
	public byte blocked;
	[JR_Field(fieldIndex = 7)]
	public int zoneId;
}
