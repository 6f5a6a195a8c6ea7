/*
 * Response 227015 carrying one BalanceInfo at index 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 227015, encrypt = true, autoRetry = false, waitResponse = true)]
public class BattleCryResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

}
