/*
 * Empty request for announcements; its response uses code 221166.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121166, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetNewEditionAnnouncementReq : RequestHead
{
    
}
