/*
 * Empty request for the mystery cave state; its response uses code 221301.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121301, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetMysteryCaveReq : RequestHead
{
    
}
