/*
 * Request 121172 declaring no fields beyond RequestHead; its reply is 221172.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 121172, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchLotteryDailyPrizeReq : RequestHead
{
}
