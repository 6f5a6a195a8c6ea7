/*
 * Request 125102 sending channelId and chatType as bytes, then the message text and the field
 * named dstNckname as strings.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 125102, encrypt = true, autoRetry = false, waitResponse = true)]
public class ChatReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public byte channelId;

	[JR_Field(fieldIndex = 21)]
	public byte chatType;

	[JR_Field(fieldIndex = 22)]
	public string chatMsg;

	[JR_Field(fieldIndex = 23)]
	public string dstNckname;

}
