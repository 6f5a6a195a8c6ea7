/*
 * Empty request for the player's gemstones; its response uses code 221150.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121150, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGemReq : RequestHead
{
    
}
