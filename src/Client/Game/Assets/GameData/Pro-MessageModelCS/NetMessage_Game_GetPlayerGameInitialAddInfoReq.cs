/*
 * Empty request for extra initial player data; its response uses code 221165.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121165, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGameInitialAddInfoReq : RequestHead
{
    
}
