/*
 * Reply with code 227016 that carries one BalanceInfo, declared as field 21.
 */
using TaltaNex.Network;

[JR_Message(messageCode = 227016, encrypt = true, autoRetry = false, waitResponse = true)]
public class SetPlayerMatchPropertyArrayResp : ResponseGameHead
{
	[JR_Field(fieldIndex = 21)]
	public BalanceInfo balanceInfo;

}
