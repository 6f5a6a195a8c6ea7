/*
 * Empty request for instance progress; its response uses code 222001.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 122001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerInstancesProcessReq : RequestHead
{
    
}
