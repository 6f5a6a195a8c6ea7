/*
 * Request 125101 declaring no fields beyond RequestHead; its reply is 225101.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 125101, encrypt = true, autoRetry = false, waitResponse = true)]
public class EnterChatRoomReq : RequestHead
{
}
