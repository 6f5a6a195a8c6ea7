/*
 * Response 221163 carrying one BalanceInfo at index 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 221163, encrypt = true, autoRetry = false, waitResponse = true)]
public class BuyCornucopiaResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

}
