/*
 * Empty request for the player's gold ore; its response uses code 221041.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121041, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGoldOreReq : RequestHead
{
    
}
