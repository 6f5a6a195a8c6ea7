/*
 * Notify 325101, sent with waitResponse false, carrying only playerName.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 325101, encrypt = true, autoRetry = false, waitResponse = false)]
public class EnterChatRoomNotify
{
	[JR_Field(fieldIndex = 20)]
	public string playerName;

}
