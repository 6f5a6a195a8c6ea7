/*
 * Empty request for the player's continuous-login status and its reward list.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121028, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetContinueLoginReq : RequestHead
{
    
}
