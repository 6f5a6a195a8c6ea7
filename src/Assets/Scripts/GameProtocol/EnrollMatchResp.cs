/*
 * Response 227002 carrying one BalanceInfo at index 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 227002, encrypt = true, autoRetry = false, waitResponse = true)]
public class EnrollMatchResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

}
