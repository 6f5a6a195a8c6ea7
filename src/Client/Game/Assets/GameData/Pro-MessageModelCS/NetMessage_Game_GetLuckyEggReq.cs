/*
 * Empty request for the lucky egg data; its response uses code 229001.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 129001, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetLuckyEggReq : RequestHead
{
    
}
