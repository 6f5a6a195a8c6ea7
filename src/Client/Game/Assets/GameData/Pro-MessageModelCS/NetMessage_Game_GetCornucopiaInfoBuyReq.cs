/*
 * Empty request for the cornucopia purchase state and its tier list.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121162, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetCornucopiaInfoBuyReq : RequestHead
{
    
}
