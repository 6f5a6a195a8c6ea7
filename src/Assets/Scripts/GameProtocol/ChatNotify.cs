/*
 * Notify 325102 with no base head and waitResponse false, carrying a ChatMsg list.
 */
using System.Collections.Generic;
using TaltaNex.Network;

[JR_Message(messageCode = 325102, encrypt = true, autoRetry = false, waitResponse = false)]
public class ChatNotify
{
	[JR_Field(fieldIndex = 20)]
	public List<ChatMsg> chatMsgList;

}
