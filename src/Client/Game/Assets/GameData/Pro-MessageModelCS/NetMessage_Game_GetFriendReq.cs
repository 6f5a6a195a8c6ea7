/*
 * Empty request for the friend list; its response uses code 220101.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 120101, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetFriendReq : RequestHead
{
    
}
