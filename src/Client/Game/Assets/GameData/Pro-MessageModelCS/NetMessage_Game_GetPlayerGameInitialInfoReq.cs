/*
 * Empty request for the player's full initial game data; its response uses code 221607.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121607, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGameInitialInfoReq : RequestHead
{
    
}
