/*
 * Empty request for the player profile; its response uses code 221604.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121604, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerInfoReq : RequestHead
{
    
}
