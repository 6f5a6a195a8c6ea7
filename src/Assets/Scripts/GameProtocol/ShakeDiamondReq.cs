/*
 * Encrypted request with code 121139 that has no body fields; the reply uses code 221139.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121139, encrypt = true, autoRetry = false, waitResponse = true)]
public class ShakeDiamondReq : RequestHead
{
}
