/*
 * Empty request for the continuous-login reward; its response uses code 221029.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 121029, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetContinueLoginAwardReq : RequestHead
{
    
}
