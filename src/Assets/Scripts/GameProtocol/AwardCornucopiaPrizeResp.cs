/*
 * Response 221164 to request 121164, carrying one BalanceInfo at index 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221164, encrypt = true, autoRetry = false, waitResponse = true)]
public class AwardCornucopiaPrizeResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

}
