/*
 * Reply with code 227006 that carries a single BalanceInfo as field 20.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 227006, encrypt = true, autoRetry = true, waitResponse = true)]
public class SetPlayerMatchArrayResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 20)]
	public BalanceInfo balanceInfo;

}
