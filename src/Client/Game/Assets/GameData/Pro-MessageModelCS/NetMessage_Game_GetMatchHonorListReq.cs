/*
 * Empty request for the arena honor list; its response uses code 227004.
 */
using TaltaNex.Network;

[JR_MessageAttribute(messageCode = 127004, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetMatchHonorListReq : RequestHead
{
    
}
