/*
 * Empty request that claims the daily task reward; its response uses code 221048.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121048, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetDailyTaskAwardReq : RequestHead
{
    
}
