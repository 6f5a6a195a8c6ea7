/*
 * Empty request for today's world boss data; its response uses code 227011.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 127011, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetDailyWorldBossReq : RequestHead
{
    
}
