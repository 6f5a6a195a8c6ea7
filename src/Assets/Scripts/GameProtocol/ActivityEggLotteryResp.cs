/*
 * Response 228002, paired with request 128002, carrying the drawn plant id, a process string and
 * one BalanceInfo at indexes 20–22.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 228002, encrypt = true, autoRetry = false, waitResponse = true)]
public class ActivityEggLotteryResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public int lotteryPlantId;

	[JR_Field(fieldIndex = 21)]
	public string process;

	[JR_Field(fieldIndex = 22)]
	public BalanceInfo balanceInfo;

}
