/*
 * Empty request for the player's chat info; its response uses code 223001.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 123001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerChatInfoReq : RequestHead
{
    
}
