/*
 * Empty request for the recharge-return state; its response uses code 221169.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121169, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPlayerChargeReturnReq : RequestHead
{
    
}
