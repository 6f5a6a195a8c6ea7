/*
 * Empty request for the arena list; its response uses code 227001.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 127001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMatchListReq : RequestHead
{
    
}
