/*
 * Auto-retried request with code 121603 that has no fields of its own.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121603, encrypt = true, autoRetry = true, waitResponse = true)]
public class TimingOperateReq : RequestHead
{
}
