/*
 * Empty request for the plant house contents; its response uses code 221110.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121110, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetElvesHouseListReq : RequestHead
{
    
}
