/*
 * Request 129003 naming the egg by eggId; it is answered by 229003.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 129003, encrypt = true, autoRetry = false, waitResponse = true)]
public class BatchLuckyEggLotteryReq : RequestHead
{
	[JR_Field(fieldIndex = 20)]
	public int eggId;

}
