/*
 * Encrypted request with code 121302 and no fields beyond RequestHead; its reply uses code 221302.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121302, encrypt = true, autoRetry = false, waitResponse = true)]
public class ResetMysteryCaveReq : RequestHead
{
}
