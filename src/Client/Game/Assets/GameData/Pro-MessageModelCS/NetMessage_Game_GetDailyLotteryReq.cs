/*
 * Empty request for the daily lottery state; its response uses code 221137.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121137, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetDailyLotteryReq : RequestHead
{
    
}
