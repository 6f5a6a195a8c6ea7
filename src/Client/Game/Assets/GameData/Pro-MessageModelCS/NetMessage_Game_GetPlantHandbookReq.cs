/*
 * Empty request for the plant handbook; its response uses code 221027.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121027, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlantHandbookReq : RequestHead
{
    
}
